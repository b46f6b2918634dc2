using System;
using System.ServiceModel;
using System.Threading;
using System.Web.Security;

namespace BioAttendanceService
{
    /// <summary>
    /// Hosts the WCF services as IIS did. Addresses, bindings, the database, membership and mail
    /// come from App.config. "adduser NAME PASSWORD" creates a reader's user instead.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            using (var context = new BRARERIX.Data.DataContext())
                context.Database.Initialize(false);

            if (args.Length == 3 && args[0] == "adduser")
            {
                MembershipCreateStatus status;
                Membership.CreateUser(args[1], args[2], null, null, null, true, out status);
                Console.WriteLine(status);
                return status == MembershipCreateStatus.Success ? 0 : 1;
            }

            var hosts = new[] { new ServiceHost(typeof(AttendanceService)), new ServiceHost(typeof(ClassTimeChange)), new ServiceHost(typeof(Notification)) };
            foreach (var host in hosts)
            {
                // As under IIS with basicHttpBinding (no session): a new service instance, and so a
                // new DataContext, for every call. Mono would otherwise keep one instance per host.
                host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
                host.Open();
                foreach (var endpoint in host.Description.Endpoints)
                    Console.WriteLine("Listening on {0}", endpoint.Address);
            }

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            foreach (var host in hosts)
                host.Close();
            return 0;
        }
    }
}
