// Stand-in for Unity's WWW: a real HTTP request (a POST when there is a body), done in the
// background and polled through isDone.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;
        string err;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            request = Send(url, postData);
        }

        async Task<string> Send(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage r = postData == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new ByteArrayContent(postData));
                string body = await r.Content.ReadAsStringAsync();
                if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                return body;
            }
            catch (Exception e) { err = e.InnerException?.Message ?? e.Message; return ""; }
        }

        public string url { get; }
        // A frame of the player takes real time: each poll gives the request up to one frame's time.
        public bool isDone => request.IsCompleted || request.Wait((int)(Engine.FrameTime * 1000));
        public string error => isDone ? err : null;
        public string text => isDone ? request.Result : "";
        public override bool keepWaiting => !isDone;
        public void Dispose() { }
    }
}
