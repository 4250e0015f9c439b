/*
 * Calls the HTTP clients directly, without the UI, against the server. Each request takes
 * callbacks that set locals, and game.Run pumps frames until no request is pending, so the locals
 * hold the replies before the asserts. Failure callbacks store their message, which becomes the
 * assertion's message.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

public class ClientTests
{
    [Fact]
    public void VisitorClientSignsUpChecksTheAccountLogsInAndInsertsData()
    {
        using var game = new Game();
        var visitor = JinxVisitorHttpClien.SharedInstance();
        var info = JObject.Parse(Services.GetJinxUserInfoService().GetJinxUserInfo());
        info["userName"] = "visitor01";
        info["passWord"] = "secret01";
        info["isSign"] = "true";
        string failed = null;
        bool signedUp = false, hasAccount = false, loggedIn = false, inserted = false;

        // The sign-up body is the current guest info as JSON with name, password and isSign set.
        // The guest's own row receives the name, and its save is the client's GAMESAVE text.
        visitor.VisitorSignUp(info.ToString(), () => signedUp = true, e => failed = e);
        game.Run();
        Assert.True(signedUp, failed);
        Assert.Equal("visitor01", (string)game.Server.User(UserId)["user_name"]);
        Assert.Equal(JinxHttpClien.SharedJinxHttpClien().GAMESAVE, (string)game.Server.User(UserId)["user_data"]);

        var user = new JinxUser { userName = "visitor01", passWord = "secret01", third_id = "", third_id_01 = "" };
        // Three requests are queued before a single Run, which waits for all of them. The log-in
        // then leaves the client's ID and User_Name on the signed-in row.
        visitor.VisitorCheckUserAccount(user, () => hasAccount = true, null, e => failed = e);
        visitor.VisitorLoginData(user, () => loggedIn = true, e => failed = e);
        visitor.VisitotInsertUserData(() => inserted = true, e => failed = e);
        game.Run();

        Assert.True(hasAccount && loggedIn && inserted, failed);
        Assert.Equal(UserId, JinxHttpClien.SharedJinxHttpClien().ID);
        Assert.Equal("visitor01", JinxHttpClien.SharedJinxHttpClien().User_Name);
    }

    [Fact]
    public void CheckUserAccountTellsAKnownNameFromAnUnknownOne()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        string answer = null;
        JinxHttpClien.SharedJinxHttpClien().CheckUserAccount(new JinxUser { userName = "player01", passWord = "secret01" }, () => answer = "has", () => answer = "none");
        game.Run();
        Assert.Equal("has", answer);
        JinxHttpClien.SharedJinxHttpClien().CheckUserAccount(new JinxUser { userName = "nobody01", passWord = "secret01" }, () => answer = "has", () => answer = "none");
        game.Run();
        Assert.Equal("none", answer);
    }

    [Fact]
    public void BossKillCountIsPostedAndRead()
    {
        using var game = new Game();
        bool posted = false;
        int count = -1;
        // On a fresh server a single post makes the count read back as 1.
        JinxHttpClien.SharedJinxHttpClien().PostKillBossCount(ok => posted = ok);
        game.Run();
        JinxHttpClien.SharedJinxHttpClien().GetKillBossCount(n => count = n);
        game.Run();
        Assert.True(posted);
        Assert.Equal(1, count);
    }
}
