/*
 * Fetches this user's incentive, keyed by SaveData.GenerateId, and keeps it in DefaultIncentive
 * for IncentiveController.
 */
using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// インセンティブ (他アプリへの誘導と報酬) の通信
    /// </summary>
    public static class Incentive
    {
        /// <summary>
        /// 受け取ったインセンティブ (IncentiveController が表示する)
        /// </summary>
        public static IncentiveDto DefaultIncentive { get; private set; }

        /// <summary>
        /// このユーザーのインセンティブを受け取り、DefaultIncentive にする
        /// </summary>
        public static void SetDefaultIncentive(Action<IncentiveJson> success, Action failure)
        {
            new JsonController<IncentiveJson>(Url.Incentive("SetDefaultIncentive"), (json) =>
            {
                // Stored before the caller's success runs, so success can already read
                // DefaultIncentive. On failure the previous value stays.
                DefaultIncentive = json.incentive;
                if (success != null)
                {
                    success(json);
                }
            }, failure, "generate_id", SaveData.GenerateId);
        }
    }
}
