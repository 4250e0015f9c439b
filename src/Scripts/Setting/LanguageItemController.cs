/*
 * Drives one row of the language list. It stores the row's data and the list's callback, shows
 * either the chosen or the not-chosen background, and writes the name into both labels with a font
 * picked by language. On a click it hands its chosen flag and data back to the list, which decides
 * between a popup and a change warning.
 */
using System;
using UnityEngine;
using ArabicSupport;
using BrireRel;

public class LanguageItemController : MonoBehaviour
{
    /// <summary>
    /// Set in IniteItem and passed back unchanged in ShowWarning, so the list can tell a click on
    /// the current language from a click on another one.
    /// </summary>
    private bool IsChoosed = false;
    [SerializeField]
    GameObject ChoosedColor;
    [SerializeField]
    GameObject NotChoosedColor;
    [SerializeField]
    private UILabel LabChoosedBtn = null;
    [SerializeField]
    private UILabel LabNotChoosedBtn = null;
    LanguageData ItemLanguageData = null;
    //回调
    Action<bool, LanguageData> ShowWarningCallBack = null;
    public void IniteItem(LanguageData TempData, bool _isChoosedLanguage, Action<bool, LanguageData> CilckEventCallBack)
    {
        IsChoosed = _isChoosedLanguage;
        ItemLanguageData = TempData;
        ShowWarningCallBack = CilckEventCallBack;
        SetButtonLabel(TempData.ShowName, TempData.LanguageName);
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

    private void SetButtonLabel(string ShowName, string LanguageName)
    {
        // Both labels get the same text because only one of the two backgrounds is visible at a
        // time.
        SetBtnLabName(LabChoosedBtn, ShowName, LanguageName);
        SetBtnLabName(LabNotChoosedBtn, ShowName, LanguageName);
    }

    private void SetBtnLabName(UILabel Target, string ShowName, string LanguageName)
    {
        if (Target != null)
        {

            // Arabic, Korean, Japanese, ChineseTraditional and Chinese each get their own font
            // from ObjectHolder.Holder. Any other name, including an unknown one, falls back to
            // the English font. Arabic text also goes through ArabicFixer.Fix before it is shown.
            switch (LanguageName)
            {
                case "Arabic":
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalAR;
                    Target.text = ArabicFixer.Fix(ShowName, false, false);
                    break;
                case "Korean":
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalKR;
                    Target.text = ShowName;
                    break;
                case "Japanese":
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalJP;
                    Target.text = ShowName;
                    break;
                case "ChineseTraditional":
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalHK;
                    Target.text = ShowName;
                    break;
                case "Chinese":
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalCN;
                    Target.text = ShowName;
                    break;
                default:
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalEnglish;
                    Target.text = ShowName;
                    break;
            }
        }
    }
    private void ShowWarning()
    {

        // The callback comes from IniteItem, so IniteItem must have run before a click reaches
        // this method.
        ShowWarningCallBack(IsChoosed, ItemLanguageData);
    }


}
