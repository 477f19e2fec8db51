// Stand-in for a press, which cannot be had here: a small HTTP server on 127.0.0.1 port 80 that
// serves the press's substrate catalog at /cdfeUisAccess/devcaps.xml, where the program's Device
// looks for it (a HEAD request, then GET). Run as root: mono Press.exe [catalog file] [user password].
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Press
{
    public class PressServer
    {
        private readonly HttpListener listener = new HttpListener();

        /// <summary>
        /// The catalog served, read again at each request; while it is missing the press answers
        /// 404 Not Found.
        /// </summary>
        public string CatalogFile;

        /// <summary>
        /// While set, the press asks for this user name and password (HTTP Basic): a request
        /// without them is answered 401 Unauthorized.
        /// </summary>
        public string UserName, Password;

        public PressServer(string catalogFile)
        {
            CatalogFile = catalogFile;
            listener.Prefixes.Add("http://127.0.0.1:80/");
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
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
                    return; // stopped
                }
                HttpListenerResponse response = context.Response;
                try
                {
                    if (UserName != null && context.Request.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(UserName + ":" + Password)))
                    {
                        response.StatusCode = (int)HttpStatusCode.Unauthorized;
                        response.AddHeader("WWW-Authenticate", "Basic realm=\"press\"");
                    }
                    else if (context.Request.Url.AbsolutePath != "/cdfeUisAccess/devcaps.xml" || !File.Exists(CatalogFile))
                    {
                        response.StatusCode = (int)HttpStatusCode.NotFound;
                    }
                    else
                    {
                        byte[] body = File.ReadAllBytes(CatalogFile);
                        response.ContentType = "text/xml";
                        response.ContentLength64 = body.Length;
                        if (context.Request.HttpMethod != "HEAD")
                        {
                            response.OutputStream.Write(body, 0, body.Length);
                        }
                    }
                    response.Close();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }

        public static void Main(string[] args)
        {
            PressServer press = new PressServer(Path.GetFullPath(args.Length > 0 ? args[0] : "devcaps.xml"));
            if (args.Length > 2)
            {
                press.UserName = args[1];
                press.Password = args[2];
            }
            press.Start();
            Console.WriteLine("Press at http://127.0.0.1/cdfeUisAccess/devcaps.xml serving " + press.CatalogFile);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
