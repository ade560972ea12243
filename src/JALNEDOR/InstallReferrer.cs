/*
 * Reports an install to the server under the given id. Both callbacks are null, so the reply and
 * any error are dropped.
 */
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// インストール経路の通信
    /// </summary>
    public static class InstallReferrer
    {
        /// <summary>
        /// このユーザーのインストールを送る
        /// </summary>
        public static void Initialize(string generateId)
        {
            new JsonController<JsonBase>(Url.InstallReferrer("Initialize"), null, null, "generate_id", generateId);
        }
    }
}
