using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Reflection;
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.Routing;

namespace BRARERIX.Entity.Infrastructure
{
    /// <summary>
    /// Provides information about assemblies loaded in the current AppDomain
    /// </summary>
    public class WebAppTypeFinder : AppDomainTypeFinder
    {
        #region Properties

        /// <summary>
        /// Gets or sets whether assemblies in the bin folder should be loaded. Default value is "true"
        /// </summary>
        public bool EnsureBinFolderAssembliesLoaded
        {
            get { return _ensureBinFolderAssembliesLoaded; }
            set { _ensureBinFolderAssembliesLoaded = value; }
        }

        #endregion

        #region Methods

        public virtual string GetBinDirectory()
        {
            // Outside ASP.NET hosting, such as in unit tests, the AppDomain base directory is used
            // in place of bin.
            if (HostingEnvironment.IsHosted)
            {
                //hosted
                return HttpRuntime.BinDirectory;
            }

            //not hosted. For example, run in unit tests
            return System.AppDomain.CurrentDomain.BaseDirectory;
        }

        public override IList<Assembly> GetAssemblies()
        {
            if (EnsureBinFolderAssembliesLoaded && !_binFolderAssembliesLoaded)
            {
                // Set before loading, so bin is scanned at most once per instance, even if loading
                // throws.
                _binFolderAssembliesLoaded = true;

                var binPath = GetBinDirectory();
                LoadMatchingAssemblies(binPath);
            }

            // The base lookup then also sees any assemblies just loaded from bin.
            return base.GetAssemblies();
        }

        #endregion

        #region Fields

        private bool _ensureBinFolderAssembliesLoaded = true;
        private bool _binFolderAssembliesLoaded;

        #endregion
    }
}
