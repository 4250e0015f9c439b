/*
 * Fills the settings panel's user-info area and handles nickname, icon and gender change requests.
 * InitUserInfo stores five callbacks from the owning page. It then reads the user-info JSON to
 * show the decoded nickname, a checked icon with its background, the "new" markers, the gender
 * icon and the YueKa status. A nickname change goes through RealChangeNewNickName, which sends the
 * re-encoded name to JinxHttpClien.UpdateUserInfo and ends in ChangeNameSuccessCallBack or in the
 * failure delegate. InitUserInfo must run first, because the change paths call the callbacks it
 * stores.
 */
using System;
using System.Collections;
using LitJson;
using BrireRel;
using UnityEngine;

public class SettingUserInfoManager : MonoBehaviour
{
    YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();

    /// <summary>
    /// Shown while any icon is flagged new or the icon-change entry has not been used yet;
    /// ChangeUserIcon hides it.
    /// </summary>
    [SerializeField] private GameObject UserIconNew;  
    /// <summary>
    /// Shown only while the nickname has not been changed; hidden once a change succeeds.
    /// </summary>
    [SerializeField] private GameObject ChangeNickNameIcon;
    [SerializeField] private NickNameItemUIViewModel NickNameVM;
    [SerializeField] private UserIconUIViewModel userIconUi;
      
    [SerializeField] private UISprite SprGenderIcon;
    [SerializeField] private UISprite SprBgIcon;

    /// <summary>
    /// Set by InitUserInfo and always invoked with ?., so a null callback is skipped.
    /// mShowLoadingPage(true) opens the loading page and (false) closes it.
    /// </summary>
    private Action<bool> mShowLoadingPage;
    private Action mReturnToButtonPage;
    private Action mOnClickIcon;
    private Action mOnClickChangeNickName;
    private Action mShowChangeGender;

    public void InitUserInfo(Action<bool> showLoadingPage, Action returnToButtonPage, Action onClickIcon,
        Action onClickChangeNickName, Action showChangeGender)
    {
        mShowLoadingPage = showLoadingPage;
        mReturnToButtonPage = returnToButtonPage;
        mOnClickIcon = onClickIcon;
        mOnClickChangeNickName = onClickChangeNickName;
        mShowChangeGender = showChangeGender;
        
        // Null when the stored user info is empty or fails to parse; then only the gender icon and
        // YueKa status below are refreshed.
        JsonData jsonObj = GetUserInfoData();
        if (jsonObj != null)
        {
            string nickName = "Evrera";
            if (jsonObj["nickName"] != null)
            {
                // Stored nicknames are Base64Ex-encoded (see RealChangeNewNickName). Newlines are
                // removed after decoding, and Arabic text is passed through ArabicFixer before it
                // reaches the label.
                nickName = Core.Kernel.Cipher.Base64Ex.Decode(jsonObj["nickName"].ToString()).Replace("\n", "");
                if (BrireRel.ArabicCharChecker.IsArabicText(nickName))
                {
                    nickName = ArabicSupport.ArabicFixer.Fix(nickName, false, false);
                }
            }

            NickNameVM.SetNickName(nickName);
            
            var picString = "";
            if (jsonObj["picString"]!=null)
            {
                picString = jsonObj["picString"].ToString();
            } 

            // Only names that start with "a" or equal "touxiang_moren" are kept. For example "a12"
            // stays, while "" or "b3" fall back to the service's GetMoRenICON name.
            // GetUserIconName applies the same rule.
            if (string.IsNullOrEmpty(picString) ||
                !(picString.StartsWith("a") || "touxiang_moren".Equals(picString)))
            {
                picString = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON();
            }

            var userIcon =
                JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(
                    picString);

            userIconUi.SetUserIcon(userIcon);

            // The background sprite is picked by the icon's UniqueId, so the icon and its
            // background stay paired.
            SprBgIcon.spriteName_UIAtlas(userIcon.UniqueId);
            
            UserIconNew.SetActiveEx(JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetAllUserIconHaveNew() || !JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetEntryChangeUseIcon());
            ChangeNickNameIcon.SetActiveEx(!JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetNickNameIsChange());
        }

        SetGenderSprNameAndColor();
        RefreshYueKaStatus();
    }

    /// <summary>
    /// Returns null for an empty string, and also when LitJson throws (the error is logged), so
    /// callers only need a null check.
    /// </summary>
    private JsonData GetUserInfoData()
    {
        string userInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();
        if (!string.IsNullOrEmpty(userInfo))
        {
            try
            {
                return JsonMapper.ToObject(userInfo);
            }
            catch (Exception ex)
            {
                Debug.Log("ex===" + ex);
            }
           
        }

        return null;
    }

    private string GetUserIconName(JsonData data)
    {
      
        var picString = "";
        if (data["picString"]!=null)
        {
            picString = data["picString"].ToString();
        } 

        if (string.IsNullOrEmpty(picString) ||
            !(picString.StartsWith("a") || "touxiang_moren".Equals(picString)))
        {
            picString = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON();
        }

        return picString;
    }

    /// <summary>
    /// The colour is looked up from the icon name, not from the gender, and both are then applied
    /// to SprGenderIcon.
    /// </summary>
    public void SetGenderSprNameAndColor()
    {
        JinxGender curGender = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerGender();

        string iconName = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconName(curGender);

        Color32 iconColor = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconColor(iconName);


        SprGenderIcon.SetSpriteNameEx(iconName);
        SprGenderIcon.SetColorEx( iconColor, false );
    }

    /// <summary>
    /// Holds the requested nickname while an update is pending; cleared on success or failure.
    /// </summary>
    private string tempNickName;

    /// <summary>
    /// Sends a fresh parse of the stored user info with only nickName replaced. Any exception, such
    /// as unparseable user info, is logged before the loading page opens, and no request is sent.
    /// </summary>
    public void RealChangeNewNickName(string nickName)
    {
        try
        {
            tempNickName = nickName;
            
            JsonData jsonObj =
                JsonMapper.ToObject(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                    .GetJinxUserInfo());

            nickName = nickName.Replace("\n", "");
            jsonObj["nickName"] = Core.Kernel.Cipher.Base64Ex.Encode(nickName);

            // The loading page stays open until the success callback or the failure delegate
            // closes it.
            mShowLoadingPage?.Invoke(true);
            JinxHttpClien.SharedJinxHttpClien().UpdateUserInfo(jsonObj.ToJson(), true,
                ChangeNameSuccessCallBack, delegate() { mShowLoadingPage?.Invoke(false); });
        }
        catch (Exception ex)
        {
            Debug.Log("ex==" + ex);
        }
    }

    public void ChangeUserIcon()
    {
        UserIconNew.SetActive(false);
        mOnClickIcon?.Invoke();
    }

    private void ChangeNameSuccessCallBack()
    {
        mShowLoadingPage?.Invoke(false);
        
        // Once this flag is set, ChangeNickName shows a popup instead of opening the editor, so a
        // name can be changed only once.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetNickNameIsChange(true);
        ChangeNickNameIcon.SetActive(false);
        mReturnToButtonPage?.Invoke();

        //记录一个改名Flurry点
        FlurryStatisticsGame.Setting_Btn_UpdateName();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_REFRESH_NICKNAME);

        tempNickName = "";
    }
    
    private void ChangeNickNameFailed()
    {
        mShowLoadingPage?.Invoke(false);
        tempNickName = "";
    }
    
    /// <summary>
    /// The nickname must arrive Base64Ex-encoded. picstring is looked up as given, without the
    /// prefix check used in InitUserInfo. The sprite name is posted under the key "headicon".
    /// </summary>
    public void UpdateUserInfo(string nickname, string picstring)
    {
        NickNameVM.SetNickName(Core.Kernel.Cipher.Base64Ex.Decode(nickname).Replace("\n", ""));
        var userIcon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(picstring);
        userIconUi.SetUserIcon(userIcon);
        SprBgIcon.spriteName_UIAtlas(userIcon.UniqueId);

        Hashtable hash = new Hashtable();
        hash.Add("headicon", picstring);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_HEADICON, hash);
    }

    private void ChangeNickName()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetNickNameIsChange() == true)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_Simptips_Not_ChangeName");
            return;
        }

        mOnClickChangeNickName?.Invoke();
    }

    public void ShowChangeGender()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetIsChangeGender())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_Simptips_Not_ChangeGender");
            return;
        }

        mShowChangeGender?.Invoke();
    }

    private void SaveUserData()
    {
        JinxHttpClien.SharedJinxHttpClien().SaveUserData(false);
    }

    /// <summary>
    /// Any exception during this parsing resets the state to None. Examples are fewer than two
    /// parts after the split, or a null config.
    /// </summary>
    private void RefreshYueKaStatus()
    {
        YueKaState state = YueKaState.None;
        try
        {
            string PrizeData = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                .GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(PrizeData))
            {
                string ConfigId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                    .GetCurYiGouMaiYueKaIdMiYao();
                string yVStr = PrizeData.LianHuaQingWenstr();
                // Every occurrence of ConfigId is removed before splitting on '_', and the last
                // part must parse to 753 to go on. If the text becomes "x_y_753", ss is
                // ["x","y","753"], and the goods id is BoJiBan applied to "x_y" plus the
                // GetConfigMiYao value.
                string[] ss = yVStr.Replace(ConfigId, "").Split('_');
                int type = ss[ss.Length - 1].Parse();
                const int p = 753;
                if (type == p)
                {
                    string pMiyao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                        .GetConfigMiYao();
                    string goodsid = (ss[0] + '_' + ss[1] + pMiyao).BoJiBan();
                    var config = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                        .GetYueKaConfig(goodsid);
                    state = config.State;
                }
            }
        }
        catch (Exception)
        {
            state = YueKaState.None;
        }

        // Both views are updated on every call, so a failed lookup replaces any earlier status
        // with None.
        this.NickNameVM.SetYueKaStatus(state);
        userIconUi.SetYueKaStatus(state, false, LayerEnum.NGUI);
    }


}
