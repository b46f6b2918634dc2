/*
 * Keeps one static value per type argument and copies every value set through
 * Singleton<T>.Instance into one dictionary shared across all type arguments, keyed by that type.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Infrastructure
{
    public class Singleton<T> : Singleton
    {
        static T instance;

        /// <summary>
        /// The singleton instance of this type.
        /// </summary>
        public static T Instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
                // The indexer overwrites, so setting Instance twice for the same T leaves one
                // entry holding the latest value.
                AllSingletons[typeof(T)] = value;
            }
        }
    }

    public class Singleton
    {
        static readonly IDictionary<Type, object> allSingletons;

        static Singleton()
        {
            allSingletons = new Dictionary<Type, object>();
        }

        public static IDictionary<Type, object> AllSingletons
        {
            get { return allSingletons; }

        }
    }
}
