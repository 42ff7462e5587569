// A small HTTP/1.1 server on 127.0.0.1 for the stand-ins: one request a connection. It also takes
// a proxy's request for another host's address, which an HttpListener bound to 127.0.0.1 refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
    public class HttpRequest
    {
        public string Method;
        /// <summary>
        /// Path and query, also when the request names a whole address, as it does through a proxy.
        /// </summary>
        public string Path;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body;
    }

    public class HttpReply
    {
        public int Status = 200;
        public string ContentType = "text/plain";
        public byte[] Body = new byte[0];

        public static HttpReply Text(string contentType, string text)
        {
            return new HttpReply { ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
        }

        public static HttpReply NotFound()
        {
            return new HttpReply { Status = 404, Body = Encoding.UTF8.GetBytes("Not found") };
        }

        /// <summary>
        /// The SOAP 1.1 answer to a document/literal call of method in http://tempuri.org/.
        /// </summary>
        public static HttpReply Soap(string method, string results)
        {
            return Text("text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                + method + "Response xmlns=\"http://tempuri.org/\">" + results + "</" + method + "Response></soap:Body></soap:Envelope>");
        }
    }

    public class HttpServer
    {
        private TcpListener listener;
        private Func<HttpRequest, HttpReply> handler;

        /// <summary>
        /// Port 0 takes a free port; Port tells which.
        /// </summary>
        public HttpServer(int port, Func<HttpRequest, HttpReply> handler)
        {
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.handler = handler;
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string[] head = ReadHead(stream).Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    string[] requestLine = head[0].Split(' ');
                    HttpRequest request = new HttpRequest();
                    request.Method = requestLine[0];
                    request.Path = requestLine[1].StartsWith("/") ? requestLine[1] : new Uri(requestLine[1]).PathAndQuery;
                    for (int i = 1; i < head.Length; i++)
                    {
                        int colon = head[i].IndexOf(':');
                        if (colon > 0)
                            request.Headers[head[i].Substring(0, colon).Trim()] = head[i].Substring(colon + 1).Trim();
                    }
                    string value;
                    if (request.Headers.TryGetValue("Expect", out value) && value.ToLower() == "100-continue")
                        Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                    byte[] body = new byte[request.Headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0];
                    for (int read = 0; read < body.Length; )
                    {
                        int count = stream.Read(body, read, body.Length - read);
                        if (count == 0)
                            throw new EndOfStreamException();
                        read += count;
                    }
                    request.Body = Encoding.UTF8.GetString(body);

                    HttpReply reply = handler(request);
                    Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 " + reply.Status + " " + (reply.Status == 200 ? "OK" : "Error")
                        + "\r\nContent-Type: " + reply.ContentType + "\r\nContent-Length: " + reply.Body.Length + "\r\nConnection: close\r\n\r\n"));
                    Write(stream, reply.Body);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        private static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                head.Append((char)b);
            }
            return head.ToString();
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
