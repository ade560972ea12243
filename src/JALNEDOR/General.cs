/*
 * Asks the server for the list of general settings. The reply is parsed into GeneralJson and
 * handed to success; if the request fails, failure is called instead.
 */
using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// 汎用設定の通信
    /// </summary>
    public class General
    {
        /// <summary>
        /// 汎用設定の一覧
        /// </summary>
        public void GetGeneralList(Action<GeneralJson> success, Action failure)
        {
            new JsonController<GeneralJson>(Url.General("GetGeneralList"), success, failure);
        }
    }
}
