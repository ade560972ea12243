/*
 * Applies a rarity to one slot's particles, and ignores slot indexes outside rarityEffects.
 */
using UnityEngine;

public class ElevenRacketEffectSet : MonoBehaviour
{
	//ElevenGachaPlayAnimationから呼び出し
    [SerializeField]
    private EffeSet[] rarityEffects;

    public void EffectSet(int nodeNum, int rarity)
    {
        if (nodeNum < 0||
            rarityEffects.Length<= nodeNum)
        {
            return;
        }
        rarityEffects[nodeNum].ParticleSet(rarity);
    }
}
