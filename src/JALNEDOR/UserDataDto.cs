/*
 * Serializable data holder for one user record: a numeric id, the generated user id string and
 * five date-time values for insert, update and login-bonus times. It has no behaviour.
 */
using System;
using JALNEDOR.Utility;

namespace JALNEDOR
{
    /// <summary>
    /// ユーザーデータDto
    /// </summary>
    [Serializable]
    public class UserDataDto
    {
        public int id { get; set; }
        /// <summary>
        /// ユーザid
        /// </summary>
        public string generate_id { get; set; }
        public DateTime insert_datetime { get; set; }
        public System.DateTime insert_date { get; set; }
        public DateTime update_datetime { get; set; }
        public System.DateTime update_date { get; set; }
        public DateTime login_bonus_get_time { get; set; }
    }
}
