using System.Runtime.CompilerServices;
using BRARERIX.Entity.Configuration;
using BRARERIX.Entity.Infrastructure;

namespace BRARERIX.Entity
{
    /// <summary>
    /// Gives access to the one engine of the application.
    /// </summary>
    public class EngineContext
    {
        /// <summary>
        /// Creates the engine and builds its container.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static IEngine Initialize(bool forceRecreate)
        {
            if (Singleton<IEngine>.Instance == null || forceRecreate)
            {
                Singleton<IEngine>.Instance = new BrarerixEngine();
                Singleton<IEngine>.Instance.Initialize(new BrarerixConfig());
            }
            return Singleton<IEngine>.Instance;
        }

        /// <summary>
        /// The engine, created on first use.
        /// </summary>
        public static IEngine Current
        {
            get
            {
                if (Singleton<IEngine>.Instance == null)
                    Initialize(false);
                return Singleton<IEngine>.Instance;
            }
        }
    }
}
