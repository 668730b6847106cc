// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, sent through HttpClient (which honours http_proxy).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
    public class WWWForm {
        public List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW : CustomYieldInstruction {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;
        /// <summary>
        /// These are public writable fields here, but in Unity url, text and error can only be
        /// read.
        /// </summary>
        public string url;
        public string text = "";
        public string error;

        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form) {
            this.url = url;
            HttpRequestMessage request;
            if (form == null) {
                request = new HttpRequestMessage(HttpMethod.Get, url);
            } else {
                var body = new StringBuilder();
                foreach (var f in form.fields) {
                    if (body.Length > 0) body.Append('&');
                    body.Append(EscapeURL(f.Key)).Append('=').Append(EscapeURL(f.Value));
                }
                request = new HttpRequestMessage(HttpMethod.Post, url) {
                    Content = new StringContent(body.ToString(), Encoding.UTF8, "application/x-www-form-urlencoded")
                };
            }
            Task.Run(() => Send(request));
        }

        async Task Send(HttpRequestMessage request) {
            try {
                using (var response = await client.SendAsync(request)) {
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            } catch (Exception e) {
                error = e.Message;
            } finally {
                request.Dispose();
                done = true;
            }
        }

        // Form escaping as Unity does it: UTF-8 bytes, space to +, others %xx (lower-case hex).
        public static string EscapeURL(string s) {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s)) {
                char c = (char)b;
                if (c < 128 && (char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.')) sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
