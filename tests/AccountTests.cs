/*
 * Checks the settings page's account features end to end. Each test starts a fresh Game, acts
 * through its taps and asserts in three places: the visible UI, the game's services and the
 * server's user rows. Boot ends with a guest user id. Sign-up, log-in, reset, delete, cloud save,
 * download, log-out and Facebook binding each move that id or the save between the device and the
 * server.
 */
using PreviewLabs;
using UnityEngine;
using Xunit;
using static Game;

public class AccountTests
{
    [Fact]
    public void BootShowsThePermissionWindowThenGetsTheServerAndAGuestId()
    {
        // Without the automatic confirmation the game stops at the permission window, before the
        // settings page is shown and before any user id exists.
        using var game = new Game(confirmPermission: false);
        Assert.True(game.Shown("Home/UIRoot/PermissionWindow"));
        Assert.False(game.Shown(S));
        Assert.Equal("", UserId);

        game.Tap("Home/UIRoot/PermissionWindow", "Comfirm");

        Assert.False(game.Shown("Home/UIRoot/PermissionWindow"));
        // The placeholder address set by Game has been replaced by the server's URL, and the
        // server now holds a row for the new guest id.
        Assert.Equal(game.Server.Url, EncryptServiceImpl.sharedInstance.UrlGameServer);
        Assert.NotNull(game.Server.User(UserId));
        Assert.True(GameGate.sharedInstance.isgettime);
        Assert.False(Services.GetGameDataLocal().NeedShowPermissionWindow());
    }

    [Fact]
    public void SettingsPageShowsTheGuestAndItsButtonsAndBackClosesIt()
    {
        using var game = new Game();
        // The server keeps the nickname Base64Ex-encoded, so it is decoded before it is compared
        // with the label.
        string nickName = Core.Kernel.Cipher.Base64Ex.Decode((string)game.Server.User(UserId)["nick_name"]);
        Assert.StartsWith("Guest", nickName);
        Assert.Equal(nickName, game.Label(UserInfo + "/NickName/Label"));
        Assert.Equal("Sign Up", game.Label(B + "/ClickSignUp/Label"));
        Assert.False(game.Shown(B + "/AccountControl"));
        Assert.True(game.Shown(C + "/GuidePoint"));

        game.Button("Language");
        Assert.True(game.Shown(W + "/Language"));
        Assert.Equal("Language", game.Label(W + "/Title/Label"));
        // Escape closes the open sub-window first and brings back the button list. Each later Back
        // closes one more layer, and the last one, with the page already gone, must not log an
        // exception.
        game.Back();
        Assert.False(game.Shown(W + "/Language"));
        Assert.False(game.Shown(W + "/Title"));
        Assert.True(game.Shown(B + "/ClickSignUp"));

        game.Button("ShouGan");
        game.Back();
        Assert.False(game.Shown(S + "/ShouGan"));
        Assert.Equal(0f, GameObject.Find(C).transform.localPosition.x);
        game.Back();
        Assert.False(game.Shown(S));
        game.Back();
        Assert.DoesNotContain("Exception", game.Log.ToString());
    }

    [Fact]
    public void SignUpStoresTheAccountAndGrantsTheReward()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01", takeReward: false);
        // The reward page is still open here, with the settings page hidden behind it, and the
        // diamonds arrive only when the page is closed.
        Assert.Equal("Diamonds x200", game.Label("Home/UIRoot/ChestPlayingUI/RewardPage/Label"));
        Assert.False(game.Shown(S));

        game.Tap("Home/UIRoot/ChestPlayingUI", "CloseRewardPage");

        Assert.Equal(200, Services.GetHuoBiDataService().GetDiamondCount());
        Assert.Equal("Signed up.", game.PopupText);
        Assert.True(game.Shown(B + "/AccountControl"));
        Assert.False(game.Shown(B + "/ClickSignUp"));
        // Sign-up fills the guest's own row rather than making a new one: the name and password as
        // typed, and a save that contains the name.
        var row = game.Server.User(UserId);
        Assert.Equal("player01", (string)row["user_name"]);
        Assert.Equal("secret01", (string)row["pass_word"]);
        Assert.Contains("player01", (string)row["user_data"]);
    }

    [Fact]
    public void LogInAndChangeAccountLoadTheAccountsSave()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        string first = UserId;
        game.LogOut();
        game.LogIn("player01", "secret01");
        // Logging in asks first. Confirming switches the user id back to the account's row and
        // loads its save, with the 200 diamonds from the sign-up reward.
        Assert.Equal("Log in to this account?", game.Label(S + "/WarningWindow/Tips1"));
        game.Confirm();
        Assert.Equal(first, UserId);
        Assert.Equal(200, Services.GetHuoBiDataService().GetDiamondCount());
        Assert.True(game.Shown(B + "/ChangeAccount"));

        game.LogOut();
        game.SignUp("player02", "secret02");
        Assert.NotEqual(first, UserId);
        game.LogIn("player01", "secret01", "ChangeAccount");
        game.Confirm();
        Assert.Equal(first, UserId);
        Assert.Equal("player01", JinxUser.GetJinxUserByJson(true).userName);

        game.LogOut();
        string guest = UserId;
        // With the account's cloud save emptied to "[]", confirming the log-in keeps the current
        // guest id instead of switching.
        game.Server.User(first)["user_data"] = "[]";
        game.LogIn("player01", "secret01");
        game.Confirm();
        Assert.Equal(guest, UserId);
    }

    [Fact]
    public void ResetAccountRenamesTheAccountAfterAWarning()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        game.Button("ChangePassWord");
        game.Type(SL + "/UserName", "player09");
        game.Type(SL + "/PassWord", "secret09");
        game.Tap(SL, "SignUp");
        // The warning shows the new name and password before anything changes, and confirming
        // rewrites the same row.
        Assert.Equal("Name: player09 Password: secret09", game.Label(S + "/WarningWindow/Tips2"));
        game.Confirm();

        Assert.Equal("Your account has been reset.", game.PopupText);
        Assert.Equal("player09", (string)game.Server.User(UserId)["user_name"]);
        Assert.Equal("secret09", (string)game.Server.User(UserId)["pass_word"]);
    }

    [Fact]
    public void DeleteAccountFreesTheNameAndStartsANewGuest()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        string deleted = UserId;
        game.Button("AccountControl");
        game.Tap(W + "/AccountControl", "ClickDeleteAccount");

        // Deleting appends "Sunny" to the row's name, which frees "player01" for the sign-up
        // below. The device falls back to a new, signed-out guest.
        Assert.Equal("player01Sunny", (string)game.Server.User(deleted)["user_name"]);
        Assert.NotEqual(deleted, UserId);
        Assert.False(Services.GetJinxUserInfoService().GetUserIsLogIn());
        game.SignUp("player01", "secret02");
        Assert.Equal("Signed up.", game.PopupText);
    }

    [Fact]
    public void SaveToTheCloudUploadsTheSave()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        Services.GetHuoBiDataService().AddDiamondCount(5);
        game.Button("AccountControl");
        game.Tap(W + "/AccountControl", "ClickSave");

        Assert.Equal("Saved to the cloud.", game.PopupText);
        // The upload is exactly the serialized output of SunnyPlayerPrefs, JSON in which
        // DiamondCount is 200 from the reward plus the 5 added.
        Assert.Equal(SunnyPlayerPrefs.GetSerializedOutput(), (string)game.Server.User(UserId)["user_data"]);
        Assert.Equal(205, Newtonsoft.Json.Linq.JObject.Parse((string)game.Server.User(UserId)["user_data"])["DiamondCount"]);
    }

    [Fact]
    public void LogOutSavesThenStartsANewGuest()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        string account = UserId;
        Services.GetHuoBiDataService().AddDiamondCount(7);
        game.LogOut();

        Assert.NotEqual(account, UserId);
        // The account's save was uploaded during log-out with 200 + 7 = 207 diamonds, while the
        // new guest starts at 0.
        Assert.Equal(0, Services.GetHuoBiDataService().GetDiamondCount());
        Assert.True(game.Shown(B + "/ClickSignUp"));
        Assert.Contains("\"DiamondCount\":207", (string)game.Server.User(account)["user_data"]);
    }

    [Fact]
    public void DownloadReplacesTheLocalSaveWithTheCloudOne()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        game.Button("AccountControl");
        game.Tap(W + "/AccountControl", "ClickSave");
        game.ClosePopup();
        game.Back();
        // The local count is now 250 against 200 in the cloud. Downloading brings it back to 200
        // and keeps the account signed in.
        Services.GetHuoBiDataService().AddDiamondCount(50);

        game.Button("ClickDownloadData");
        game.Confirm();

        Assert.Equal(200, Services.GetHuoBiDataService().GetDiamondCount());
        Assert.Equal("player01", JinxUser.GetJinxUserByJson(true).userName);
        Assert.True(game.Shown(B + "/AccountControl"));

        string local = SunnyPlayerPrefs.GetSerializedOutput();
        // A cloud save of "[]" is not applied, and the local save stays exactly as it was.
        game.Server.User(UserId)["user_data"] = "[]";
        game.Button("ClickDownloadData");
        game.Confirm();
        Assert.Equal(local, SunnyPlayerPrefs.GetSerializedOutput());
    }

    [Fact]
    public void BindingAThirdAccountStoresItOnTheUserAndTheServer()
    {
        using var game = new Game();
        Assert.Equal("fb", game.Sprite(C + "/Buttons/Third/Spr1"));
        // The Facebook stub reports that nobody is signed in. BindAccountFail then plays the SDK's
        // failure answer: its message becomes the popup and no fb id is bound.
        game.Tap(C + "/Buttons/Third/Spr1", "OnClick");
        Assert.Contains("Facebook: no account is signed in", game.Log.ToString());
        game.Tap("Home", "BindAccountFail", "Sign-in cancelled");
        Assert.Equal("Sign-in cancelled", game.PopupText);
        Assert.False(JinxUser.GetJinxUserByJson(true).IsBindThirdIdBy("fb"));
        game.ClosePopup();

        game.BindFacebook("10203");

        // A successful bind grants the same 200-diamond reward as sign-up, and the id is stored
        // with its channel prefix, fb_10203, on both the local user and the row.
        Assert.Equal("Diamonds x200", game.Label("Home/UIRoot/ChestPlayingUI/RewardPage/Label"));
        game.Tap("Home/UIRoot/ChestPlayingUI", "CloseRewardPage");
        Assert.Equal("fb_10203", JinxUser.GetJinxUserByJson(true).third_id);
        Assert.Equal("fb_10203", (string)game.Server.User(UserId)["third_id"]);
        game.Button("AccountBindThird");
        Assert.Equal("This account is already bound.", game.PopupText);
    }

    [Fact]
    public void SwitchingToAThirdAccountLoadsTheAccountBoundToIt()
    {
        using var game = new Game();
        game.SignUp("player01", "secret01");
        string account = UserId;
        game.BindFacebook("10203");
        game.LogOut();
        Assert.NotEqual(account, UserId);

        game.Button("ClickLogIn");
        // Id 55555 belongs to no account, so the switch offers to log out instead, and the window
        // is closed without confirming.
        game.Tap("Home", "CheckLogInFacebook");
        game.Tap("Home", "ThirdSignInSuccess", "55555");
        game.Tap("Home", "SwitchAccountSuccess", "fb");
        Assert.Equal("Log out?", game.Label(S + "/WarningWindow/Tips1"));
        game.Tap(S + "/WarningWindow", "ClickCloseBtn");

        // The bound id 10203 finds the account signed up above. Confirming loads that account and
        // sets the current platform to fb.
        game.Tap("Home", "ThirdSignInSuccess", "10203");
        game.Tap("Home", "SwitchAccountSuccess", "fb");
        Assert.Equal("Log in to this account?", game.Label(S + "/WarningWindow/Tips1"));
        game.Confirm();

        Assert.Equal(account, UserId);
        Assert.Equal(PlatformName.fb, AppConstant.CurrentPlatformName);
    }
}
