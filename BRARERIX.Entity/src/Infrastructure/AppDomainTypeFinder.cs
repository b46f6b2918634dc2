/*
 * Scans the non-dynamic assemblies loaded in the current AppDomain for classes that can be
 * assigned to a given type. FindClassesOfType looks only at the assemblies already loaded when it
 * runs. LoadMatchingAssemblies can first load the .dll files of a folder, skipping any whose
 * simple name is already loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BRARERIX.Entity.Infrastructure
{
    /// <summary>
    /// Finds types in the assemblies loaded in the current AppDomain.
    /// </summary>
    public class AppDomainTypeFinder : ITypeFinder
    {
        public IEnumerable<Type> FindClassesOfType<T>(bool onlyConcreteClasses = true)
        {
            var result = new List<Type>();
            foreach (var assembly in GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // When some types fail to load, ReflectionTypeLoadException still carries the
                    // ones that loaded, with null in place of the rest. Keeping the loaded types
                    // means one broken dependency does not hide the whole assembly.
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                result.AddRange(types.Where(t => typeof(T).IsAssignableFrom(t) && t.IsClass
                    && (!onlyConcreteClasses || !t.IsAbstract)));
            }
            return result;
        }

        public virtual IList<Assembly> GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
        }

        /// <summary>
        /// Loads the assemblies of the folder that are not loaded yet.
        /// </summary>
        protected virtual void LoadMatchingAssemblies(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
                return;
            var loaded = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Select(a => a.GetName().Name).ToList();
            foreach (var dllPath in Directory.GetFiles(directoryPath, "*.dll"))
            {
                try
                {
                    var name = AssemblyName.GetAssemblyName(dllPath);
                    // The match is by simple name only, so a second version of an assembly that is
                    // already loaded is not loaded.
                    if (!loaded.Contains(name.Name))
                        AppDomain.CurrentDomain.Load(name);
                }
                catch (BadImageFormatException)
                {
                    // native libraries beside the assemblies
                }
                catch (FileLoadException)
                {
                }
            }
        }
    }
}
