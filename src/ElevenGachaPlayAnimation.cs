/*
 * Sets up the result screen of a multi-racket gacha draw. GachaPlaySet looks up each drawn
 * racket's rarity, passes the slot index and rarity to every ElevenRacketEffectSet, fills icons
 * and status views for the slots that exist, and shows the rarity object group matching the
 * highest rarity drawn. The close and one-more buttons ignore taps until ButtonOn runs. EffeSet
 * holds one slot's three rarity particles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ElevenGachaPlayAnimation : MonoBehaviour
{
    [SerializeField]
    private RacketStatusCheck[] racketStatusCheck;
    [SerializeField]
    private Image[] resultRacketIcons;
    [SerializeField]
    private ElevenRacketEffectSet[] elevenRacketEffectSets;
    [SerializeField]
    private GameObject[] rarityObjes0;
    [SerializeField]
    private GameObject[] rarityObjes1;
    [SerializeField]
    private GameObject[] rarityObjes2;
    [SerializeField]
    private Button closeButton;
    [SerializeField]
    private Button oneMorePlayButton;

    public void GachaPlaySet(List<int> getRacketIds, bool oneMore)
    {
        int maxRarity = 0;
        for (int i = 0; i < getRacketIds.Count; i++)
        {
            int rarity = MstData.RacketMsts[MstData.RacketMstNumberFromId(getRacketIds[i])].rarity;

            for (int j = 0; j < elevenRacketEffectSets.Length; j++)
            {
                elevenRacketEffectSets[j].EffectSet(i, rarity);
            }
            if (maxRarity < rarity)
            {
                maxRarity = rarity;
            }
            // Ids beyond the icon or status arrays still count toward maxRarity but get no icon or
            // status view.
            if (i < resultRacketIcons.Length)
            {
                resultRacketIcons[i].sprite = ModelInfomation.Instance.GetRacketSprite(getRacketIds[i]);
            }
            if (i < racketStatusCheck.Length)
            {
                racketStatusCheck[i].Initialize(getRacketIds[i]);
            }
        }

        // The group whose rarity equals maxRarity is shown and the others are hidden; a value that
        // matches none hides all three.
        for (int i = 0; i < rarityObjes0.Length; i++)
        {
            rarityObjes0[i].gameObject.SetActive(maxRarity == (int)RacketRarity.C);
        }

        for (int i = 0; i < rarityObjes1.Length; i++)
        {
            rarityObjes1[i].gameObject.SetActive(maxRarity == (int)RacketRarity.R);
        }

        for (int i = 0; i < rarityObjes2.Length; i++)
        {
            rarityObjes2[i].gameObject.SetActive(maxRarity == (int)RacketRarity.SR);
        }

        gameObject.SetActive(true);
        oneMorePlayButton.gameObject.SetActive(oneMore);
        // The buttons are disabled, not hidden, so the screen shows but ignores taps until
        // ButtonOn enables them again.
        closeButton.enabled = false;
        oneMorePlayButton.enabled = false;
    }


    public void ButtonOn()
    {
        closeButton.enabled = true;
        oneMorePlayButton.enabled = true;
    }
}

[System.Serializable]
public class EffeSet
{
    public GameObject rarityParticle0;
    public GameObject rarityParticle1;
    public GameObject rarityParticle2;

    public void ParticleSet(int rarity)
    {
        // Shows only the particle matching the rarity; any other value hides all three.
        rarityParticle0.gameObject.SetActive(rarity == (int)RacketRarity.C);
        rarityParticle1.gameObject.SetActive(rarity == (int)RacketRarity.R);
        rarityParticle2.gameObject.SetActive(rarity == (int)RacketRarity.SR);
    }
}
