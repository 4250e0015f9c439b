/*
 * Drives one server line button. It keeps the internal server name, the display name and whether
 * this line is the one in use, and it shows the matching button look. On a click it either shows a
 * tip or asks for confirmation before switching. Confirming saves the internal server name and
 * reloads the scene.
 */
using UnityEngine;
using BrireRel;
using Logic;

public class ServerItemController : MonoBehaviour
{
    [SerializeField]
    UILabel LabNotCurSvBtn;
    [SerializeField]
    UILabel LabPinkValue;
    [SerializeField]
    UILabel LabCurSvBtn;
    [SerializeField]
    GameObject GobjCurBth;
    [SerializeField]
    GameObject GobjNotCurBth;
    private string ServerName;
    private string SvBtnName;
    private bool IsSelected;
    System.Action<string, string, System.Action, string> ShowWarningCallBack;

    public void IniteBtn(string SvName, string SvBthShowName, bool _isCurrent, System.Action<string, string, System.Action, string> CallBack)
    {
        ShowWarningCallBack = CallBack;

        SvBtnName = SvBthShowName;
        ServerName = SvName;
        IsSelected = _isCurrent;
        SetLabSvBtn(SvBthShowName, _isCurrent);
        SetNeedShowBth(_isCurrent);
        // Hidden on every IniteBtn; SetLabPinkValue only changes its text and does not show it.
        LabPinkValue.gameObject.SetActive(false);
    }

    private void SetNeedShowBth(bool _isCurrent)
    {
        GobjCurBth.SetActive(_isCurrent);
        GobjNotCurBth.SetActive(!_isCurrent);
    }

    void SetServer()
    {
        // Clicking the line already in use only shows a tip; nothing is saved.
        if (IsSelected)
        {
            string ChooseTip = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_PopupTips_SelectedServeLine");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(ChooseTip);
        }
        else
        {
            string ServerTip = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("NewSettingWindowWarning_ChangeServeLine");
            // The display name, not ServerName, goes into the warning, and the fourth argument is
            // the current system language.
            ShowWarningCallBack(ServerTip, SvBtnName, SetSvLineCallBack, GameLanguageIP.sysLanguage);
        }
    }

    /// <summary>
    /// 点击切换服务器确认后跟新数据
    /// </summary>
    private void SetSvLineCallBack()
    {
        // ServerName is the internal name passed to IniteBtn, not the text shown on the button.
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetServerName(ServerName);
        MgrLoadScene.instance.GoLoadScene(null);

    }

    /// <summary>
    /// Only the label matching _isCurrent is written; the other one keeps its previous text.
    /// </summary>
    public void SetLabSvBtn(string SvName, bool _isCurrent)
    {
        if (_isCurrent)
        {
            if (LabCurSvBtn != null) LabCurSvBtn.text = SvName;
        }
        else
        {
            if (LabNotCurSvBtn != null) LabNotCurSvBtn.text = SvName;
        }
    }


    public void SetLabPinkValue(string Value)
    {
        if (LabPinkValue != null) LabPinkValue.text = Value;
    }


}
