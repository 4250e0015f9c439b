/*
 * Sets up each child of GobjButtons by its GameObject name: its label from the language key
 * "SettingBtn_" plus the name, its callback, and its visibility by sign-in state; afterwards the
 * four third-party sprites are refreshed.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>The settings page's buttons: the first ones call the actions handed in, in order; each other calls the settings page's method of its name.</summary>
public class SettingButtonManager : MonoBehaviour
{
    /// <summary>
    /// Hidden when the player is signed in.
    /// </summary>
    private static readonly string[] SignedOutOnly = { "ClickSignUp", "ClickLogIn" };
    /// <summary>
    /// Hidden when the player is signed out.
    /// </summary>
    private static readonly string[] SignedInOnly = { "AccountControl", "ChangeAccount", "ChangePassWord", "ClickDownloadData" };

    [SerializeField] private GameObject GobjButtons;
    [SerializeField] private UISprite SprDiSanFang0;
    [SerializeField] private UISprite SprDiSanFang1;
    [SerializeField] private UISprite SprDiSanFang2;
    [SerializeField] private UISprite SprDiSanFang3;

    public void InitBtn(bool isLogIn, GameObject settingPage, params Action[] onClickBtns)
    {
        JinxGameDataService gameDataService = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService();
        for (int i = 0; i < GobjButtons.transform.childCount; i++)
        {
            Transform child = GobjButtons.transform.GetChild(i);
            // Each child must carry SettingButtonItemBase; one without it throws at the next line.
            SettingButtonItemBase item = child.GetComponent<SettingButtonItemBase>();
            string methodName = child.name;
            item.SetLabelBtnName(gameDataService.GetLanguage("SettingBtn_" + methodName));
            // For example with two actions and five children, children 0 and 1 run the actions and
            // children 2 to 4 send their own name to settingPage; methodName is declared inside
            // the loop, so each callback keeps its own name.
            item.SetBtnCallback(i < onClickBtns.Length ? onClickBtns[i] : () => settingPage.SendMessage(methodName));
            // For example when signed in, "ClickLogIn" is hidden; names on neither list always
            // show.
            item.ShowBtn(!(isLogIn ? SignedOutOnly : SignedInOnly).Contains(methodName));
        }
        RefreshThirdBth();
    }

    public void RefreshThirdBth()
    {
        JinxBindThirdController.SetThirdBindBth(SprDiSanFang0, SprDiSanFang1, SprDiSanFang2, SprDiSanFang3);
    }
}
