using System;

namespace JALNEDOR
{
    /// <summary>
    /// プレゼントDto
    /// </summary>
    [Serializable]
    public class PresentDto
    {
        public int id;
        /// <summary>
        /// アイテム種別 (1: ダイヤ, 2: コイン)
        /// </summary>
        public int itemId;
        public int count;
        public string description;
        /// <summary>
        /// 配布開始時刻 (yyyy/MM/dd HH:mm:ss)
        /// </summary>
        public string start;

        public DateTime Start
        {
            get { return DateTime.Parse(start); }
        }
    }
}
