using System;

namespace JALNEDOR.Json
{
    /// <summary>
    /// サーバーの返信に共通の項目
    /// </summary>
    [Serializable]
    public class JsonBase
    {
        /// <summary>
        /// サーバー時刻 (yyyy/MM/dd HH:mm:ss)
        /// </summary>
        public string serverDateTime;
    }
}
