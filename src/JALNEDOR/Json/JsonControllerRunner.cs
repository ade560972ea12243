/*
 * Keeps one hidden, persistent GameObject that runs the request coroutines. It is created on first
 * use and created again if it has been destroyed.
 */
using System.Collections;
using UnityEngine;

namespace JALNEDOR.Json
{
    /// <summary>
    /// JsonController の通信を待つコルーチンを動かす (一度だけ作り、シーンを移っても残る)
    /// </summary>
    internal class JsonControllerRunner : MonoBehaviour
    {
        private static JsonControllerRunner instance;

        public static void Run(IEnumerator routine)
        {
            // Unity's == treats a destroyed component as null, so a destroyed runner is replaced
            // here.
            if (instance == null)
            {
                GameObject runnerObject = new GameObject("JsonController");
                DontDestroyOnLoad(runnerObject);
                instance = runnerObject.AddComponent<JsonControllerRunner>();
            }
            instance.StartCoroutine(routine);
        }
    }
}
