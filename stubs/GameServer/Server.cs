// ゲームサーバーの代役 (stand-in for the game's server): フォームを受けて JSON を返す HTTP サーバー (127.0.0.1、データはメモリ上)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// ゲームの API クラスが投げる各エンドポイントに答える。ユーザー、ログインボーナス、プレゼント、受け取った送信内容はメモリに持つ
    /// </summary>
    public class Server
    {
        /// <summary>
        /// ユーザー1人分のサーバー側の記録
        /// </summary>
        private class UserRecord
        {
            public int Id;
            public string GenerateId;
            /// <summary>最後にログインボーナスを受け取った時刻 (未受け取りは null)</summary>
            public DateTime? LoginBonusGetTime;
            /// <summary>受け取り済みプレゼントの id (受け取った順)</summary>
            public List<int> ReceivedPresentIds = new List<int>();
        }

        /// <summary>
        /// サーバー時間 (serverDateTime とログインボーナスの日付判定に使う)。テストが差し替える
        /// </summary>
        public Func<DateTime> Clock { get; set; } = () => DateTime.Now;

        /// <summary>
        /// データファイルの内容 (presents, general, incentive)
        /// </summary>
        public JObject Data { get; private set; }

        private readonly HttpListener listener = new HttpListener();
        private readonly object gate = new object();
        private readonly Dictionary<string, UserRecord> users = new Dictionary<string, UserRecord>();
        private readonly Dictionary<string, List<Dictionary<string, string>>> stored = new Dictionary<string, List<Dictionary<string, string>>>();
        private int lastUserId;
        private Thread thread;

        public Server(int port, string dataFile = null)
        {
            Data = JObject.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json")));
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
            thread.Join();
        }

        /// <summary>
        /// そのエンドポイント ("GameHistory/InsertBattleFree" など) が受け付けたフォームの一覧 (届いた順)
        /// </summary>
        public List<Dictionary<string, string>> Stored(string endpoint)
        {
            lock (gate)
            {
                List<Dictionary<string, string>> list;
                return stored.TryGetValue(endpoint, out list) ? new List<Dictionary<string, string>>(list) : new List<Dictionary<string, string>>();
            }
        }

        private void Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // Stop で閉じられた
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception)
                {
                    // 途中で切れた接続は捨てる
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string endpoint = context.Request.Url.AbsolutePath.Trim('/');
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            NameValueCollection fields = HttpUtility.ParseQueryString(body);
            Dictionary<string, string> form = fields.AllKeys.Where(k => k != null).ToDictionary(k => k, k => fields[k]);

            JObject reply = null;
            int status = 200;
            lock (gate)
            {
                try
                {
                    reply = Answer(endpoint, form);
                    if (reply == null)
                    {
                        status = 404;
                    }
                    else
                    {
                        if (!stored.ContainsKey(endpoint))
                        {
                            stored[endpoint] = new List<Dictionary<string, string>>();
                        }
                        stored[endpoint].Add(form);
                    }
                }
                catch (Exception)
                {
                    status = 500;
                }
            }

            byte[] bytes = Encoding.UTF8.GetBytes(reply == null ? "{}" : reply.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// エンドポイントごとの処理。null は 404 (知らないエンドポイントかユーザー)
        /// </summary>
        private JObject Answer(string endpoint, Dictionary<string, string> form)
        {
            string generateId = form.GetValueOrDefault("generate_id");
            UserRecord user = null;
            if (generateId != null)
            {
                users.TryGetValue(generateId, out user);
            }

            switch (endpoint)
            {
                case "User/Register":
                    user = new UserRecord { Id = ++lastUserId, GenerateId = Guid.NewGuid().ToString("N") };
                    users.Add(user.GenerateId, user);
                    return Reply("user", UserJson(user));
                case "User/Login":
                    return user == null ? null : Reply("user", UserJson(user));
                case "UserData/Login":
                    if (user == null) { return null; }
                    // 今日のボーナスを受け取り済みなら user は null (LoginBonusManager が「受け取り済み」と判断する)
                    bool due = user.LoginBonusGetTime == null || user.LoginBonusGetTime.Value.Date < Clock().Date;
                    return Reply("user", due ? UserJson(user) : null);
                case "UserData/LoginGetSend":
                    if (user == null) { return null; }
                    user.LoginBonusGetTime = Clock();
                    return Reply("user", UserJson(user));
                case "Present/LoadPresentList":
                    if (user == null) { return null; }
                    return Reply("presentList", new JArray(Presents().Where(p => !user.ReceivedPresentIds.Contains((int)p["id"]))));
                case "Present/LoadPresentHistoryList":
                    if (user == null) { return null; }
                    return Reply("presentList", new JArray(user.ReceivedPresentIds.Select(id => Presents().First(p => (int)p["id"] == id))));
                case "Present/GetPresent":
                    if (user == null) { return null; }
                    // 知らない id と受け取り済みの id は無視する
                    foreach (string text in form.GetValueOrDefault("present_ids", string.Empty).Split(','))
                    {
                        int id;
                        if (int.TryParse(text, out id) && !user.ReceivedPresentIds.Contains(id) && Presents().Any(p => (int)p["id"] == id))
                        {
                            user.ReceivedPresentIds.Add(id);
                        }
                    }
                    return Reply();
                case "General/GetGeneralList":
                    return Reply("generalList", new JArray(Data["general"].Select(GeneralJson)));
                case "Incentive/SetDefaultIncentive":
                    return Reply("incentive", Data["incentive"]);
                case "FeedBack/Send":
                    return Reply("result", 1);
                case "BadmintonUser/UpdateUserData":
                case "InstallReferrer/Initialize":
                    return Reply();
            }
            // 履歴は記録するだけ
            if (endpoint.StartsWith("GameHistory/"))
            {
                return Reply();
            }
            return null;
        }

        private IEnumerable<JToken> Presents()
        {
            return Data["presents"];
        }

        private static JObject UserJson(UserRecord user)
        {
            return new JObject { ["id"] = user.Id, ["generateId"] = user.GenerateId };
        }

        /// <summary>
        /// 汎用設定の1行を全項目そろえて返す (データファイルに無い項目は "" と 0)
        /// </summary>
        private static JObject GeneralJson(JToken row)
        {
            JObject dto = new JObject { ["id"] = row["id"] };
            for (int i = 1; i <= 5; i++)
            {
                dto["string" + i] = row["string" + i] ?? "";
            }
            for (int i = 1; i <= 5; i++)
            {
                dto["int" + i] = row["int" + i] ?? 0;
            }
            return dto;
        }

        /// <summary>
        /// 返信: name の項目 (あれば) とサーバー時間
        /// </summary>
        private JObject Reply(string name = null, JToken value = null)
        {
            JObject reply = new JObject();
            if (name != null)
            {
                reply[name] = value ?? JValue.CreateNull();
            }
            reply["serverDateTime"] = Clock().ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            return reply;
        }
    }
}
