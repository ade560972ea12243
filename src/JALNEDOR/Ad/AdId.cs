using System;

using UnityEngine;

namespace JALNEDOR.Ad
{
    /// <summary>
    /// 広告ID
    /// </summary>
    [Serializable]
    public class AdId
    {
        /// <summary>
        /// Android広告ID
        /// </summary>
        [SerializeField]
        protected string android = string.Empty;

        /// <summary>
        /// iOS広告ID
        /// </summary>
        [SerializeField]
        protected string iOS = string.Empty;

        /// <summary>
        /// 各プラットフォームの広告を返します
        /// </summary>
        public string Id {
            get {
#if UNITY_IPHONE
                return iOS;
#else
                return android;
#endif
            }
        }
    }
}
