using System;
using UnityEngine;

public class IronSourceManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so GetAppKey finds no instance until that Start has run.
    /// </summary>
    static IronSourceManager instance = null;

    [Serializable]
    public class AppKey
    {
        [SerializeField] string android;
        [SerializeField] string ios;

        /// <summary>
        /// Returns the ios field on iOS and the android field elsewhere.
        /// </summary>
        public string key { 
            get {
#if UNITY_IPHONE
                return ios;
#else
                return android;
#endif
            }
        }
    }

    [SerializeField] AppKey appKey;

    void Start() {
        instance = this;

        // Configured before init below, so it is in place when init runs.
        IronSourceConfig.Instance.setClientSideCallbacks (true);

        string id = IronSource.Agent.getAdvertiserId ();
        Debug.Log ("unity-script: IronSource.Agent.getAdvertiserId : " + id);

        Debug.Log ("unity-script: IronSource.Agent.validateIntegration");
        IronSource.Agent.validateIntegration ();

        Debug.Log ("unity-script: unity version" + IronSource.unityVersion ());

        Debug.Log ("unity-script: IronSource.Agent.init");
        IronSource.Agent.init (appKey.key);

    }

    public static string GetAppKey() {
        return instance != null ? instance.appKey.key : string.Empty;
    }

    /// <summary>
    /// Forwards each pause and resume to the SDK.
    /// </summary>
    void OnApplicationPause (bool pause) {
        IronSource.Agent.onApplicationPause (pause);
    }
}
