/*
 * Lays out one button per server line in a two-column grid and sets up each button's
 * ServerItemController. The line that matches the player's chosen country is marked as current.
 * Missing buttons are created from the "UI/ServerBtn" prefab under the list parent.
 */
using UnityEngine;
using BrireRel;
using Logic;

public class ServerListController : MonoBehaviour
{
    [SerializeField]
    GameObject ServerListParent;

    float FirstRowY = 12;
    float EveryRowHigh = 58.9f;

    string[] SvNames;

    public void CreateServerBtnList(System.Action<string, string, System.Action, string> ShowWarningCallBack)
    {
        if (SvNames == null)
        {
            // Fetched from GameLanguageIP on the first call and kept for later calls.
            SvNames = GameLanguageIP.ServNameList;
        }

        if (ServerListParent.transform.childCount < SvNames.Length)
        {

            int needAdd = SvNames.Length - ServerListParent.transform.childCount;
            for (int i = 0; i < needAdd; i++)
            {
                AddButton();
            }
        }

        bool isCurrentBtn = false;
        for (int i = 0; i < ServerListParent.transform.childCount; i++)
        {
            // Reset for each button, so only lines matching GameGate.GetCountryInPlayerSelfSet are
            // marked current.
            isCurrentBtn = false;
            string SvName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("SERVERNAME_" + SvNames[i]);
            // Even indexes go to the left column at x -110 and odd ones to the right at x 110,
            // sharing row i / 2. Example: i = 3 gives x 110 and y = 12 - 58.9 × 1 = -46.9.
            switch (i % 2)
            {
                //偶数
                case 0:
                    ServerListParent.transform.GetChild(i).transform.localPosition = new Vector3(-110, FirstRowY - (EveryRowHigh * (i / 2)), 0);
                    break;
                case 1:
                    ServerListParent.transform.GetChild(i).transform.localPosition = new Vector3(110, FirstRowY - (EveryRowHigh * ((i - 1) / 2)), 0);
                    break;

            }
            ServerListParent.transform.GetChild(i).gameObject.name = SvNames[i];
            ServerListParent.transform.GetChild(i).gameObject.SetActive(true);
            if (SvNames[i] == GameGate.GetCountryInPlayerSelfSet())
            {
                isCurrentBtn = true;
            }
            ServerListParent.transform.GetChild(i).GetComponent<ServerItemController>().IniteBtn(SvNames[i], SvName, isCurrentBtn, ShowWarningCallBack);
        }

    }

    private void AddButton()
    {
        ResourceManager.LoadPrefab("UI/ServerBtn", ServerBtn =>
        {
            // Each loaded button is put under the list with unit scale and zero position and
            // rotation; its final position is set in CreateServerBtnList.
            ServerBtn.transform.parent = ServerListParent.transform;
            ServerBtn.transform.localScale = Vector3.one;
            ServerBtn.transform.localPosition = Vector3.zero;
            ServerBtn.transform.localEulerAngles = Vector3.zero;
        }, null);
    }
}
