// Stand-in for the game's online high-score server: serves addscore.php and display.php on
// 127.0.0.1 and keeps each company's best score in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace ScoreServer {
    public class ScoreBoardServer {
        /// <summary>The key the game adds to name + score before hashing (HSController.secretKey).</summary>
        public const string SecretKey = "YOUR_SECRET_KEY";

        readonly Dictionary<string, int> best = new Dictionary<string, int>(StringComparer.Ordinal);
        HttpListener listener;

        /// <summary>The address served, e.g. "http://127.0.0.1:8090/".</summary>
        public string Prefix { get; private set; }

        public void Start(int port) {
            Prefix = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(Prefix);
            listener.Start();
            Task.Run(Listen);
        }

        public void Stop() {
            if (listener == null)
                return;
            listener.Close();
            listener = null;
        }

        /// <summary>The lines display.php answers: "name\tscore", best first.</summary>
        public string Display() {
            lock (best) {
                return string.Join("\n", best.OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal)
                    .Select(p => p.Key + "\t" + p.Value));
            }
        }

        /// <summary>Stores score for name if hash matches; keeps the company's best score.</summary>
        public bool AddScore(string name, string score, string hash) {
            if (name == null || score == null || hash == null || hash != Md5(name + score + SecretKey))
                return false;
            if (!int.TryParse(score, out int value))
                return false;
            lock (best) {
                if (!best.TryGetValue(name, out int old) || value > old)
                    best[name] = value;
            }
            return true;
        }

        public static string Md5(string text) {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }

        async Task Listen() {
            HttpListener l = listener;
            while (l.IsListening) {
                HttpListenerContext context;
                try {
                    context = await l.GetContextAsync();
                } catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) {
                    return;
                }
                try {
                    Handle(context);
                } catch (ObjectDisposedException) {
                    // the listener has already answered this request itself (e.g. 411)
                } catch (Exception e) {
                    Console.Error.WriteLine("score server: " + e.Message);
                }
            }
        }

        void Handle(HttpListenerContext context) {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            int status = 200;
            string body;
            if (request.HttpMethod != "GET") {
                status = 404;
                body = "not found";
            } else if (path == "/addscore.php") {
                Dictionary<string, string> query = ParseQuery(request.Url.Query);
                query.TryGetValue("name", out string name);
                query.TryGetValue("score", out string score);
                query.TryGetValue("hash", out string hash);
                if (AddScore(name, score, hash)) {
                    body = "ok";
                } else {
                    status = 403;
                    body = "bad hash";
                }
            } else if (path == "/display.php") {
                body = Display();
            } else {
                status = 404;
                body = "not found";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static Dictionary<string, string> ParseQuery(string query) {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string part in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)) {
                int eq = part.IndexOf('=');
                string key = eq < 0 ? part : part.Substring(0, eq);
                string value = eq < 0 ? "" : part.Substring(eq + 1);
                result[Unescape(key)] = Unescape(value);
            }
            return result;
        }

        static string Unescape(string s) {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }
}
