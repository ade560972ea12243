/*
 * JsonBase payload that carries one UserDto and sets that user's id to 0 on construction.
 */
using System;
using JALNEDOR.Json;
using JALNEDOR.Utility;

namespace JALNEDOR
{
    /// <summary>
    /// ユーザーデータJson
    /// </summary>
    [Serializable]
    public class UserDataJson : JsonBase
    {
        public UserDto user; //ユーザーデータ

        public UserDataJson(UserDto user)
        {
            this.user = user;
            this.user.id = 0;
        }
    }
}
