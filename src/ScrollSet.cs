/*
 * Moves a ScrollRect's content so a given item sits at the centre of the viewport, either at once
 * (Warp) or in steps each frame (Scroll), horizontally or vertically. Every routine waits a frame
 * and records the rect's movement type in the shared dictionary. It switches to Unrestricted while
 * it sets the position, clamps the normalized position to 0..1, and restores the recorded type a
 * frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollSet : MonoBehaviour
{
    /// <summary>
    /// 調整中のScrollRectの元の移動タイプ。調整中に次の調整が始まっても、Unrestrictedではなく元のタイプを戻す
    /// </summary>
    Dictionary<ScrollRect, ScrollRect.MovementType> movementTypes = new Dictionary<ScrollRect, ScrollRect.MovementType>();

    /// <summary>
    /// Starts the coroutine on this component, so the adjustment stops if this object is disabled.
    /// </summary>
    public void AdjusHorizontalWarp(ScrollRect scrollRect, GameObject item)
    {
        StartCoroutine(AdjusHorizontalWarpMove(scrollRect, item));
    }

    IEnumerator AdjusHorizontalWarpMove(ScrollRect scrollRect, GameObject item)
    {
        // Waits one frame before reading positions, so the change lands after the frame in which
        // it was requested.
        yield return null;

        // Only the first of several overlapping adjustments records the type; later ones read that
        // record.
        if (!movementTypes.ContainsKey(scrollRect)) { movementTypes[scrollRect] = scrollRect.movementType; }
        var originalMovementType = movementTypes[scrollRect];

        // Unrestricted lets the content be placed anywhere without the rect's own movement rules
        // acting on it during the set.
        scrollRect.movementType = UnityEngine.UI.ScrollRect.MovementType.Unrestricted;

        var pos = scrollRect.content.anchoredPosition;
        // Centres the item. With an 800-wide viewport and the item at local x 1000, content x
        // becomes 400 - 1000 = -600.
        pos.x = scrollRect.viewport.rect.width / 2 - item.transform.localPosition.x;
        scrollRect.content.anchoredPosition = pos;

        // Clamping the normalized position pulls back targets near either end, so the content does
        // not overshoot its scroll range.
        if (scrollRect.horizontalNormalizedPosition < 0)
        {
            scrollRect.horizontalNormalizedPosition = 0;
        }
        else if (scrollRect.horizontalNormalizedPosition > 1)
        {
            scrollRect.horizontalNormalizedPosition = 1;
        }

        // Restores the type one frame later, after the new position has been applied.
        yield return null;

        scrollRect.movementType = originalMovementType;
        // Removing the entry lets the next adjustment of this rect record its type afresh.
        movementTypes.Remove(scrollRect);
    }

    public void AdjusHorizontalScroll(ScrollRect scrollRect, GameObject item, 
        float scrollSpeed)
    {
        StartCoroutine(AdjusHorizontalScrollMove(scrollRect, item, scrollSpeed));
    }

    IEnumerator AdjusHorizontalScrollMove(ScrollRect scrollRect, GameObject item,
        float scrollSpeed)
    {
        yield return null;

        if (!movementTypes.ContainsKey(scrollRect)) { movementTypes[scrollRect] = scrollRect.movementType; }
        var originalMovementType = movementTypes[scrollRect];

        scrollRect.movementType = UnityEngine.UI.ScrollRect.MovementType.Unrestricted;

        var pos = scrollRect.content.anchoredPosition;
        // Only the target is computed here; the loop below moves the content towards it.
        pos.x = scrollRect.viewport.rect.width / 2 - item.transform.localPosition.x;

        //***移動
        Vector2 startPos = scrollRect.content.anchoredPosition;
        Vector2 nowPos = startPos;
        bool scrollMove = false;
        while (!scrollMove)
        {
            bool moveEnd = false;
            // The direction is fixed once from the start position. A target equal to the start
            // takes the first branch and ends on the first step.
            if (pos.x <= startPos.x)
            {
                // Horizontal speed is scrollSpeed units per second, so at 600 and 60 fps each
                // frame moves 10. The speed must be positive to reach a target away from the
                // start.
                nowPos.x -= Time.deltaTime * 1 * scrollSpeed;
                if (nowPos.x <= pos.x)
                {
                    moveEnd = true;
                }
            }
            else
            {
                nowPos.x += Time.deltaTime * 1 * scrollSpeed;
                if (nowPos.x >= pos.x)
                {
                    moveEnd = true;
                }
            }

            // Once the target is reached or passed, the content snaps exactly onto it.
            if (moveEnd)
            {
                scrollMove = true;
                scrollRect.content.anchoredPosition = pos;
                break;
            }

            scrollRect.content.anchoredPosition = nowPos;
            yield return null;
        }

        if (scrollRect.horizontalNormalizedPosition < 0)
        {
            scrollRect.horizontalNormalizedPosition = 0;
        }
        else if (scrollRect.horizontalNormalizedPosition > 1)
        {
            scrollRect.horizontalNormalizedPosition = 1;
        }

        yield return null;

        scrollRect.movementType = originalMovementType;
        movementTypes.Remove(scrollRect);
    }

    public void AdjusVerticalWarp(ScrollRect scrollRect, GameObject item)
    {
        StartCoroutine(AdjusVerticalWarpMove(scrollRect, item));
    }

    IEnumerator AdjusVerticalWarpMove(ScrollRect scrollRect, GameObject item)
    {
        yield return null;

        if (!movementTypes.ContainsKey(scrollRect)) { movementTypes[scrollRect] = scrollRect.movementType; }
        var originalMovementType = movementTypes[scrollRect];

        scrollRect.movementType = UnityEngine.UI.ScrollRect.MovementType.Unrestricted;

        var pos = scrollRect.content.anchoredPosition;
        // Same centring on the y axis, using the viewport height and the item's local y.
        pos.y = scrollRect.viewport.rect.height / 2 - item.transform.localPosition.y;
        scrollRect.content.anchoredPosition = pos;

        if (scrollRect.verticalNormalizedPosition < 0)
        {
            scrollRect.verticalNormalizedPosition = 0;
        }
        else if (scrollRect.verticalNormalizedPosition > 1)
        {
            scrollRect.verticalNormalizedPosition = 1;
        }

        yield return null;

        scrollRect.movementType = originalMovementType;
        movementTypes.Remove(scrollRect);
    }

    public void AdjusVerticalScroll(ScrollRect scrollRect, GameObject item,
        float scrollSpeed)
    {
        StartCoroutine(AdjusVerticalScrollMove(scrollRect, item, scrollSpeed));
    }

    IEnumerator AdjusVerticalScrollMove(ScrollRect scrollRect, GameObject item,
        float scrollSpeed)
    {
        yield return null;

        if (!movementTypes.ContainsKey(scrollRect)) { movementTypes[scrollRect] = scrollRect.movementType; }
        var originalMovementType = movementTypes[scrollRect];

        scrollRect.movementType = UnityEngine.UI.ScrollRect.MovementType.Unrestricted;

        var pos = scrollRect.content.anchoredPosition;
        pos.y = scrollRect.viewport.rect.height / 2 - item.transform.localPosition.y;

        //***移動
        Vector2 startPos = scrollRect.content.anchoredPosition;
        Vector2 nowPos = startPos;
        bool scrollMove = false;
        while (!scrollMove)
        {
            bool moveEnd = false;
            if (pos.y <= startPos.y)
            {
                // The vertical routine scales speed by 100, so scrollSpeed 5 at 50 fps moves 10
                // units per frame.
                nowPos.y -= Time.deltaTime * 100 * scrollSpeed;
                if (nowPos.y <= pos.y)
                {
                    moveEnd = true;
                }
            }
            else
            {
                nowPos.y += Time.deltaTime * 100 * scrollSpeed;
                if (nowPos.y >= pos.y)
                {
                    moveEnd = true;
                }
            }

            if (moveEnd)
            {
                scrollMove = true;
                scrollRect.content.anchoredPosition = pos;
                break;
            }

            scrollRect.content.anchoredPosition = nowPos;
            yield return null;
        }

        if (scrollRect.verticalNormalizedPosition < 0)
        {
            scrollRect.verticalNormalizedPosition = 0;
        }
        else if (scrollRect.verticalNormalizedPosition > 1)
        {
            scrollRect.verticalNormalizedPosition = 1;
        }

        yield return null;

        scrollRect.movementType = originalMovementType;
        movementTypes.Remove(scrollRect);
    }
}
