// Stand-in for the game engine's WWW: a real HTTP GET through HttpClient.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
    public sealed class WWW {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        string _text = "", _error;
        public WWW(string url) {
            task = Task.Run(async () => {
                try {
                    HttpResponseMessage r = await client.GetAsync(url);
                    _text = await r.Content.ReadAsStringAsync();
                    if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
                } catch (Exception e) {
                    _error = e.InnerException?.Message ?? e.Message;
                }
            });
        }
        public bool isDone => task.IsCompleted;
        /// <summary>The host's frames are not paced by a clock, so a frame whose coroutine waits on a
        /// request waits for its answer (at most the client's timeout): typed runs repeat exactly.</summary>
        internal bool Finish() { task.Wait(); return true; }
        public string error { get { task.Wait(); return _error; } }
        public string text { get { task.Wait(); return _text; } }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }
}
