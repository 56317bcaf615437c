/*
 * Runs the newest build of AgentDeviceServer.dll as a separate dotnet process on a free loopback
 * port with a fresh temporary folder, then has cert-sync add the folder's ca.crt to the user's
 * store. Tests steer the server through that folder: answers.ini holds the replies and
 * requests.log the requests received. Dispose stops the process and removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Agent.Tests
{
    /// <summary>
    /// Starts the server stand-in on a free port in a temporary folder, and has Mono trust its CA.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly int Port;
        public readonly string Folder;
        private readonly Process m_server;

        public ServerFixture()
        {
            Port = FreePort();
            Folder = Path.Combine(Path.GetTempPath(), "AgentDeviceServer-" + Guid.NewGuid().ToString("N"));
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test assembly folder to the one holding Agent.sln; TrimEnd is
            // needed because BaseDirectory ends in a separator, and GetDirectoryName of such a
            // path returns the same folder.
            while (!File.Exists(Path.Combine(root, "Agent.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            string server = Directory.GetFiles(Path.Combine(root, "stubs", "AgentDeviceServer", "bin"), "AgentDeviceServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();

            m_server = Run("dotnet", "\"" + server + "\" " + Port + " \"" + Folder + "\"");
            // Waits for the server's first output line, so the folder holds ca.crt before
            // cert-sync reads it.
            m_server.StandardOutput.ReadLine();
            Run("cert-sync", "--user \"" + Path.Combine(Folder, "ca.crt") + "\"").WaitForExit();
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping frees the port the system chose for port 0, so the server can bind it.
            listener.Stop();
            return port;
        }

        public static Process Run(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            return Process.Start(start);
        }

        /// <summary>
        /// The answers of the next calls, with an empty request log.
        /// </summary>
        public void Answers(params string[] lines)
        {
            File.WriteAllLines(Path.Combine(Folder, "answers.ini"), lines);
            // Deleting the log lets Requests return only the calls made after these answers.
            File.Delete(Path.Combine(Folder, "requests.log"));
        }

        public string[] Requests()
        {
            string log = Path.Combine(Folder, "requests.log");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        public void Dispose()
        {
            m_server.Kill();
            m_server.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }
}
