/*
 * Sets a camera's viewport rect so a reference aspect ratio (9:16 by default) fills as much of the
 * screen as it can, leaving equal bars on the two trimmed sides. Used as a component, it
 * recalculates on enable and on Inspector edits, in edit mode too. The static overloads all funnel
 * into Adjust(Camera, float, float), which does the math.
 */
using UnityEngine;

/// <summary>
/// カメラの描画範囲を調整する
/// </summary>
[ExecuteInEditMode]
public class AdjustAspect : MonoBehaviour
{
    public const float Width = 9f; //基準となる幅
    public const float Height = 16f; //基準となる高さ

    public Camera target; //Cameraの参照
    Vector2 oldScreenSize;

    public float width = Width;
    public float height = Height;

    void OnEnable()
    {
        Reset();
    }

    void OnValidate()
    {
        Reset();
    }

    void Update()
    {
    }

    /// <summary>
    /// Cameraの描画範囲を再計算する
    /// </summary>
    public void Reset()
    {
        if (target == null) {
            target = gameObject.GetComponent<Camera>();
        }
        Adjust(target, width, height);
    }

    /// <summary> Cameraの描画範囲を計算する </summary>
    public static void Adjust(Camera camera, float width, float height)
    {
        if (camera == null) {
            Debug.Log("cameraが設定されていません。");
            return;
        }

        //基準の比較
        Vector3 source = Vector3.zero;

        // z holds the short side over the long side, so source.z and comparison.z compare how
        // elongated each shape is regardless of orientation.
        if (width > height) {
            source.Set(width, height, height / width);
        } else {
            source.Set(width, height, width / height);
        }

        //画面の比較
        Vector3 comparison = Vector3.zero;

        if (Screen.width > Screen.height) {
            comparison.Set(Screen.width, Screen.height, (float)Screen.height / (float)Screen.width);
        } else {
            comparison.Set(Screen.width, Screen.height, (float)Screen.width / (float)Screen.height);
        }

        Vector2 rate = Vector2.zero;

        // The screen is more elongated than the reference, so the screen's long side is trimmed.
        // Example, 9x16 on 1080x2400: 0.5625 > 0.45 and the screen is portrait, so rate.y =
        // (1080/9)*(16/2400) = 0.8.
        if (source.z > comparison.z) {
            if (comparison.x > comparison.y) {
                rate.Set((comparison.y / source.y) * (source.x / comparison.x), 1f);
            } else {
                rate.Set(1f, (comparison.x / source.x) * (source.y / comparison.y));
            }
        } else {
            // Otherwise the axis to trim follows the reference's orientation. Example, 9x16 on
            // 1536x2048: portrait reference, so rate.x = (2048/16)*(9/1536) = 0.75; on 1920x1080
            // the same formula gives about 0.316.
            if (source.x > source.y) {
                rate.Set(1f, (comparison.x / source.x) * (source.y / comparison.y));
            } else if (source.x < source.y) {
                rate.Set((comparison.y / source.y) * (source.x / comparison.x), 1f);
            }
        }

        // Centres the shrunk axis: rate.x 0.75 gives x = 0.125 and width 0.75.
        camera.rect = new Rect((1f - rate.x) * 0.5f, (1f - rate.y) * 0.5f, rate.x, rate.y);
    }

    /// <summary> Cameraの描画範囲を計算する </summary>
    public static void Adjust(Camera camera)
    {
        if (camera == null) {
            Debug.Log("cameraが設定されていません。");
            return;
        }

        Adjust(camera, Width, Height);
    }

    /// <summary> Cameraの描画範囲を再計算する </summary>
    public static void Adjust(GameObject camera)
    {
        if (camera == null) {
            Debug.Log("cameraが設定されていません。");
            return;
        }

        var cameraComponent = camera.GetComponent<Camera>();

        if (cameraComponent == null) {
            Debug.Log("gameObjectにCameraのComponentが付いていません。");
            return;
        }

        // Passes the GameObject on, so the overload below looks up the Camera again before
        // adjusting.
        Adjust(camera, Width, Height);
    }

    /// <summary> Cameraの描画範囲を再計算する </summary>
    public static void Adjust(GameObject camera, float width, float height)
    {
        if (camera == null) {
            Debug.Log("cameraが設定されていません。");
            return;
        }

        var cameraComponent = camera.GetComponent<Camera>();

        if (cameraComponent == null) {
            Debug.Log("gameObjectにCameraのComponentが付いていません。");
            return;
        }

        Adjust(cameraComponent, width, height);
    }
}
