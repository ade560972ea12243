/*
 * Defines the feedback result type and a helper that builds a request for the feedback Send
 * endpoint. Send returns a JsonController made from that endpoint URL, the optional callbacks and
 * the four named parameters, and does nothing else itself.
 */
using System;
using JALNEDOR.Json;

namespace JALNEDOR.FeedBack
{
    [Serializable]
    public class FeedBackJson : JsonBase
    {
        public int result;

        public FeedBackJson(int result)
        {
            this.result = result;
        }
    }

    /// <summary>
    /// フィードバックを送る
    /// </summary>
    public static class FeedBackManager
    {
        /// <summary>
        /// フィードバック送信
        /// </summary>
        public static JsonController<FeedBackJson> Send(string generate_id, int type, string comment, string app_ver
            , Action<FeedBackJson> success = null
            , Action failure = null)
        {
            // Parameters form one flat array of alternating names and values, so each name must be
            // directly followed by its value.
            return new JsonController<FeedBackJson>(Url.FeedBack("Send")
                , success
                , failure
                , new object[]
                    {
                        "generate_id", generate_id,
                        "type", type,
                        "comment", comment,
                        "app_ver", app_ver
                    });
        }
    }
}
