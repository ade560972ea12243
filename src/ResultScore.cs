/*
 * Fills one result panel with the point score of each of up to three games and with each player's
 * count of games won. Rows at or beyond maxGameCount are hidden without reading the score lists.
 * Rows within maxGameCount get their text, but stay hidden if their game was not played. For
 * example, with maxGameCount 3 and playGameCount 2, rows 0 and 1 are shown, while row 2 is filled
 * but hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultScore : MonoBehaviour
{
    [SerializeField]
    CanvasGroup[] scores = null;
    [SerializeField]
    Text[] player1ScoreTexts = null;
    [SerializeField]
    Text[] player2ScoreTexts = null;

    [SerializeField]
    Text player1GameCountText = null;
    [SerializeField]
    Text player2GameCountText = null;

    public void ScoreSet(List<int> player1Scores, List<int> player2Scores, int playGameCount, int player1GameCount, int player2GameCount, int maxGameCount)
    {
        for (int i = 0, max = 3; i < max; i++)
        {
            if (i >= maxGameCount)
            {
                scores[i].gameObject.SetActive(false);
                scores[i].alpha = 0f;
                continue;
            }

            // Both lists must hold an entry for every row below min(3, maxGameCount).
            player1ScoreTexts[i].text = player1Scores[i].ToString();
            player2ScoreTexts[i].text = player2Scores[i].ToString();

            if (i >= playGameCount)
            {
                scores[i].gameObject.SetActive(false);
                scores[i].alpha = 0f;
            }
            else
            {
                // Played rows only get alpha 1. SetActive(true) is never called, so these rows
                // must already be active.
                scores[i].alpha = 1f;
            }
        }
        player1GameCountText.text = player1GameCount.ToString();
        player2GameCountText.text = player2GameCount.ToString();
    }
}
