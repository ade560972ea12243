using System;

namespace JALNEDOR
{
    /// <summary>
    /// インセンティブDto
    /// </summary>
    [Serializable]
    public class IncentiveDto
    {
        public int id;
        public string title;
        public string message;
        public string textOk;
        /// <summary>
        /// 誘導先
        /// </summary>
        public string url;
        /// <summary>
        /// 報酬の種別 (1: ダイヤ, 2: コイン)
        /// </summary>
        public int incentiveType;
        public int incentiveVolume;
    }
}
