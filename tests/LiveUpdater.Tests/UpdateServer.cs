/*
 * An HTTP server on a background thread that answers each request with the file of the same name
 * from one folder, or with 404. The constructor picks a port, starts the listener and the thread.
 * Dispose closes the listener, so the blocked GetContext throws and the loop returns; it then
 * waits up to 2 s for the thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LiveUpdater.Tests
{
    /// <summary>
    /// A plain HTTP server on 127.0.0.1 and a free port, serving the files of one folder (the
    /// update "ini" zip and the update package), as the update server does.
    /// </summary>
    public sealed class UpdateServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder;
        readonly Thread thread;

        public UpdateServer(string folder)
        {
            this.folder = folder;
            // FreePort binds port 0 so the system picks a port, then frees it so the HttpListener
            // can take it.
            Port = FreePort();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", Port));
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port { get; private set; }

        public string Url(string name) { return string.Format("http://127.0.0.1:{0}/{1}", Port, name); }

        /// <summary>
        /// The tests also use this to build URLs on a port where nothing listens, to simulate an
        /// unreachable server.
        /// </summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { return; }
                // GetFileName keeps only the last segment: "/x/Land.zip" serves folder/Land.zip,
                // so only the folder's top-level files can be reached.
                string path = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                if (File.Exists(path))
                {
                    byte[] data = File.ReadAllBytes(path);
                    // Setting ContentLength64 before writing sends a sized body rather than a
                    // chunked one.
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                // Closing the response finishes the request, including the 404 case, which has no
                // body.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
            thread.Join(2000);
        }
    }
}
