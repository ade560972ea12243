/*
 * Shows a single draw result: the racket sprite, one of three rarity groups, the target for the
 * details link and an optional one-more button. GachaPlaySet leaves both buttons non-interactive
 * until ButtonOn enables them.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaPlayAnimation : MonoBehaviour
{
    [SerializeField] RacketStatusCheck racketStatusCheck;
    [SerializeField] Image resultRacketIcon;
    [SerializeField] GameObject[] rarityObjes0;
    [SerializeField] GameObject[] rarityObjes1;
    [SerializeField] GameObject[] rarityObjes2;
    [SerializeField] Button closeButton;
    [SerializeField] Button oneMorePlayButton;

    public void GachaPlaySet(int getRacketId, bool oneMore)
    {
        resultRacketIcon.sprite = ModelInfomation.Instance.GetRacketSprite(getRacketId);

        RacketMst racketMst = MstData.RacketMsts[MstData.RacketMstNumberFromId(getRacketId)];
        int rarity = racketMst.rarity;
        // Each group is active only for its own rarity, so a racket with any other rarity value
        // shows none of the groups.
        for (int i = 0; i < rarityObjes0.Length; i++)
        {
            rarityObjes0[i].gameObject.SetActive(rarity == (int)RacketRarity.C);
        }
        for (int i = 0; i < rarityObjes1.Length; i++)
        {
            rarityObjes1[i].gameObject.SetActive(rarity == (int)RacketRarity.R);
        }
        for (int i = 0; i < rarityObjes2.Length; i++)
        {
            rarityObjes2[i].gameObject.SetActive(rarity == (int)RacketRarity.SR);
        }

        racketStatusCheck.Initialize(getRacketId);
        gameObject.SetActive(true);

        oneMorePlayButton.gameObject.SetActive(oneMore);

        // Disables the Button components while the one-more button stays visible when it is
        // allowed.
        closeButton.enabled = false;
        oneMorePlayButton.enabled = false;
    }

    public void ButtonOn()
    {
        closeButton.enabled = true;
        oneMorePlayButton.enabled = true;
    }
}
