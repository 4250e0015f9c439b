using System;
using UnityEngine;

public class MgrLoadScene
{
    public static readonly MgrLoadScene instance = new MgrLoadScene();

    private GameObject home;

    /// <summary>The game's start: builds the home scene, boots, and opens the settings page as the home screen's settings button would.</summary>
    public static void LoadHomeScene()
    {
        GameObject home = instance.home = new GameObject("Home");
        home.AddComponent<JinxSwichThirdAccount>();
        home.AddComponent<JinxBindThirdAccount>();
        GameObject uiRoot = new GameObject("UIRoot");
        uiRoot.transform.parent = home.transform;
        SettingUIManager settingUIManager = uiRoot.AddComponent<SettingUIManager>();
        uiRoot.AddComponent<AlneNorADManager>();
        ResourceManager.LoadPrefab("UI/JinxCommonPopup", null, uiRoot.transform);
        ResourceManager.LoadPrefab("UI/ChestPlayingUI", null, uiRoot.transform);
        ResourceManager.LoadPrefab("UI/PermissionWindow", permissionWindow =>
            home.AddComponent<GameGate>().Boot(permissionWindow.GetComponent<PermissionWindow>(), () => settingUIManager.JinxSettingUIShow(null, () => AlneNorADManager.SetonClickAndBackBth(null))), uiRoot.transform);
    }

    /// <summary>Destroys the scene and builds it again.</summary>
    public void GoLoadScene(Action onLoaded = null)
    {
        UnityEngine.Object.Destroy(home);
        LoadHomeScene();
        onLoaded?.Invoke();
    }
}
