using System;

namespace JALNEDOR.Utility
{
    /// <summary>
    /// ユーザーDto
    /// </summary>
    [Serializable]
    public class UserDto
    {
        public int id;
        /// <summary>
        /// ユーザid
        /// </summary>
        public string generateId;
    }
}
