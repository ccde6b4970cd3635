/*
 * Starts an HTTP server on a free loopback port in one of two ways. It either runs Dashboard.exe
 * under mono with the port and a data folder, or serves in-process with an HttpListener that
 * answers every request with one fixed text. Tests hand Url to the add-in and afterwards inspect
 * Data or Log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace AddIn.Tests
{
    /// <summary>An HTTP server on 127.0.0.1: the Dashboard stand-in of the install, or a server answering a fixed text.</summary>
    public sealed class Server : IDisposable
    {
        public readonly int Port;
        public readonly string Data;
        private readonly Process process;
        private readonly HttpListener listener;

        public Server(string root, string fixedAnswer = null)
        {
            // Binding to port 0 lets the system pick a free port, and the probe is stopped at once
            // so the server can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Data = Path.Combine(root, "dashboard", "data");
            if (fixedAnswer != null)
            {
                listener = new HttpListener();
                listener.Prefixes.Add(Url + "/");
                listener.Start();
                // The loop runs on a pool thread and serves requests one at a time until the
                // listener is closed.
                Task.Run(() => { while (listener.IsListening) Answer(listener.GetContext(), fixedAnswer); });
                return;
            }
            process = Process.Start(new ProcessStartInfo("mono", Path.Combine(root, "dashboard", "Dashboard.exe") + " " + Port + " \"" + Data + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the dashboard prints its first line, so no request is sent before it is
            // ready.
            process.StandardOutput.ReadLine();
        }

        public string Url { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>
        /// Killing the process first makes ReadToEnd return, so Log is read once, after the last
        /// request.
        /// </summary>
        public string Log { get { process.Kill(); process.WaitForExit(); return process.StandardOutput.ReadToEnd(); } }

        private static void Answer(HttpListenerContext context, string text)
        {
            // Disposing the writer closes the response stream, which ends the response.
            using (var writer = new StreamWriter(context.Response.OutputStream)) writer.Write(text);
        }

        public void Dispose()
        {
            // Only one of listener and process is set, depending on whether fixedAnswer was given.
            if (listener != null) listener.Close();
            else if (!process.HasExited) process.Kill();
        }
    }
}
