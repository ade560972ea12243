using System;
using JALNEDOR;
using JALNEDOR.Json;

namespace CF.Json
{
    /// <summary>
    /// ユーザーの登録とログイン
    /// </summary>
    public class User
    {
        /// <summary>
        /// 登録で受け取って保存したユーザid (未登録なら空)
        /// </summary>
        public string GenerateId
        {
            get { return SaveData.GenerateId; }
        }

        /// <summary>
        /// 新しいユーザーを登録する。返信の user.generateId が新しいid
        /// </summary>
        public void Register(Action<UserDataJson> success, Action failure)
        {
            new JsonController<UserDataJson>(Url.User("Register"), success, failure);
        }

        /// <summary>
        /// 保存したidでログインする (サーバーにないidなら failure)
        /// </summary>
        public void Login(Action<UserDataJson> success, Action failure)
        {
            new JsonController<UserDataJson>(Url.User("Login"), success, failure, "generate_id", GenerateId);
        }
    }
}
