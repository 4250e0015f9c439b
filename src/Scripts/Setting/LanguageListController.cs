/*
 * Builds the language selection list and turns a click on a language into a change warning. Inite
 * stores the warning callback, makes sure there is one row per language from the game data
 * service, and lays the rows out. Rows report clicks to ClickItemCallBack. For a language other
 * than the current one, the callback gets the tip text, the coloured name and ChangeLanguage as
 * its confirm action. ChangeLanguage then saves the choice and reloads the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using Logic;

public class LanguageListController : MonoBehaviour
{
    [SerializeField]
    GameObject LanguageListParent;

    /// <summary>
    /// Built once from the parent's children on the first CreateButton and reused on later calls.
    /// </summary>
    List<LanguageItemController> itemList;
    float FirstRowY = 12;
    float EveryRowHigh = 58.9f;
    string Language;

    //回调函数
    Action<string, string, Action, string> ShowWarningCallBack;
    public void Inite(Action<string, string, Action, string> CallBack)
    {
        ShowWarningCallBack = CallBack;
        CreateButton();
        LanguageListParent.SetActive(true);
    }

    /// <summary>
    /// isChoose is true when the clicked row is the current system language; in that case only a
    /// popup tip is shown.
    /// </summary>
    void ClickItemCallBack(bool isChoose, LanguageData TempLanguageData)
    {
        if (isChoose)
        {
            string ChooseTip = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_ChangeLanguage_Confirm_Tip");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(ChooseTip);
        }
        else
        {
            // Remembered here because ChangeLanguage takes no arguments and runs later, when the
            // warning is confirmed.
            Language = TempLanguageData.LanguageName;
            if (ShowWarningCallBack != null)
            {
                string SelectName = TempLanguageData.LanguageName == "Arabic" ? ArabicSupport.ArabicFixer.Fix(TempLanguageData.ShowName, false, false) : TempLanguageData.ShowName;
                string ServerTip = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_ChangeLanguage_Tips", Language);
                // The name is put in brackets after an NGUI colour tag; the language name goes in
                // as the fourth argument.
                ShowWarningCallBack(ServerTip, "[58BAFF][ " + SelectName + " ]", ChangeLanguage, TempLanguageData.LanguageName);
            }
        }
    }


    private void CreateButton()
    {
        //本地数据
        List<LanguageData> LanguageList = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguageDataList();
        if (itemList == null)
        {
            itemList = new List<LanguageItemController>();
            //如果已有按钮
            for (int i = 0; i < LanguageListParent.transform.childCount; i++)
            {
                itemList.Add(LanguageListParent.transform.GetChild(i).GetComponent<LanguageItemController>());
            }
            // Example: with 3 rows in the scene and 5 languages, 2 rows are added. The callback
            // appends them and refreshes once they exist.
            if (itemList.Count < LanguageList.Count)
            {
                LanguageListParent.transform.AddChildEx<LanguageItemController>("UI/Language", LanguageList.Count - itemList.Count, (objs) =>
                 {
                     itemList.AddRange(objs);
                     RefreshButtons(LanguageList);
                 });
            }
            else
            {
                RefreshButtons(LanguageList);
            }
        }
        else
        {
            RefreshButtons(LanguageList);
        }
    }
    private void RefreshButtons(List<LanguageData> LanguageList)
    {
        bool isNoHaveChooseButton = true;
        for (int i = 0; i < LanguageList.Count; i++)
        {
            bool isCurrentChoose = LanguageList[i].LanguageName == GameLanguageIP.sysLanguage;
            int Number;
            // The current language is moved to slot 0. Until it is reached, each entry takes slot
            // i + 1; after it, each entry keeps slot i. Example: for A, B, C with B current, A
            // goes to 1, B to 0 and C to 2.
            if (isNoHaveChooseButton)
            {
                Number = isCurrentChoose ? 0 : i + 1;
            }
            else
            {
                Number = i;
            }
            if (Number == 0)
            {
                isNoHaveChooseButton = false;
            }
            SetButtonInformation(LanguageList[i], Number, isCurrentChoose);
        }
    }

    private void SetButtonInformation(LanguageData TempLanguageData, int Number, bool isChoose)
    {
        LanguageItemController itemController = itemList[Number];
        // Rows go down from y 12 in steps of 58.9; for example, slot 2 sits at 12 - 58.9 × 2 =
        // -105.8.
        itemController.transform.localPosition = new Vector3(0, FirstRowY - (EveryRowHigh * Number), 0);
        itemController.name = TempLanguageData.LanguageName;
        itemController.gameObject.SetActive(true);
        itemController.IniteItem(TempLanguageData, isChoose, ClickItemCallBack);

    }

    private void ChangeLanguage()
    {
        // Language stays null until a non-current language has been clicked, so confirming does
        // nothing before that.
        if (Language != null)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetPlayerLanguage(Language);
            MgrLoadScene.instance.GoLoadScene(null);
        }
    }
}
