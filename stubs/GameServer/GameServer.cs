// Stand-in for the game's server: an HttpListener on 127.0.0.1 that answers the gate and the /Jinx/servlet/ requests
// of JinxHttpClien and JinxVisitorHttpClien, with the users kept in memory. It signs and ciphers with the game's own
// SVJiaMiTool and SecretKeyFactory, and answers {"code":"fails"} to a request whose sign is wrong.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public sealed class GameServer : IDisposable
{
    const string Fails = "{\"code\":\"fails\"}";
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, JObject> users = new Dictionary<string, JObject>();
    int nextId = 10001;
    int bossKills;

    public GameServer(int port)
    {
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public string Url { get; }
    public string GateUrl => Url + "/Jinx/gate";

    /// <summary>The stored row of a user: id, user_name, pass_word, nick_name, pic_string, is_sign, third_id, third_id_01, user_data.</summary>
    public JObject User(string id)
    {
        lock (users) return users.TryGetValue(id ?? "", out var row) ? row : null;
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string answer;
            try
            {
                var form = HttpUtility.ParseQueryString(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
                var fields = form.AllKeys.Where(k => k != "sign").Select(k => new CanShuData(k, form[k])).ToList();
                lock (users) answer = SVJiaMiTool.GetMiYao20Mi(fields) != form["sign"] ? Fails : Answer(context.Request.Url.AbsolutePath, form);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                answer = Fails;
            }
            if (answer == null) context.Response.StatusCode = 404;
            var bytes = Encoding.UTF8.GetBytes(answer ?? "");
            context.Response.ContentType = "text/plain; charset=utf-8";
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }

    static string Des(object value) => SecretKeyFactory.DESEnCode(value as string ?? JsonConvert.SerializeObject(value));
    static JObject Decode(string field) => JObject.Parse(SecretKeyFactory.DESDeCode(field));

    JObject Row(string id)
    {
        if (!users.TryGetValue(id, out var row)) users[id] = row = new JObject { ["id"] = id, ["user_name"] = "", ["user_data"] = "" };
        return row;
    }

    static void Store(JObject row, JObject user, params (string column, string key)[] columns)
    {
        foreach (var (column, key) in columns)
            if (!string.IsNullOrEmpty((string)user[key])) row[column] = user[key];
    }

    string Answer(string path, System.Collections.Specialized.NameValueCollection form)
    {
        switch (path)
        {
            case "/Jinx/gate":
                switch (form["cmd"])
                {
                    case "1": return new JObject { ["game_server"] = Url }.ToString(Formatting.None);
                    case "2": return Gate2(Decode(form["user"]), form["user_id"]);
                    case "4": return Row(form["user_id"]).ToString(Formatting.None);
                }
                return Fails;
            case "/Jinx/servlet/SelectUserIdServlet":
            {
                var user = Decode(form["user"]);
                string name = (string)user["userName"], third = (string)user["third_id"], third01 = (string)user["third_id_01"];
                JObject row;
                if (string.IsNullOrEmpty(name))
                {
                    row = users.Values.FirstOrDefault(r => new[] { third, third01 }.Any(t => !string.IsNullOrEmpty(t) && (t == (string)r["third_id"] || t == (string)r["third_id_01"])));
                }
                else
                {
                    row = users.Values.FirstOrDefault(r => (string)r["user_name"] == name);
                    if (row == null) return Fails;
                    if ((string)row["pass_word"] != (string)user["passWord"]) row = null;
                }
                return Des(new JObject { ["user"] = row ?? new JObject { ["id"] = "-1" } });
            }
            case "/Jinx/servlet/CheckUserServlet":
            {
                var user = Decode(form["user"]);
                var owner = users.Values.FirstOrDefault(r => (string)r["user_name"] == (string)user["userName"]);
                return Des(owner == null || (string)owner["id"] == (string)user["id"] ? "0" : (string)owner["id"]);
            }
            case "/Jinx/servlet/UpdateUserInfoServlet":
            {
                var user = Decode(form["user"]);
                Store(Row((string)user["id"]), user, ("user_name", "userName"), ("pass_word", "passWord"), ("is_sign", "isSign"),
                    ("third_id", "third_id"), ("third_id_01", "third_id_01"), ("nick_name", "nickName"), ("pic_string", "picString"));
                return Des("1");
            }
            case "/Jinx/servlet/InsertUserDataServlet":
            case "/Jinx/servlet/UpdateUserDataServlet":
            {
                var data = Decode(form["userData"]);
                string id = (string)data["userId"];
                Row(id)["user_data"] = data["userData"];
                return Des(id);
            }
            case "/Jinx/servlet/UpdateUserPicServlet":
            {
                var user = Decode(form["user"]);
                string id = (string)user["id"], nick = (string)user["nickName"];
                if (users.Values.Any(r => (string)r["id"] != id && !string.IsNullOrEmpty(nick) && (string)r["nick_name"] == nick)) return Des("2");
                Store(Row(id), user, ("nick_name", "nickName"), ("pic_string", "picString"), ("third_id", "third_id"), ("third_id_01", "third_id_01"));
                return Des("1");
            }
            case "/Jinx/servlet/JinxGame":
                if (form["cmd"] == "10008")
                {
                    bossKills++;
                    return "{\"code\":\"true\"}";
                }
                if (form["cmd"] == "10009") return new JObject { ["val"] = bossKills }.ToString(Formatting.None);
                return Fails;
        }
        return null;
    }

    /// <summary>The server's time and config, and the user's id: a user without one gets a new one.</summary>
    string Gate2(JObject user, string userId)
    {
        string id = string.IsNullOrEmpty(userId) || userId == "-1" ? (nextId++).ToString() : userId;
        var row = Row(id);
        Store(row, user, ("nick_name", "nickName"), ("pic_string", "picString"), ("third_id", "third_id"), ("third_id_01", "third_id_01"));
        var answerUser = new JObject { ["id"] = id, ["nick_name"] = row["nick_name"] ?? "", ["third_id"] = row["third_id"] ?? "", ["third_id_01"] = row["third_id_01"] ?? "" };
        return new JObject
        {
            ["sv_info"] = new JObject { ["game_server"] = Url },
            ["sv_time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(),
            ["sv_zth"] = 0,
            ["next_normal"] = "0",
            ["config"] = new JObject(),
            ["user"] = Des(answerUser),
            ["emails"] = Des("{}"),
            ["allEvt"] = Des("{}"),
            ["joinedEvt"] = Des("{}"),
        }.ToString(Formatting.None);
    }

    public void Dispose() => listener.Close();
}
