/*
 * Returns a device ID that stays the same across launches. On a read that finds nothing stored
 * under the save key, it copies SystemInfo.deviceUniqueIdentifier into PlayerPrefs and returns it.
 * Every later read returns the stored string.
 */
using UnityEngine;
/// <summary>
///　端末固有の（オリジナル）IDキー
/// </summary>
public class DeviceIdentifierCustom : MonoBehaviour
{

    /// <summary>
    /// 保存キー
    /// </summary>
    private const string AnalyticsDeviceIdentifierSave = "AnalyticsDeviceIdentifierSave";

    /// <summary>
    /// GA用に生成した端末ID
    /// </summary>
    private static string AnalyticsDeviceIdentifier
    {
        get
        {
            return PlayerPrefs.GetString(AnalyticsDeviceIdentifierSave);
        }
        set
        {
            PlayerPrefs.SetString(AnalyticsDeviceIdentifierSave, value);
        }
    }

    /// <summary>
    /// デバイスを識別するID
    /// </summary>
    public static string DeviceIdentifier
    {
        get
        {
            //PlayerPrefsに保存してあるIDが無い場合
            if (string.IsNullOrEmpty(AnalyticsDeviceIdentifier))
            {
                //新規にIDを発行して保存する
                AnalyticsDeviceIdentifier = SystemInfo.deviceUniqueIdentifier;
                // Saving at once writes the new ID to disk, so an abnormal exit right after does
                // not lose it and the next launch finds the same value.
                PlayerPrefs.Save();

                return AnalyticsDeviceIdentifier;
            }
            //IDが保存してある場合はそれを使う
            return AnalyticsDeviceIdentifier;
        }
    }
}
