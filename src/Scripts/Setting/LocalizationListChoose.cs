/*
 * Base for language lists whose confirm action is left to a subclass through LocalizationDo. Inite
 * stores the warning callback, makes sure the parent has at least one child per language, then
 * places and fills each child's LanguageItemController. A click on a non-current language sends
 * the tip, the coloured name, LocalizationDo and the language name to the callback. Rows are read
 * from the parent's children on every pass, not from a cached list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using Logic;

public abstract class LocalizationListChoose : MonoBehaviour
{
    [SerializeField]
    GameObject ListParent;

    float FirstRowY = 12;
    float EveryRowHigh = 58.9f;
    string Language;

    //回调函数
    Action<string, string, Action, string> ShowWarningCallBack;
    public void Inite(Action<string, string, Action, string> CallBack)
    {
        ShowWarningCallBack = CallBack;
        CreateButton();
        ListParent.SetActive(true);
    }

    void ClickItemCallBack(bool isChoose, LanguageData TempLanguageData)
    {
        if (isChoose)
        {
            string ChooseTip = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_ChangeLanguage_Confirm_Tip");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(ChooseTip);
        }
        else
        {
            ShowLanguageWarnning(TempLanguageData);
        }
    }


    void CreateButton()
    {
        //本地数据
        List<LanguageData> LanguageList = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguageDataList();
        // Only the shortfall is added; for example, 5 languages and 3 children adds 2. The refresh
        // runs in the completion callback, after the new children exist.
        if (ListParent.transform.childCount < LanguageList.Count)
        {
            ListParent.transform.AddChildEx("UI/Language", LanguageList.Count - ListParent.transform.childCount, (_) =>
            {
                RefreshButtons(LanguageList);
            });
        }
        else
        {
            RefreshButtons(LanguageList);
        }
    }

    void RefreshButtons(List<LanguageData> LanguageList)
    {
        bool isNoHaveChooseButton = true;
        for (int i = 0; i < LanguageList.Count; i++)
        {
            bool _isChoosed = LanguageList[i].LanguageName == GameLanguageIP.sysLanguage;
            int Nomber;
            if (isNoHaveChooseButton)
            {
                // The current language takes slot 0, entries before it shift down one slot, and
                // entries after it keep their index.
                Nomber = _isChoosed ? 0 : i + 1;
            }
            else
            {
                Nomber = i;
            }
            if (Nomber == 0)
            {
                isNoHaveChooseButton = false;
            }
            SetButtonInformation(LanguageList[i], Nomber, _isChoosed);
        }
    }

    private void SetButtonInformation(LanguageData TempLanguageData, int Nomber, bool _isChoosed)
    {
        GameObject itemController = ListParent.transform.GetChild(Nomber).gameObject;
        // Rows go down from y 12 in steps of 58.9, so slot 1 sits at -46.9.
        itemController.transform.localPosition = new Vector3(0, FirstRowY - (EveryRowHigh * Nomber), 0);
        itemController.name = TempLanguageData.LanguageName;
        itemController.SetActive(true);
        itemController.GetComponent<LanguageItemController>().IniteItem(TempLanguageData, _isChoosed, ClickItemCallBack);

    }



    private void ShowLanguageWarnning(LanguageData TempLanguageData)
    {
        Language = TempLanguageData.LanguageName;
        if (ShowWarningCallBack != null)
        {
            string SelectName = TempLanguageData.LanguageName == "Arabic" ? ArabicSupport.ArabicFixer.Fix(TempLanguageData.ShowName, false, false) : TempLanguageData.ShowName;
            string ServerTip = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_ChangeLanguage_Tips", Language);
            // The name is put in brackets after an NGUI colour tag, and LocalizationDo becomes the
            // confirm action.
            ShowWarningCallBack(ServerTip, "[58BAFF][ " + SelectName + " ]", LocalizationDo, TempLanguageData.LanguageName);
        }
    }
    /// <summary>
    /// 语言改变
    /// </summary>
    protected abstract void LocalizationDo();
}
