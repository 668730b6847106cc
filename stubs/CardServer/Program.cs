// Stand-in for the maker's web servers: takes feedback, and the licence server always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CardServer {
    public static class Server {
        public static readonly List<Dictionary<string, string>> Feedback = new List<Dictionary<string, string>>();
        public static readonly List<Dictionary<string, string>> Refused = new List<Dictionary<string, string>>();

        public static int Start(int port) {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => {
                while (true) {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Handle(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        static string ReadLine(Stream s) {
            var bytes = new List<byte>();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n') bytes.Add((byte)b);
            if (b < 0 && bytes.Count == 0) return null;
            return Encoding.ASCII.GetString(bytes.ToArray()).TrimEnd('\r');
        }

        static void Handle(TcpClient client) {
            using (client) {
                try {
                    var stream = client.GetStream();
                    var request = ReadLine(stream)?.Split(' ');
                    if (request == null || request.Length < 2) return;
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line; !string.IsNullOrEmpty(line = ReadLine(stream));) {
                        int colon = line.IndexOf(':');
                        if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    headers.TryGetValue("Content-Length", out var lengthText);
                    var body = new byte[int.TryParse(lengthText, out int length) ? length : 0];
                    for (int read = 0, n; read < body.Length; read += n)
                        if ((n = stream.Read(body, read, body.Length - read)) <= 0) break;

                    string target = request[1], host, path;
                    if (Uri.TryCreate(target, UriKind.Absolute, out var uri) && uri.Scheme.StartsWith("http")) {
                        host = uri.Host;
                        path = uri.AbsolutePath;
                    } else {
                        headers.TryGetValue("Host", out host);
                        host = (host ?? "").Split(':')[0];
                        path = target.Split('?')[0];
                    }
                    Console.WriteLine(request[0] + " " + target);
                    var (status, text) = Answer(request[0], host, path, Encoding.UTF8.GetString(body));
                    var content = Encoding.UTF8.GetBytes(text);
                    var head = "HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                        + content.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(content);
                } catch (IOException) { }
            }
        }

        static (string, string) Answer(string method, string host, string path, string body) {
            var form = new Dictionary<string, string>();
            foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
                var kv = pair.Split('=', 2);
                form[Decode(kv[0])] = kv.Length > 1 ? Decode(kv[1]) : "";
            }
            if (host.Equals("www.cardserver.example", StringComparison.OrdinalIgnoreCase)
                || path.StartsWith("/products/") || path.StartsWith("/Products/")) {
                Console.WriteLine("licence request refused: " + path + " " + body);
                lock (Refused) Refused.Add(form);
                return ("403 Forbidden", "refused");
            }
            if (method == "POST" && path == "/Api/feedback") {
                form.TryGetValue("content", out var text);
                form.TryGetValue("mobile", out var mobile);
                Console.WriteLine("feedback: content=" + text + " mobile=" + mobile);
                lock (Feedback) Feedback.Add(form);
                return ("200 OK", "OK");
            }
            return ("404 Not Found", "not found");
        }

        static string Decode(string s) { return WebUtility.UrlDecode(s); }

        public static void Main(string[] args) {
            int port = Start(args.Length > 0 ? int.Parse(args[0]) : 8089);
            Console.WriteLine("CardServer listening on http://127.0.0.1:" + port + "/ (set http_proxy to this address)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
