/*
 * The server reply holding one incentive, read by Incentive.SetDefaultIncentive.
 */
using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// インセンティブJson
    /// </summary>
    [Serializable]
    public class IncentiveJson : JsonBase
    {
        public IncentiveDto incentive;
    }
}
