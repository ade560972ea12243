// Unity エンジンの代役 (stand-in for the Unity engine): WWW, WWWForm (.NET の HttpClient で本当に通信する)
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// HTTP の通信一つ。フォームかデータを渡すと POST、なければ GET。
    /// 終わったことはエンジンがフレームの初めに WaitPending で確かめるので、返事の届くフレームは毎回同じになる。
    /// </summary>
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        /// <summary> まだ終わったと確かめていない通信 </summary>
        static readonly List<WWW> pending = new List<WWW>();

        readonly Task task;

        public string url { get; }
        public bool isDone { get; private set; }

        /// <summary> 失敗の内容 (成功なら null) </summary>
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public override bool keepWaiting { get { return !isDone; } }

        public WWW(string url) : this(url, new HttpRequestMessage(HttpMethod.Get, url))
        {
        }

        public WWW(string url, WWWForm form) : this(url, new HttpRequestMessage(HttpMethod.Post, url) { Content = form.Content() })
        {
        }

        WWW(string url, HttpRequestMessage request)
        {
            this.url = url;
            task = Send(request);
            pending.Add(this);
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
        }

        /// <summary>
        /// 通信中のものがすべて終わるまで待つ (どれも最長 15 秒)。エンジンが毎フレームの初めに呼ぶ。
        /// </summary>
        internal static void WaitPending()
        {
            foreach (WWW www in pending.ToArray())
            {
                www.task.Wait();
                www.isDone = true;
            }
            pending.Clear();
        }

        public void Dispose()
        {
            pending.Remove(this);
        }

        /// <summary> URL に入れられる形にする (空白は +) </summary>
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    /// <summary>
    /// POST で送るフォーム (application/x-www-form-urlencoded)
    /// </summary>
    public partial class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        internal HttpContent Content() { return new FormUrlEncodedContent(fields); }
    }
}
