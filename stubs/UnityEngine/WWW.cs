// Stand-in for the Unity engine (UnityEngine): WWW (an HTTP GET/POST through HttpClient on a
// background task, or a local file read) and WWWForm (url-encoded form fields).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly object gate = new object();
        volatile bool done;
        string errorValue;
        byte[] data = new byte[0];

        public string url { get; private set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !url.Contains("://"))
                ReadFile();
            else
                Task.Run(() => Fetch(postData, headers));
        }

        // Local files are read at once.
        void ReadFile()
        {
            try
            {
                string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                data = File.ReadAllBytes(path);
            }
            catch (Exception e) { errorValue = e.Message; }
            done = true;
        }

        async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using (var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
                {
                    string contentType = "application/x-www-form-urlencoded";
                    if (headers != null)
                        foreach (var h in headers)
                        {
                            if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                            else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    using (HttpResponseMessage res = await client.SendAsync(request).ConfigureAwait(false))
                    {
                        byte[] body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        lock (gate)
                        {
                            data = body;
                            if (!res.IsSuccessStatusCode) errorValue = (int)res.StatusCode + " " + res.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                lock (gate) errorValue = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            done = true;
        }

        public bool isDone { get { return done; } }
        public string error { get { lock (gate) return done ? errorValue : null; } }
        public byte[] bytes { get { lock (gate) return done ? data : new byte[0]; } }
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        /// <summary>
        /// Does nothing here, so a running fetch still finishes, while Unity's Dispose aborts a
        /// download in progress.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        // The url-encoded body: name=value&name2=value2.
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
