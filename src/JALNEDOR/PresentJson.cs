/*
 * The server reply holding a list of presents, used by both list calls in Present.
 */
using System;
using System.Collections.Generic;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// プレゼント一覧Json
    /// </summary>
    [Serializable]
    public class PresentJson : JsonBase
    {
        public List<PresentDto> presentList;
    }
}
