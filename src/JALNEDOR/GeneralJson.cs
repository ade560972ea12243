/*
 * The server reply holding the list of general settings rows, built on JsonBase.
 */
using System;
using System.Collections.Generic;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// 汎用設定一覧Json
    /// </summary>
    [Serializable]
    public class GeneralJson : JsonBase
    {
        public List<GeneralDto> generalList;
    }
}
