/*
 * Sends the equipped racket string, together with the user's SaveData.GenerateId, to the server's
 * UpdateUserData call. The request starts as soon as the JsonController is built, and success or
 * failure arrives later.
 */
using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// ユーザーのゲームデータの通信
    /// </summary>
    public static class BadmintonUser
    {
        /// <summary>
        /// 装備中のラケット (id_レベル_スキルレベル) を送る
        /// </summary>
        public static void UpdateUserData(string equipmentStatus, Action<JsonBase> success, Action failure)
        {
            new JsonController<JsonBase>(Url.BadmintonUser("UpdateUserData"), success, failure, "generate_id", SaveData.GenerateId, "equipment_status", equipmentStatus);
        }
    }
}
