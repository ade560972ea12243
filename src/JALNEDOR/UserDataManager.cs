/*
 * Static entry points for the UserData login endpoints. Each builds a URL with Url.UserData and
 * constructs a JsonController with the caller's callbacks and generate_id and diamond values from
 * SaveData. The controller is not kept, so any work it does starts in its constructor.
 */
using System;

using UnityEngine;

using JALNEDOR.Json;
using JALNEDOR.Utility;

namespace JALNEDOR
{
    public class UserDataManager
    {
        public static void Login(Action<UserDataJson> success = null, Action failure = null)
        {
            new JsonController<UserDataJson>(Url.UserData("Login"), success, failure
                                             , "generate_id", SaveData.GenerateId
                                             , "diamond", SaveData.Diamond
                                            );
        }
        /// <summary>
        /// Same as Login except for the LoginGetSend endpoint name.
        /// </summary>
        public static void LoginGetSend(Action<UserDataJson> success = null, Action failure = null)
        {
            new JsonController<UserDataJson>(Url.UserData("LoginGetSend"), success, failure
                                             , "generate_id", SaveData.GenerateId
                                             , "diamond", SaveData.Diamond
                                            );
        }
    }
}
