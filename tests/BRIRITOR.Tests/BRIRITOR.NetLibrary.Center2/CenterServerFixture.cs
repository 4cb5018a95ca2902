/*
 * Runs the replacement center as a separate mono process, shared by the test classes of the
 * "center" collection. The constructor finds the built executable beside the test output and picks
 * a free loopback port and a fresh temporary data folder. It starts the process with them and the
 * quota, then polls the port until a connection succeeds. Tests use BaseUrl and Auth, and Dispose
 * ends the process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BRIRITOR.NetLibrary.Center2.Model;
using Xunit;

namespace BRIRITOR.Tests.P006
{
    /// <summary>
    /// Starts the replacement center (stubs/CenterServer, built to bin/&lt;Configuration&gt;/CenterServer/CenterServer.exe)
    /// on a free port of 127.0.0.1 with its own data folder, and stops it after the tests.
    /// </summary>
    public sealed class CenterServerFixture : IDisposable
    {
        /// <summary>
        /// Handed to the server on its command line as --quota.
        /// </summary>
        public const long Quota = 50000000;
        private readonly Process m_Server;

        public string DataDir { get; private set; }
        public string BaseUrl { get; private set; }

        /// <summary>
        /// Registers two accounts: tester with password secret, and spacer with password other.
        /// </summary>
        public CenterServerFixture() : this("--account tester:secret --account spacer:other")
        {
        }

        /// <summary>Starts the server with these arguments besides its port, data folder and quota.</summary>
        internal CenterServerFixture(string arguments)
        {
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CenterServerFixture).Assembly.Location), "..", "CenterServer", "CenterServer.exe"));
            if (!File.Exists(exe))
                throw new FileNotFoundException("build stubs/CenterServer/CenterServer.csproj first", exe);
            int port = FreePort();
            DataDir = Path.Combine(Path.GetTempPath(), "p006-center-" + Guid.NewGuid().ToString("N"));
            BaseUrl = "http://127.0.0.1:" + port + "/center";
            var start = new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --data \"{2}\" --quota {3} {4}",
                exe, port, DataDir, Quota, arguments)) { UseShellExecute = false, RedirectStandardOutput = true };
            m_Server = Process.Start(start);
            // The empty handler still lets BeginOutputReadLine drain the redirected output, so the
            // server does not stall on a full pipe.
            m_Server.OutputDataReceived += (sender, e) => { };
            m_Server.BeginOutputReadLine();
            // Tries up to 100 connections 100 ms apart, about ten seconds; the first accepted
            // connection ends the constructor.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new TimeoutException("the replacement center did not start");
        }

        /// <summary>A port of 127.0.0.1 that nothing listens on.</summary>
        internal static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public MCommAuth Auth(string account, string password)
        {
            return new MCommAuth { AccountName = account, Password = password, Sender = "DataManage", SourceType = "DataManage", RequestType = "Backup", EntBizId = "E1" };
        }

        public void Dispose()
        {
            if (!m_Server.HasExited) m_Server.Kill();
            // Waiting lets the killed process end before its data folder is deleted.
            m_Server.WaitForExit(5000);
            m_Server.Dispose();
            if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
        }
    }

    [CollectionDefinition("center")]
    public class CenterCollection : ICollectionFixture<CenterServerFixture> { }
}
