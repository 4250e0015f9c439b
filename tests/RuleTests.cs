/*
 * Checks the refusals and edge rules of the account flows: bad sign-up input, taken names and
 * nicknames, failed or pointless log-ins, cloud saves that must not be overwritten, the older save
 * format, no network, and how third-party ids fill a user's two slots. Most tests drive a fresh
 * Game and read the refusal from the popup, while the last one works on a JinxUser alone.
 */
using PreviewLabs;
using UnityEngine;
using Xunit;
using static Game;

public class RuleTests
{
    [Fact]
    public void SignUpRefusesEmptyFieldsAndBadPatterns()
    {
        using var game = new Game();
        game.Button("ClickSignUp");
        // Each case shows its tip both as the popup and in the form's Tips label, and none of them
        // signs the guest in.
        foreach (var (name, password, tip) in new[] { ("", "secret01", "Enter a name."), ("player01", "", "Enter a password."),
            ("ab", "secret01", "The name takes 6 to 20 letters or digits."), ("player01", "se-cret", "The password takes 6 to 20 letters or digits.") })
        {
            game.Type(SL + "/UserName", name);
            game.Type(SL + "/PassWord", password);
            game.Tap(SL, "SignUp");
            Assert.Equal(tip, game.PopupText);
            Assert.Equal(tip, game.Label(SL + "/Tips/Label"));
        }
        Assert.False(Services.GetJinxUserInfoService().GetUserIsLogIn());
    }

    [Fact]
    public void ATakenNameIsRefused()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        game.LogOut();
        game.SignUp("player01", "secret02", takeReward: false);
        Assert.Equal("This name is already taken.", game.PopupText);
        Assert.False(game.Shown("Home/UIRoot/ChestPlayingUI/RewardPage"));
        // 10001 is the id this test expects player01's row to have on a fresh server, and the
        // second sign-up left its password unchanged.
        Assert.Equal("secret01", (string)game.Server.User("10001")["pass_word"]);
    }

    [Fact]
    public void LogInRefusesAnUnknownNameAWrongPasswordAndEmptyFields()
    {
        using var game = new Game();
        game.LogIn("nobody01", "secret01");
        Assert.Equal("This name does not exist.", game.PopupText);
        game.Back();
        game.SignUp("player01", "secret01");
        game.LogOut();
        game.LogIn("player01", "wrong001");
        Assert.Equal("Wrong password.", game.PopupText);
        // Clearing one field on the still-open form gives the combined message and no confirmation
        // window.
        game.Type(SL + "/PassWord", "");
        game.Tap(SL, "ClickLogIn");
        Assert.Equal("Enter your name and password.", game.PopupText);
        Assert.False(game.Shown(S + "/WarningWindow"));
    }

    [Fact]
    public void LoggingInToTheSameAccountIsRefused()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        // Logging in again with the credentials already in use is refused before the confirmation
        // step.
        game.LogIn("player01", "secret01", "ChangeAccount");
        Assert.Equal("You are already logged in to this account.", game.PopupText);
        Assert.False(game.Shown(S + "/WarningWindow"));
    }

    [Fact]
    public void ANicknameOfAnotherPlayerIsRefused()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        game.ChangeNickName("Bobby");
        game.LogOut();

        // The new guest asks for player01's nickname. It is refused: the label keeps the Guest
        // name, the change flag stays false and no loading overlay is left open.
        game.ChangeNickName("Bobby");
        Assert.Equal("This nickname is already taken.", game.PopupText);
        Assert.StartsWith("Guest", game.Label(UserInfo + "/NickName/Label"));
        Assert.False(Services.GetJinxUserInfoService().GetNickNameIsChange());
        Assert.False(game.Shown(S + "/Loading"));
    }

    [Fact]
    public void ACloudSaveNewerThanTheLocalOneIsNotOverwritten()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        game.Button("AccountControl");
        game.Tap(W + "/AccountControl", "ClickSave");
        game.ClosePopup();
        string cloud = (string)game.Server.User(UserId)["user_data"];
        var statistics = Services.GetGameStatisticsService();
        // Setting the local save time one tick before the stored one makes the cloud copy newer
        // than the device's. The next upload is then refused and the cloud text stays as it was.
        SunnyPlayerPrefs.Set(GameStatisticsServiceImpl.SAVEDATA_TIME_KEY_NEW, statistics.GetSaveDataTimesTicks() - 1);

        game.Tap(W + "/AccountControl", "ClickSave");
        Assert.Equal("The cloud save is newer than this device's. Download it first.", game.PopupText);
        Assert.Equal(cloud, (string)game.Server.User(UserId)["user_data"]);

        game.ClosePopup();
        // A cloud save that cannot be read is not overwritten either.
        game.Server.User(UserId)["user_data"] = "not a save";
        game.Tap(W + "/AccountControl", "ClickSave");
        Assert.Equal("not a save", (string)game.Server.User(UserId)["user_data"]);
    }

    [Fact]
    public void TheOldSaveFormatIsReadBack()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        game.Button("AccountControl");
        var row = game.Server.User(UserId);
        // The older format: entries are split by " ; " and each is key : value : type, with \; and
        // \: escaping those marks inside a key or value. Its SaveDataTimeNew is far beyond the
        // local time, so the save is refused as newer.
        row["user_data"] = "Note : a\\;b\\:c : System.String ; Kills\\;Boss : 7 : System.Int64 ; SaveDataTimeNew : 999999999999999999 : System.Int64 ; Level : 3 : System.Int32";
        game.Tap(W + "/AccountControl", "ClickSave");
        Assert.Equal("The cloud save is newer than this device's. Download it first.", game.PopupText);
        // The key Kills\;Boss comes back unescaped as Kills;Boss and reads as the long 7.
        Assert.Equal(7L, JinxHttpClien.GetLong("Kills;Boss"));
    }

    [Fact]
    public void WithoutNetworkSavingAsksToCheckIt()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        Application.internetReachability = NetworkReachability.NotReachable;
        game.Button("AccountControl");
        game.Tap(W + "/AccountControl", "ClickSave");
        Assert.Equal("Please check your network.", game.PopupText);
    }

    [Fact]
    public void ThirdIdsGoIntoTwoSlotsByChannel()
    {
        var user = new JinxUser();
        // ReThridId prefixes an id with its channel, so 1 with fb gives fb_1, but an empty id
        // stays empty and SetThirdId leaves third_id null for it.
        Assert.Equal("", JinxUser.ReThridId("", "fb"));
        user.SetThirdId(JinxUser.ReThridId("", "fb"), false);
        Assert.Null(user.third_id);

        user.SetThirdId(JinxUser.ReThridId("1", "fb"), false);
        user.SetThirdId(JinxUser.ReThridId("2", "gg"), false);
        // fb ids fill third_id and gg ids fill third_id_01. fb_1 goes first, gg_2 takes the second
        // slot, and fb_3 replaces fb_1.
        user.SetThirdId(JinxUser.ReThridId("3", "fb"), false);

        Assert.Equal("fb_3", user.third_id);
        Assert.Equal("gg_2", user.third_id_01);
        Assert.True(user.IsBindThirdIdBy("gg"));
        Assert.False(user.IsBindThirdIdBy("apple"));
        // A channel with no id bound, or an empty channel, reports nothing bound.
        Assert.False(user.IsBindThirdIdBy(""));
    }
}
