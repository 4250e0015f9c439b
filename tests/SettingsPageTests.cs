/*
 * Tests drive the settings screen through a Game helper and check each change in both the
 * interface and where it is stored. Each test builds its own Game, taps or presses named controls,
 * and then asserts on labels, sprites, visibility, popup text and stored values. Stored values
 * come from the server user record, PlayerPrefs or services. Several tests repeat a finished
 * action at the end to check that a refusal popup appears instead of a second change.
 */
using UnityEngine;
using Xunit;
using static Game;

public class SettingsPageTests
{
    [Fact]
    public void ChangeNicknameStoresItAndOnlyOnce()
    {
        // `using var` disposes the game when the test method returns.
        using var game = new Game();
        game.ChangeNickName("Bobby");

        Assert.Equal("Bobby", game.Label(UserInfo + "/NickName/Label"));
        // The server keeps the nickname Base64Ex-encoded, so the expected value is encoded with
        // the same helper rather than compared as plain text.
        Assert.Equal(Core.Kernel.Cipher.Base64Ex.Encode("Bobby"), (string)game.Server.User(UserId)["nick_name"]);
        // After the change, the edit icon is hidden and no loading indicator is left showing.
        Assert.False(game.Shown(UserInfo + "/ChangeNickNameIcon"));
        Assert.False(game.Shown(S + "/Loading"));
        // A second attempt must be refused with the once-only popup.
        game.Tap(UserInfo, "ChangeNickName");
        Assert.Equal("The nickname can be changed only once.", game.PopupText);
    }

    [Fact]
    public void ChangeHeadIconStoresTheChosenIcon()
    {
        using var game = new Game();
        game.Tap(UserInfo, "ChangeUserIcon");
        Assert.Equal("a002", game.Sprite(W + "/UserIcon/List/a002"));
        // The icon's path segment and its sprite name are the same string, and SelectIcon is
        // passed that name.
        game.Tap(W + "/UserIcon", "SelectIcon", "a002");

        Assert.Equal("a002", game.Sprite(UserInfo + "/Icon"));
        Assert.Equal("a002", (string)game.Server.User(UserId)["pic_string"]);
        // The icon has to reach three places: the UI sprite, the server record and the locally
        // parsed user.
        Assert.Equal("a002", JinxUser.GetJinxUserByJson(true).picString);
        // No sign-up happens in this test, so the sign-up button is expected to stay visible.
        Assert.True(game.Shown(B + "/ClickSignUp"));
    }

    [Fact]
    public void ChangeGenderNeedsAnAccountThenShowsTheNewGender()
    {
        using var game = new Game();
        // Without an account, the gender action opens the sign-up window instead. Back closes that
        // window before SignUp creates the account.
        game.Tap(UserInfo, "ShowChangeGender");
        Assert.Equal("Sign Up", game.Label(W + "/Title/Label"));
        game.Back();
        game.SignUp("player01", "secret01");

        game.Tap(UserInfo, "ShowChangeGender");
        game.Tap(W + "/Gender", "ChooseGender", "Female");
        game.Tap(W + "/Gender", "ConfirmGender");

        Assert.Equal("gender_female", game.Sprite(UserInfo + "/Gender"));
        // The female choice also tints the sprite, and the colour is compared as exact Color32
        // byte values.
        Assert.Equal(new Color32(255, 120, 120, 255), GameObject.Find(UserInfo + "/Gender").GetComponent<UISprite>().color);
        game.Tap(UserInfo, "ShowChangeGender");
        Assert.Equal("The gender can be changed only once.", game.PopupText);
    }

    [Fact]
    public void ChangeLanguageReloadsTheSceneInTheNewLanguage()
    {
        using var game = new Game();
        game.Button("Language");
        // English is the starting language, so its entry carries the chosen marker.
        Assert.True(game.Shown(W + "/Language/List/English/Choosed"));
        Assert.Equal("中文", game.Label(W + "/Language/List/Chinese/NotChoosed/Label"));
        game.Tap(W + "/Language/List/Chinese", "ShowWarning");
        Assert.Equal("将语言切换为", game.Label(S + "/WarningWindow/Tips1"));
        // Confirming stores the choice under the PlayerPrefs key "PlayerLanguage". The bottom
        // label then reads in the new language.
        game.Confirm();

        Assert.Equal("Chinese", PlayerPrefs.GetString("PlayerLanguage"));
        Assert.Equal("语言", game.Label(B + "/Language/Label"));
        game.Button("Language");
        game.Tap(W + "/Language/List/Chinese", "ShowWarning");
        // Picking the language already in use gives a popup instead of the warning window.
        Assert.Equal("当前正在使用。", game.PopupText);
    }

    [Fact]
    public void ChangeVoiceKeepsTheChosenVoice()
    {
        using var game = new Game();
        game.Button("PeiYin");
        Assert.True(game.Shown(W + "/PeiYin/List/PeiYin_English/Choosed"));
        game.Tap(W + "/PeiYin/List/PeiYin_Chinese", "ClickItem");
        Assert.Equal("[58BAFF][ Chinese voice ]", game.Label(S + "/WarningWindow/Tips2"));
        game.Confirm();

        // The voice choice must land in both the local game data and the audio service's current
        // type.
        Assert.Equal(PeiYinType.Chinese, Services.GetGameDataLocal().GetPeiYinType());
        Assert.Equal(PeiYinType.Chinese, Services.GetAudioService().CurPeiYinType);
        game.Button("PeiYin");
        Assert.True(game.Shown(W + "/PeiYin/List/PeiYin_Chinese/Choosed"));
    }

    [Fact]
    public void ChooseAServerLine()
    {
        using var game = new Game();
        game.Button("ShowServerList");
        Assert.Equal("Server Line", game.Label(W + "/Title/Label"));
        Assert.Equal("America", game.Label(W + "/ServerList/List/US/Cur/Label"));
        Assert.Equal("Japan", game.Label(W + "/ServerList/List/JP/NotCur/Label"));
        // SetServer on a line that is not current asks for confirmation, and the country is stored
        // only after Confirm.
        game.Tap(W + "/ServerList/List/JP", "SetServer");
        game.Confirm();

        Assert.Equal("JP", GameGate.GetCountryInPlayerSelfSet());
        game.Button("ShowServerList");
        Assert.True(game.Shown(W + "/ServerList/List/JP/Cur"));
        // The Cur and NotCur children swap between the two lines after the switch.
        Assert.True(game.Shown(W + "/ServerList/List/US/NotCur"));
        game.Tap(W + "/ServerList/List/JP", "SetServer");
        Assert.Equal("This server line is already selected.", game.PopupText);
    }

    [Fact]
    public void FilterTurnsOnAfterAWarning()
    {
        using var game = new Game();
        game.Button("ShowFilterWarning");
        Assert.Equal("Turn the filter on?", game.Label(S + "/WarningWindow/Tips1"));
        game.Confirm();
        // Confirming the warning leaves the filter turned on.
        Assert.True(GameGate.sharedInstance._OpenLvjing());
    }

    [Fact]
    public void SpecialLevelMapModeIsKeptAndMarked()
    {
        using var game = new Game();
        string map = C + "/Buttons/SpecialLevelMap";
        // ClickMap2 only shows the confirm label. SpecialLevelMapControl applies the mode, so the
        // stored number becomes 2.
        game.Tap(map, "ClickMap2");
        Assert.Equal("是否开启不随机关卡:模式 - 2", game.Label(map + "/Confirm/Label"));
        game.Tap(map, "SpecialLevelMapControl");

        Assert.Equal(2, Services.GetGameStatisticsService().GetIsOpenSpecialLevelMapNomber());
        // The selected map's background takes the highlight colour, while the other map is set to
        // dark grey.
        Assert.Equal(new Color32(255, 71, 144, 255), GameObject.Find(map + "/Choose/Map2/Bg/Color").GetComponent<UISprite>().color);
        Assert.Equal(new Color32(46, 46, 46, 255), GameObject.Find(map + "/Choose/Map1/Bg/Color").GetComponent<UISprite>().color);
        game.Tap(map, "ClickMap2");
        Assert.Equal("该模式已选中，请勿重复选择", game.PopupText);
    }

    [Fact]
    public void PrivacyWindowAndItsLinks()
    {
        using var game = new Game();
        game.Button("YinSi");
        game.Button("ShowYinSiPopWindowInGame");
        Assert.True(game.Shown(Popup + "/YinSi"));
        game.Tap(Popup + "/YinSi", "SeeYongHuXieYiDetail");
        // AgreeYinSi closes the popup. Each opened link is checked as an "OpenURL " log entry
        // followed by its constant.
        game.Tap(Popup + "/YinSi", "AgreeYinSi");

        Assert.False(game.Shown(Popup + "/YinSi"));
        Assert.Contains("OpenURL " + AppConstant.YinSiUrl, game.Log.ToString());
        Assert.Contains("OpenURL " + AppConstant.YongHuXieYiUrl, game.Log.ToString());
    }

    [Fact]
    public void WindowsOpenedFromSettingsShowAndClose()
    {
        using var game = new Game();
        game.Button("CDKEY");
        Assert.True(game.Shown(Popup + "/CDKEY"));
        game.Tap(Popup, "CloseWindow");
        Assert.False(game.Shown(Popup + "/CDKEY"));
        // Closing CDKEY leaves C at x 0. Opening gestures moves it to x 10000, and CloseShouGan
        // returns it to 0.
        Assert.Equal(0f, GameObject.Find(C).transform.localPosition.x);

        game.Button("ShouGan");
        Assert.Equal(10000f, GameObject.Find(C).transform.localPosition.x);
        Assert.Equal("Gestures on", game.Label(S + "/ShouGan/Label"));
        // SwitchShouGan flips the label from on to off.
        game.Tap(S + "/ShouGan", "SwitchShouGan");
        Assert.Equal("Gestures off", game.Label(S + "/ShouGan/Label"));
        game.Tap(S + "/ShouGan", "CloseShouGan");
        Assert.Equal(0f, GameObject.Find(C).transform.localPosition.x);

        game.Button("AppIcon");
        Assert.Equal("Default", game.Label(W + "/ChangeAppIcon/Label"));
        game.Tap(W + "/ChangeAppIcon", "ChooseAppIcon", "Gold");
        game.Confirm();
        // The app icon choice is saved under "AppIcon" only after Confirm.
        Assert.Equal("Gold", PlayerPrefs.GetString("AppIcon"));

        // Back leaves the app icon window before the feedback list is opened.
        game.Back();
        game.Button("ShowFeedbackList");
        Assert.Equal("Feedback", game.Label(W + "/Title/Label"));
        Assert.Equal("Write to us: support@example.com", game.Label(W + "/Feedback/Label"));
    }
}
