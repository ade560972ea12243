// Unity エンジンの代役 (stand-in for the Unity engine): Camera, Renderer, SpriteRenderer, Material, Texture, Sprite, CanvasGroup
namespace UnityEngine
{
    /// <summary>
    /// カメラ (代役では描かない)
    /// </summary>
    public partial class Camera : Behaviour
    {
        /// <summary> 画面の中で描く範囲 (0〜1) </summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }

    /// <summary>
    /// 描かれる部品
    /// </summary>
    public partial class Renderer : Component
    {
        [System.NonSerialized] Material ownMaterial;

        /// <summary> この Renderer だけのマテリアル </summary>
        public Material material
        {
            get { return ownMaterial != null ? ownMaterial : ownMaterial = new Material(); }
            set { ownMaterial = value; }
        }
    }

    /// <summary>
    /// 2D の画像を描く部品
    /// </summary>
    public partial class SpriteRenderer : Renderer
    {
    }

    /// <summary>
    /// 描き方と使うテクスチャ (代役では描かないので、テクスチャを名前ごとに覚えるだけ)
    /// </summary>
    public partial class Material : Object
    {
        [System.NonSerialized] System.Collections.Generic.Dictionary<string, Texture> textures = new System.Collections.Generic.Dictionary<string, Texture>();

        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
    }

    /// <summary>
    /// 画像 (代役では名前だけ)
    /// </summary>
    public partial class Texture : Object
    {
    }

    /// <summary>
    /// UI などに使う画像 (代役では名前だけ)
    /// </summary>
    public partial class Sprite : Object
    {
    }

    /// <summary>
    /// 子の UI をまとめて薄くする
    /// </summary>
    public partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
