// Stand-in for the program's web services, written for this project, served on this machine: the
// update storage (a container listing of the files in a folder, in the form of a blob storage's
// "List Blobs" answer, and the files themselves) and the feedback endpoint (each record it receives
// is kept as a file). The program reaches it where the environment variable OBVAVIA_SERVER names it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WebServices
{
    /// <summary>
    /// Serves the folder Root at Address (http://127.0.0.1:port/): GET /container?comp=list lists
    /// the files of Root/container, GET /container/name gives one of them, and POST / keeps the
    /// feedback record it carries, if its checksum is right, in Root/feedback.
    /// </summary>
    public sealed class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public string Root { get; }
        public string Address { get; }

        /// <summary>
        /// Port 0 takes a free one.
        /// </summary>
        public Server(string root, int port = 0)
        {
            Root = Path.GetFullPath(root);
            Address = "http://127.0.0.1:" + (port != 0 ? port : FreePort()) + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// mono WebServices.exe folder [port]: serves folder until the process is stopped.
        /// </summary>
        private static void Main(string[] args)
        {
            var server = new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine("Serving {0} at {1}", server.Root, server.Address);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Reply(context, 500, ex.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');
            string local = Path.GetFullPath(Path.Combine(Root, path));
            if (request.HttpMethod == "POST" && path.Length == 0)
            {
                KeepFeedback(context);
            }
            else if (request.HttpMethod != "GET" || !local.StartsWith(Root))
            {
                Reply(context, 404, "Not found");
            }
            else if (request.QueryString["comp"] == "list")
            {
                if (Directory.Exists(local))
                    Reply(context, 200, List(path, local), "application/xml");
                else
                    Reply(context, 404, "The specified container does not exist.");
            }
            else if (File.Exists(local))
            {
                Reply(context, 200, File.ReadAllBytes(local), "application/octet-stream");
            }
            else
            {
                Reply(context, 404, "The specified blob does not exist.");
            }
        }

        private string List(string container, string folder)
        {
            var blobs = Directory.GetFiles(folder).OrderBy(file => file).Select(file =>
            {
                byte[] content = File.ReadAllBytes(file);
                string name = Path.GetFileName(file);
                using (MD5 md5 = MD5.Create())
                {
                    return new XElement("Blob",
                        new XElement("Name", name),
                        new XElement("Url", Address + Uri.EscapeDataString(container) + "/" + Uri.EscapeDataString(name)),
                        new XElement("Properties",
                            new XElement("Content-Length", content.Length),
                            new XElement("Content-MD5", Convert.ToBase64String(md5.ComputeHash(content)))));
                }
            });
            return new XElement("EnumerationResults", new XAttribute("ContainerName", Address + container), new XElement("Blobs", blobs)).ToString();
        }

        /// <summary>
        /// The checksum is the MD5 of title, e-mail and message one after another (UTF-8), in
        /// Base64.
        /// </summary>
        private void KeepFeedback(HttpListenerContext context)
        {
            byte[] body;
            using (var stream = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(stream);
                body = stream.ToArray();
            }
            var record = (Feedback)new DataContractJsonSerializer(typeof(Feedback)).ReadObject(new MemoryStream(body));
            using (MD5 md5 = MD5.Create())
            {
                if (record.CheckSum != Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(record.Title + record.Email + record.Body))))
                {
                    Reply(context, 400, "Wrong checksum");
                    return;
                }
            }
            string folder = Directory.CreateDirectory(Path.Combine(Root, "feedback")).FullName;
            File.WriteAllBytes(Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fffffff") + ".json"), body);
            Reply(context, 200, "OK");
        }

        private static void Reply(HttpListenerContext context, int status, string text, string type = "text/plain")
        {
            Reply(context, status, Encoding.UTF8.GetBytes(text), type + "; charset=utf-8");
        }

        private static void Reply(HttpListenerContext context, int status, byte[] content, string type)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The fields of the feedback record, as the program posts them.
        /// </summary>
        public sealed class Feedback
        {
            public string Title { get; set; }
            public string Email { get; set; }
            public string Body { get; set; }
            public string CheckSum { get; set; }
        }
    }
}
