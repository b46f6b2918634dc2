using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace BRARERIX.Tests
{
    /// <summary>
    /// A local server for one test, started from Debian's python3 and stopped with the test: the SMTP
    /// server (aiosmtpd, mails kept in a Maildir) or the SMS gateway's stand-in.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly Process _process;

        public string Folder { get; private set; }

        private LocalServer(int port, string arguments)
        {
            Folder = Path.Combine(Path.GetTempPath(), "brarerix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            _process = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format(arguments, Folder)) { UseShellExecute = false });
            for (var tries = 0; ; tries++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    if (tries == 100 || _process.HasExited)
                        throw new InvalidOperationException("The local server on port " + port + " did not start.");
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// The SMTP server of the tests' mail settings (127.0.0.1:2525); mails land in Folder/mail/new.
        /// </summary>
        public static LocalServer Smtp()
        {
            return new LocalServer(2525, "-m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox {0}/mail");
        }

        /// <summary>
        /// The SMS gateway of the tests' SmsGatewayUrl (port 8026); messages land in Folder/sms.jsonl.
        /// </summary>
        public static LocalServer SmsGateway()
        {
            var script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "SmsGateway", "sms_gateway.py"));
            return new LocalServer(8026, "\"" + script + "\" --port 8026 --log {0}/sms.jsonl");
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit();
        }
    }
}
