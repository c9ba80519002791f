// Stand-in for the app's outside web services, on 127.0.0.1:
//   POST /api/feedback (form: secret, message, appname, ip): with the app's secret and a
//   message, appends the message to the log and answers {"result":true}; else {"result":false}.
//   GET /store/apps/details?id=PACKAGE: the store's app page, stating the version the server
//   was started with.
// Start: dotnet run --project stubs/WebServices -- PORT LOGFILE [STOREVERSION] [SECRET]
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace WebServices
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string logPath, storeVersion, secret;

        public Server(int port, string logPath, string storeVersion = "1.0", string secret = "YOUR_FEEDBACK_SECRET")
        {
            this.logPath = logPath;
            this.storeVersion = storeVersion;
            this.secret = secret;
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: WebServices PORT LOGFILE [STOREVERSION] [SECRET]");
                Environment.Exit(2);
            }
            using var server = new Server(int.Parse(args[0]), args[1], args.Length > 2 ? args[2] : "1.0", args.Length > 3 ? args[3] : "YOUR_FEEDBACK_SECRET");
            Console.WriteLine("Listening on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Answer(context);
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string body, type = "application/json";
            int status = 200;
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/api/feedback")
            {
                using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
                var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
                bool accepted = form["secret"] == secret && !string.IsNullOrWhiteSpace(form["message"]);
                if (accepted)
                {
                    lock (this)
                        File.AppendAllText(logPath, form["appname"] + "\t" + form["ip"] + "\t" + form["message"].Replace("\n", " ") + Environment.NewLine);
                }
                body = accepted ? "{\"result\":true}" : "{\"result\":false}";
            }
            else if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/store/apps/details" && !string.IsNullOrEmpty(request.QueryString["id"]))
            {
                type = "text/html";
                body = "<html><body><h1>" + WebUtility.HtmlEncode(request.QueryString["id"]) + "</h1><div>Current Version</div><span>" + storeVersion + "</span></body></html>";
            }
            else
            {
                status = 404;
                body = "{\"error\":\"not found\"}";
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose() => listener.Close();
    }
}
