/*
 * Draws one racket id at random from a gacha's racket list, leaving out rackets already at the
 * skill cap. GachaStart takes the ids drawn earlier in the same pull (null is allowed) and returns
 * 0 when nothing can be drawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaAction : MonoBehaviour
{
    private GachaMst gachaMst;
    private List<int> getRacketIds = new List<int>();

    public int GachaStart(GachaMst gachaMst,List<int>sameGachaGetRacketIds)
    {
        this.gachaMst = gachaMst;
        CheckGetRacket(sameGachaGetRacketIds);
        if (getRacketIds.Count == 0)
        {
            return 0;
        }
        return GetIdCheck();
    }

    private void CheckGetRacket(List<int>sameGachaGetRacketIds)
    {
        getRacketIds = new List<int>();
        for (int i = 0; i < gachaMst.racketIds.Length; i++)
        {
            int sameRacketNum = 0;
            if(sameGachaGetRacketIds!=null&&
                sameGachaGetRacketIds.Count > 0)
            {
                for (int j=0;j<sameGachaGetRacketIds.Count;j++)
                {
                    if(sameGachaGetRacketIds[j]== gachaMst.racketIds[i])
                    {
                        sameRacketNum++;
                    }
                }
            }

            // A racket stays eligible while its saved skill plus the copies already drawn stays
            // below 10; for example, skill 8 with two earlier copies gives 10 and is left out. A
            // duplicate id in racketIds is added once per entry, which raises its odds.
            if (SaveData.GetRacketSkillLevel(gachaMst.racketIds[i])+sameRacketNum<10)
            {
                getRacketIds.Add(gachaMst.racketIds[i]);
            }
        }
    }

    private int GetIdCheck()
    {
        int randomElement = Random.Range(0,getRacketIds.Count);
        return getRacketIds[randomElement];
    }
}
