/*
 * Decides whether to show the received incentive and opens its link. A PlayerPrefs flag for each
 * incentive, such as "JALNEDOR.Incentive.Last.5" for id 5, records that the user has responded.
 */
using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    /// インセンティブの表示判定と誘導
    /// </summary>
    public class IncentiveController : MonoBehaviour
    {
        /// <summary>
        /// 表示するインセンティブ
        /// </summary>
        public IncentiveDto IncentiveDto
        {
            get { return Incentive.DefaultIncentive; }
        }

        /// <summary>
        /// 受け取っていて、まだ誘導に応じていないインセンティブなら表示する
        /// </summary>
        public bool Judge()
        {
            return IncentiveDto != null && PlayerPrefs.GetInt(LastKey, 0) == 0;
        }

        /// <summary>
        /// 誘導先を開く
        /// </summary>
        public void OpenUrl()
        {
            // OpenUrl, Last and LastKey all use IncentiveDto, so call them only after Judge
            // returns true. With no incentive they throw.
            Application.OpenURL(IncentiveDto.url);
        }

        /// <summary>
        /// 誘導に応じたことを保存する (同じインセンティブは二度表示しない)
        /// </summary>
        public void Last()
        {
            PlayerPrefs.SetInt(LastKey, 1);
            // Written to disk right away rather than left for later.
            PlayerPrefs.Save();
        }

        private string LastKey
        {
            get { return "JALNEDOR.Incentive.Last." + IncentiveDto.id; }
        }
    }
}
