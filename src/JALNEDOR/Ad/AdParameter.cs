using System;

namespace JALNEDOR.Ad
{
    /// <summary>
    /// 広告スポットの広告パラメータ
    /// </summary>
    [Serializable]
    public class AdParameter
    {
        /// <summary>
        /// 広告ビューの種類 (ランチャーの広告ビュー一覧の番号)
        /// </summary>
        public int type = 0;
    }
}
