// Stand-in for the Unity engine: WWW and WWWForm over HttpClient
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }

    // A WWW request; a coroutine that yields it resumes once it is done.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        public string text { get; private set; } = "";
        public string error { get; private set; }

        // A POST of postData with the given headers (the callers' Content-Type among them).
        public WWW(string url, byte[] postData, Hashtable headers)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
            foreach (DictionaryEntry h in headers)
            {
                string key = h.Key.ToString(), value = h.Value?.ToString();
                if (!request.Headers.TryAddWithoutValidation(key, value)) request.Content.Headers.TryAddWithoutValidation(key, value);
            }
            task = Send(request);
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using var response = await client.SendAsync(request).ConfigureAwait(false);
                text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
        }

        // The stand-in lets a request finish within one frame, so frames stay deterministic.
        internal bool Finish() { task.Wait(); return true; }
    }
}
