using System;
using System.Collections.Generic;
using System.Reflection;

namespace BRARERIX.Entity.Infrastructure
{
    /// <summary>
    /// Finds types in the application's assemblies.
    /// </summary>
    public interface ITypeFinder
    {
        IEnumerable<Type> FindClassesOfType<T>(bool onlyConcreteClasses = true);
        IList<Assembly> GetAssemblies();
    }
}
