/*
 * Holds two small button components. PeiYinItemController shows one voice option with a chosen or
 * not-chosen background and a label looked up from the option's key, and it reports clicks with
 * its data to the list's callback. SettingButtonItemBase is a general settings button whose label,
 * colour, visibility and click action are all set from outside.
 */
using System;
using UnityEngine;
using BrireRel;

public class PeiYinItemController : MonoBehaviour
{
    [SerializeField]
    GameObject ChoosedColor;
    [SerializeField]
    GameObject NotChoosedColor;
    [SerializeField]
    private UILabel LabChoosedBtn = null;
    [SerializeField]
    private UILabel LabNotChoosedBtn = null;

    Action<PeiYinData> ClickItemCallBack = null;
    PeiYinData ItemPeiYinData = null;
    /// <summary>
    /// _isChoosedLanguage only picks the background. The item keeps no chosen flag of its own, so
    /// the list compares voice types when a click comes back.
    /// </summary>
    public void IniteItem(PeiYinData TempData, bool _isChoosedLanguage, Action<PeiYinData> CilckEventCallBack)
    {
        ItemPeiYinData = TempData;
        ClickItemCallBack = CilckEventCallBack;
        SetButtonLabel(TempData.ShowNameKey);
        SetButtonBgColor(_isChoosedLanguage);
    }

    private void SetButtonBgColor(bool IsChoosed)
    {
        SetButtonShow(ChoosedColor, IsChoosed);
        SetButtonShow(NotChoosedColor, !IsChoosed);
    }
    private void SetButtonShow(GameObject target, bool NeedShow)
    {
        if (target != null)
        {
            target.SetActive(NeedShow);
        }
    }

    private void SetButtonLabel(string ShowName)
    {
        SetBtnLabName(LabChoosedBtn, ShowName);
        SetBtnLabName(LabNotChoosedBtn, ShowName);
    }

    private void SetBtnLabName(UILabel Target, string ShowName)
    {
        // ShowName is a text key; it is looked up through GetLanguage before being written with
        // SetTextEx.
        Target.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage(ShowName));
    }

    private void ClickItem()
    {
        // Does nothing if IniteItem has not supplied a callback.
        ClickItemCallBack?.Invoke(ItemPeiYinData);
    }
}

public class SettingButtonItemBase : MonoBehaviour
{
    [SerializeField] protected UILabel ButtonName;

    private System.Action mOnClickBtn; 


    public void ShowBtn(bool show)
    {
        gameObject.SetActive(show);
    }

    public void SetLabelBtnName(string btnName)
    {
        ButtonName.SetTextEx(btnName);
    }

    public void SetBtnNameColor(Color32 color)
    {
        ButtonName.SetColorEx(color, false);
    }

    public void SetBtnCallback(System.Action callback)
    {
        mOnClickBtn = callback;
    }
    private void OnClickBtn()
    {
        // Does nothing until SetBtnCallback has set an action.
        this.mOnClickBtn?.Invoke();
    }
}
