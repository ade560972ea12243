/*
 * Wraps the three present calls. Each sends userId as generate_id and reports back through success
 * or failure.
 */
using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// プレゼント (ギフトボックス) の通信
    /// </summary>
    public class Present
    {
        /// <summary>
        /// まだ受け取っていないプレゼントの一覧
        /// </summary>
        public void LoadPresentList(string userId, Action<PresentJson> success, Action failure)
        {
            new JsonController<PresentJson>(Url.Present("LoadPresentList"), success, failure, "generate_id", userId);
        }

        /// <summary>
        /// 受け取ったプレゼントの一覧
        /// </summary>
        public void LoadPresentHistoryList(string userId, Action<PresentJson> success, Action failure)
        {
            new JsonController<PresentJson>(Url.Present("LoadPresentHistoryList"), success, failure, "generate_id", userId);
        }

        /// <summary>
        /// プレゼントを受け取る (受け取ったものは履歴に移る)
        /// </summary>
        public void GetPresent(string userId, int[] presentIds, Action<JsonBase> success, Action failure)
        {
            // The ids are joined with commas, so {3, 7} gives "3,7", and an empty array sends an
            // empty string.
            new JsonController<JsonBase>(Url.Present("GetPresent"), success, failure, "generate_id", userId, "present_ids", string.Join(",", presentIds));
        }
    }
}
