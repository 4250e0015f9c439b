// Stand-in for UnityEngine.Networking.UnityWebRequest and WWWForm: a POST over HttpClient, polled by the player loop.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    /// <summary>
    /// Unlike Unity's UnityWebRequest, this stub has no responseCode, result or Dispose. Callers
    /// see only error and downloadHandler.text.
    /// </summary>
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        WWWForm form;

        public string url { get; private set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }

        public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest { url = uri, form = form };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            // Unity does not consult internetReachability before sending. This stub fails the
            // request at once with this error text when reachability reads NotReachable.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                error = "Cannot resolve destination host";
                op.done = true;
                return op;
            }
            Interlocked.Increment(ref PlayerLoop.pendingRequests);
            Task.Run(async () =>
            {
                using var cts = new CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan);
                try
                {
                    var answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields), cts.Token).ConfigureAwait(false);
                    downloadHandler.text = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!answer.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)answer.StatusCode + " " + answer.ReasonPhrase;
                }
                catch (OperationCanceledException) { error = "Request timeout"; }
                catch (Exception e) { error = e.Message; }
                finally
                {
                    op.done = true;
                    Interlocked.Decrement(ref PlayerLoop.pendingRequests);
                }
            });
            return op;
        }
    }
}
