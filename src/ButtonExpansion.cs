/*
 * An invisible Graphic: its mesh is cleared after building, so nothing draws, yet it can still act
 * as a raycast target.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonExpansion : Graphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        base.OnPopulateMesh(vh);

        // 頂点データをクリアしているだけ
        vh.Clear();
    }
}
