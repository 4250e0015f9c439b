/*
 * Builds one fresh game per test and drives it as a player would. The constructor points the game
 * at a new server, resets the player loop and services, loads the home scene and runs it to idle.
 * Every action helper ends in Run, so each step sees the finished result of the one before.
 * Dispose resets the loop, restores the console, stops the server and deletes the temporary
 * folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using PreviewLabs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game run as the Player runs it: the server stand-in on a free port, a fresh device, the start, then taps.</summary>
public sealed class Game : IDisposable
{
    /// <summary>
    /// Settings-page paths, each built on the one before: C is the page's container, B its button
    /// list, W the window parent and SL the sign-up and log-in window inside it.
    /// </summary>
    public const string S = "Home/UIRoot/SettingContainer_new", C = S + "/Container", B = C + "/Buttons/List", W = C + "/WindowParent",
        SL = W + "/SignUpAndLogIn", Popup = "Home/UIRoot/JinxCommonPopup", UserInfo = C + "/UserInfo";

    public readonly GameServer Server;
    /// <summary>
    /// A new folder per game gives each test a persistent data path that holds nothing from an
    /// earlier test.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "jinx-test-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    public readonly StringWriter Log = new StringWriter();

    public Game(bool confirmPermission = true)
    {
        // Binding port 0 lets the system pick a free loopback port, and the listener is stopped at
        // once so the server can bind that number.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        int free = ((IPEndPoint)port.LocalEndpoint).Port;
        port.Stop();
        Server = new GameServer(free);
        // Everything the game writes to the console goes into Log until Dispose, and tests search
        // Log for messages.
        Console.SetOut(Log);
        Application.persistentDataPath = dir;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        PlayerLoop.Reset();
        GameLanguageIP.urlGate = Server.GateUrl;
        // A placeholder address, which the boot test checks is replaced by the server's own URL
        // once the permission window is confirmed.
        EncryptServiceImpl.sharedInstance.UrlGameServer = "http://127.0.0.1:80";
        JinxServiceFactory.SharedJinxServiceFactory().DestoryServiceFactory();
        GameGate.ThidID = "";
        AppConstant.CurrentPlatformName = PlatformName.none;
        MgrLoadScene.LoadHomeScene();
        Run();
        // Passing false leaves the permission window open, as the boot test needs.
        if (confirmPermission) Tap("Home/UIRoot/PermissionWindow", "Comfirm");
    }

    /// <summary>
    /// Fails the test when frames are still pending after 20 seconds of wall time, for example a
    /// request that never gets an answer.
    /// </summary>
    public void Run() => Assert.True(PlayerLoop.RunUntilIdle(20));

    public void Tap(string path, string method, object arg = null)
    {
        GameObject target = GameObject.Find(path);
        Assert.True(target != null, "no active object at " + path);
        // SendMessage runs the handler, then Run continues until its requests and coroutines are
        // done, so the caller can assert on the outcome.
        target.SendMessage(method, arg);
        Run();
    }

    public void Button(string name) => Tap(B + "/" + name, "OnClickBtn");
    public void Confirm() => Tap(S + "/WarningWindow", "ConfirmWarningWindow");
    public void Back()
    {
        // The key stays pressed until the next frame's Update calls have run, so Run delivers one
        // Escape.
        Input.PressKey(KeyCode.Escape);
        Run();
    }

    public void ClosePopup() => Tap(Popup, "CloseSimplePopup");

    public void Type(string path, string text)
    {
        GameObject.Find(path).GetComponent<UIInput>().value = text;
        Run();
    }

    public bool Shown(string path) => GameObject.Find(path) != null;
    public string Label(string path) => GameObject.Find(path)?.GetComponent<UILabel>()?.text;
    public string Sprite(string path) => GameObject.Find(path)?.GetComponent<UISprite>()?.spriteName;
    public string PopupText => Label(Popup + "/SimplePopup/Label");

    public static string UserId => ((JinxUserInfoServiceImpl)JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()).GetJinxUserId();
    public static JinxServiceFactory Services => JinxServiceFactory.SharedJinxServiceFactory();

    /// <summary>
    /// The reward page must be closed before its diamonds are added, so most tests take the reward;
    /// pass false to assert on the page first.
    /// </summary>
    public void SignUp(string name, string password, bool takeReward = true)
    {
        Button("ClickSignUp");
        Type(SL + "/UserName", name);
        Type(SL + "/PassWord", password);
        Tap(SL, "SignUp");
        if (takeReward) Tap("Home/UIRoot/ChestPlayingUI", "CloseRewardPage");
    }

    public void ChangeNickName(string nickName)
    {
        Tap(UserInfo, "ChangeNickName");
        Type(W + "/ChangeNickName/Input", nickName);
        Tap(W + "/ChangeNickName", "ConfirmChangeNickName");
    }

    public void LogIn(string name, string password, string button = "ClickLogIn")
    {
        Button(button);
        Type(SL + "/UserName", name);
        Type(SL + "/PassWord", password);
        Tap(SL, "ClickLogIn");
    }

    /// <summary>Facebook's bind button, then the sign-in SDK's answers: signed in as id, bound.</summary>
    public void BindFacebook(string id)
    {
        Tap(C + "/Buttons/Third/Spr1", "OnClick");
        Tap("Home", "ThirdSignInSuccess", id);
        Tap("Home", "BindAccountSuccess", "fb");
    }

    public void LogOut()
    {
        Button("AccountControl");
        Tap(W + "/AccountControl", "ClickLogOut");
        Confirm();
    }

    /// <summary>
    /// A using block runs this even after a failed assertion, so the next test inherits none of
    /// this one's objects, console redirect or server. An IOException while deleting the folder is
    /// ignored.
    /// </summary>
    public void Dispose()
    {
        PlayerLoop.Reset();
        Console.SetOut(console);
        Server.Dispose();
        try
        {
            Directory.Delete(dir, true);
        }
        catch (IOException)
        {
        }
    }
}
