/*
 * Posts a form to the server and turns the reply into T. The constructor builds the form and hands
 * the send coroutine to JsonControllerRunner, so the request starts at once and the object need
 * not be kept. The callbacks run later, from that coroutine, on the main thread.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

namespace JALNEDOR.Json
{
    /// <summary>
    /// サーバー通信。作った時点で送信を始め、返信を T にして success に渡す。通信に失敗したら failure を呼ぶ
    /// </summary>
    public class JsonController<T>
    {
        /// <summary>
        /// nameValuePairs の名前と値を交互にフォームの項目にして url へ送る
        /// </summary>
        public JsonController(string url, Action<T> success, Action failure, params object[] nameValuePairs)
        {
            WWWForm form = new WWWForm();
            // Arguments are read as name and value pairs. ("generate_id", id, "present_ids",
            // "3,7") gives two fields, and an odd name left at the end is ignored. Values are
            // formatted with the invariant culture.
            for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
            {
                form.AddField(nameValuePairs[i].ToString(), Convert.ToString(nameValuePairs[i + 1], CultureInfo.InvariantCulture));
            }
            JsonControllerRunner.Run(Send(url, form, success, failure));
        }

        private static IEnumerator Send(string url, WWWForm form, Action<T> success, Action failure)
        {
            using (WWW www = new WWW(url, form))
            {
                yield return www;

                // Any non-empty error counts as a failure, and success is not called after it.
                if (!string.IsNullOrEmpty(www.error))
                {
                    if (failure != null)
                    {
                        failure();
                    }
                    yield break;
                }

                // The reply is parsed only when there is no error. JsonUtility fills the fields of
                // T by name.
                T json = JsonUtility.FromJson<T>(www.text);
                if (success != null)
                {
                    success(json);
                }
            }
        }
    }
}
