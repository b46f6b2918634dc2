/*
 * Turns a lambda that selects a property on a settings type into a key made of the class name and
 * the property name joined by a dot, and throws ArgumentException when the selector's body is not
 * a property access.
 */
using System;
using System.Linq.Expressions;
using BRARERIX.Entity.Configuration;

namespace BRARERIX.Service.Configuration
{
    public static class SettingExtensions
    {
        public static string GetSettingKey<T, TPropType>(this T entity,
            Expression<Func<T, TPropType>> keySelector)
            where T : ISettings, new()
        {
            var member = keySelector.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException(string.Format(
                    "Expression '{0}' refers to a method, not a property.", keySelector));
            }
            var propInfo = member.Member as System.Reflection.PropertyInfo;
            if (propInfo == null)
            {
                throw new ArgumentException(string.Format(
                    "Expression '{0}' refers to a field, not a property.", keySelector));
            }
            // Selector x => x.Bar on a settings type Foo yields "Foo.Bar"; the entity instance
            // itself is never read.
            return typeof(T).Name + "." + propInfo.Name;
        }
    }
}
