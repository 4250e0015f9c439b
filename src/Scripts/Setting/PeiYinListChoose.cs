/*
 * Builds the voice selection list and applies a voice change after the player confirms.
 * CreateButton gets the choosable voices from the audio config, makes sure the parent has enough
 * children, and lays them out with the current voice first. Each PeiYinItemController reports
 * clicks to ClickItemCallBack. A click on another voice stores its type and passes a warning to
 * the callback, with ChangePeiYin as the confirm action.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using Logic;
using System;

public class PeiYinListChoose : MonoBehaviour
{
    [SerializeField]
    GameObject LanguageListParent;
    float FirstRowY = 12;
    float EveryRowHigh = 58.9f;
    PeiYinType PeiYinType;
    /// <summary>
    /// Read from local data on every access, so each comparison uses the voice type stored at that
    /// moment.
    /// </summary>
    PeiYinType CurLocPeiYinType { get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPeiYinType(); } }
    //回调函数
    Action<string, string, Action> ShowWarningCallBack;
    public void Inite(Action<string, string, Action> CallBack)
    {
        ShowWarningCallBack = CallBack;
        CreateButton();
        LanguageListParent.SetActive(true);
    }

    void ClickItemCallBack(PeiYinData TempPeiYinData)
    {
        // A click on the voice already in use only shows a popup.
        if (TempPeiYinData.CurPeiYinType== CurLocPeiYinType)
        {
            string ChooseTip = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_ChangeLanguage_Confirm_Tip");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(ChooseTip);
        }
        else
        {
            ShowLanguageWarnning(TempPeiYinData);
        }
    }


    void CreateButton()
    {
        //本地数据
        List<PeiYinData>  PeiYinDataList = JinxServiceFactory.SharedJinxServiceFactory().GetCurAudioConfig().CurCanChoosePeiYinList();
        if (LanguageListParent.transform.childCount < PeiYinDataList.Count)
        {
            // Only missing children are added; for example, 4 voices with 2 children adds 2. The
            // refresh waits for the completion callback.
            LanguageListParent.transform.AddChildEx("UI/PeiYinItem", PeiYinDataList.Count - LanguageListParent.transform.childCount, (_) =>
            {
                RefreshButtons(PeiYinDataList);
            });
        }
        else
        {
            RefreshButtons(PeiYinDataList);
        }
    }

    void RefreshButtons(List<PeiYinData> PeiYinDataList)
    {
        bool isNoHaveChooseButton = true;
        for (int i = 0; i < PeiYinDataList.Count; i++)
        {
            bool _isChoosed = PeiYinDataList[i].CurPeiYinType == CurLocPeiYinType;
            int Nomber;
            if (isNoHaveChooseButton)
            {
                // The current voice takes slot 0, entries before it move down one slot, and
                // entries after it keep their index. For voices X, Y, Z with Z current, X goes to
                // 1, Y to 2 and Z to 0.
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
            SetButtonInformation(PeiYinDataList[i], Nomber, _isChoosed);
        }
    }

    private void SetButtonInformation(PeiYinData TempPeiYinDataData, int Nomber, bool _isChoosed)
    {
        GameObject itemController = LanguageListParent.transform.GetChild(Nomber).gameObject;
        // Row y is 12 minus 58.9 per slot; for example, slot 1 sits at -46.9.
        itemController.transform.localPosition = new Vector3(0, FirstRowY - (EveryRowHigh * Nomber), 0);
        itemController.name = TempPeiYinDataData.ShowNameKey;
        itemController.SetActive(true);
        itemController.GetComponent<PeiYinItemController>().IniteItem(TempPeiYinDataData, _isChoosed, ClickItemCallBack);
    }



    private void ShowLanguageWarnning(PeiYinData TempPeiYinData)
    {
        // Stored here because ChangePeiYin takes no arguments and runs later, when the warning is
        // confirmed.
        this.PeiYinType = TempPeiYinData.CurPeiYinType;
        if (ShowWarningCallBack != null)
        {
            string SelectName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage(TempPeiYinData.ShowNameKey);
            string ServerTip = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("SwitchVoiceDoubleCheck");
            ShowWarningCallBack(ServerTip, "[58BAFF][ " + SelectName + " ]", ChangePeiYin);
        }
    }

    private void ChangePeiYin()
    {
        // The new type is saved first, then the voice config is reset and the audio source
        // reloaded, and the scene reload comes last.
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetPeiYinType(PeiYinType);
        JinxServiceFactory.SharedJinxServiceFactory().GetCurAudioConfig().RestCurPeiYinTypeDic();
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().ReloadAudioSource();
        MgrLoadScene.instance.GoLoadScene(null);
    }
}
