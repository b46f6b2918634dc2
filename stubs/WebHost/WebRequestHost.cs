// Stand-in for IIS, the host of the web application: gives a console program or test the signed-in
// request that the services read (HttpContext.Current.User). Outside a web host, Mono's System.Web
// finds no configuration for a request path (and none at all in a test's AppDomain), so the
// program's own config file is handed to it, and put back in charge of ConfigurationManager.
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;

namespace BRARERIX.Stubs.WebHost
{
    public static class WebRequestHost
    {
        private static bool _prepared;

        /// <summary>
        /// Sets the current request's user (no name: anonymous), as the web application's sign-in did.
        /// </summary>
        public static void SignIn(string userName, params string[] roles)
        {
            Prepare();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null))
            {
                User = new GenericPrincipal(new GenericIdentity(userName ?? string.Empty), roles)
            };
        }

        public static void SignOut()
        {
            HttpContext.Current = null;
        }

        private static void Prepare()
        {
            if (_prepared)
                return;
            HttpContext.Current = null;
            RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var configurations = (Hashtable)typeof(WebConfigurationManager).GetField("configurations", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            configurations["/"] = config;
            configurations[""] = config;
            var manager = typeof(ConfigurationManager);
            var clientSystem = Activator.CreateInstance(manager.Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
            manager.GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, clientSystem);
            if (Membership.Provider == null || Roles.Provider == null)
                throw new ConfigurationErrorsException("Membership and roles are not configured.");
            _prepared = true;
        }
    }
}
