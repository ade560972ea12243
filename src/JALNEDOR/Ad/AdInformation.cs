using System;

namespace JALNEDOR.Ad
{
    /// <summary>
    /// 広告情報
    /// </summary>
    [Serializable]
    public class AdInformation
    {
        /// <summary>
        /// 広告一覧
        /// </summary>
        public AdParameter[] adList = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AdInformation() { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adList"></param>
        public AdInformation(AdParameter[] adList)
        {
            // The array is kept by reference, not copied.
            this.adList = adList;
        }
    }
}
