/*
 * Drives the settings screen: a panel of buttons plus sub-pages under WindowParent, and ShowPage
 * shows one sub-page at a time with a title. SettingUIManager sets the close callback and then
 * calls JinxSettingUIShow. That call wires the button, user-info, icon-list and account-control
 * managers to handlers in this class, and may start the settings guide for players who are not
 * logged in. The back handler registered with AlneNorADManager alternates: ReturnToButtonPage
 * while a sub-page is open, and JinxSettingUIHide on the button panel. Overlays such as the
 * ShouGan window and the ShiPei popup shift the container along X instead of hiding it. Warnings
 * go through SettingWarningWindow with a confirm callback and a close callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using BrireRel;
using UnityEngine;

public class SettingUiController : MonoBehaviour
{
	/// <summary>
	/// These expression-bodied properties query the service factory on every access, so they return
	/// current state, not a cached value.
	/// </summary>
	private bool IsLogIn => userInfoService.GetUserIsLogIn();

	private JinxUserInfoService userInfoService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();

	private JinxGameDataService gameDataService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService();

	private string UserInfo => userInfoService.GetJinxUserInfo();

	private bool IsChangeNickName => userInfoService.GetNickNameIsChange();

	/// <summary>
	/// Moved by MoveOutSettingPage and MoveInSettingPage through its local X position, not by
	/// activation.
	/// </summary>
	[SerializeField]
	private GameObject container;

	[SerializeField]
	private GameObject LoadingPage;

	/// <summary>
	/// Every direct child is deactivated by CloseWindowParentAllChildren. Any page placed here,
	/// including the lazily loaded AppIconPage, is therefore hidden whenever another page opens.
	/// </summary>
	public GameObject WindowParent;

	public GameObject WindowTittle;

	public GameObject ChangeGenderWindow;

	public GameObject ChangeLanguagePage;

	public GameObject FeedbackPage;

	public GameObject SignUpAndLogInPage;

	public GameObject ChangePeiYinPage;

	public GameObject ChangeGuanZhuPage;

	public GameObject ServerListPage;

	/// <summary>
	/// Activated by the guide step callback in StartGuide and hidden again by ClickSignUp while
	/// isInGuide is set.
	/// </summary>
	[SerializeField]
	private GameObject GobjZhuCeBtnGuidePoint;

	[SerializeField]
	private AccountControlWindow accountControlWindowa;

	[SerializeField]
	private GameObject accountControlBtn;

	[SerializeField]
	private GameObject ShouShiSettingWindow;

	[SerializeField]
	private SettingWarningWindow WarningWindow;

	[SerializeField]
	private SettingButtonManager settingButtonManager;

	[SerializeField]
	private SettingUserInfoManager userInfoManager;

	[SerializeField]
	private SettingPageUserIconListManager UserIconPage;

	[SerializeField]
	private ChangeNickNameWindow ChangeNickNameWindow;

	/// <summary>
	/// Null until ChangeAppIcon loads it the first time; after that it is reused.
	/// </summary>
	private SettingPageChangeAppIcon AppIconPage;

	private MooncakeChooseLoginWindow mooncakeChooseLoginWindow;

	[SerializeField]
	private GameObject gobjHidePanel;

	/// <summary>
	/// Set only by StartGuide for a logged-out player; cleared on every show and by the first
	/// ClickSignUp during the guide.
	/// </summary>
	private bool isInGuide;

	private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

	/// <summary>
	/// Start runs once per instance, so the two observer registrations are not repeated when the
	/// object is reactivated.
	/// </summary>
	private void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SETTING_UI_ChangeNickName);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SETTING_RETURN_BTN_PAGE);
	}

	/// <summary>
	/// Resets the screen to the button panel on each call. It re-initialises the managers with
	/// callbacks, closes every page under WindowParent, hides the warning window and points the
	/// back handler at closing the screen.
	/// </summary>
	public void JinxSettingUIShow()
	{
		userInfoManager.InitUserInfo(ShowLoading, ReturnToButtonPage, ChangeUserIcon, ChangeNickName, ShowChangeGender);
		UserIconPage.InitUserIconListManager(SelectUserIcon, MoveOutSettingPage, MoveInSettingPage);
		IniteSettingButtons(IsLogIn);
		settingButtonManager.gameObject.SetActive(value: true);
		IniteWindowParent();
		WarningWindow.SetActiveEx(isActive: false);
		FlurryStatisticsGame.Setting_Btn_Signup_info(1, 0, 0, 0, 0);
		base.gameObject.SetActive(value: true);
		// Cleared before the guide check so the marker-hiding branch in ClickSignUp runs only if
		// StartGuide sets it again.
		isInGuide = false;
		GobjZhuCeBtnGuidePoint.SetActiveEx(_bool: false);
		// The guide starts only when isOldGuide is false and GetXiaoBaiAllWan reports the
		// SettingPage module as not done.
		if (!JinxServiceFactory.isOldGuide && !JiangXiaoBaiNeiHan.GetXiaoBaiAllWan(JiangXiaoBaiXiaoBaiModule.SettingPage))
		{
			StartGuide();
		}
		GuidePanleSFX.StopALLNoise = true;
		accountControlBtn.SetActiveEx(_bool: true);
		SetAndBackToHideSetting();
		accountControlWindowa.InitWindow(SaveUserData, OnlyClickLogOut, OnClickDeleteAccount);
		HideHidePanel();
	}

	private void SaveUserData()
	{
		JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, true);
	}

	/// <summary>
	/// Closes every page and then activates the parent, so the area is visible but empty until
	/// ShowPage opens one page.
	/// </summary>
	private void IniteWindowParent()
	{
		CloseWindowParentAllChildren();
		WindowParent.SetActiveEx(_bool: true);
	}

	private void CloseWindowParentAllChildren()
	{
		// Only direct children are switched off; deeper objects keep their own active state.
		for (int i = 0; i < WindowParent.transform.childCount; i++)
		{
			WindowParent.transform.GetChild(i).gameObject.SetActive(value: false);
		}
	}

	private void AccountControl()
	{
		ShowPage(accountControlWindowa.gameObject, gameDataService.GetLanguage("NewSettingWindowTittle_LogIn"));
	}

	/// <summary>
	/// The parameterless overloads below let these calls be passed where an Action is expected.
	/// </summary>
	private void ShowHidePanel(bool show)
	{
		gobjHidePanel.SetActive(show);
	}

	public void ShowHidePanel()
	{
		ShowHidePanel(show: true);
	}

	public void HideHidePanel()
	{
		ShowHidePanel(show: false);
	}

	private void OnClickDeleteAccount()
	{
		// SaveDataAndLogOut differs from SaveUserData only in the first argument it passes to the
		// HTTP client.
		SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().DeleteAccount(SaveDataAndLogOut);
	}

	public void ChangeAccount()
	{
		SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IniteWindow(UserChooseAccountType.ChangeAccount, ShowWarningWindowByWindowPage, ShowHidePanel);
		ShowPage(SignUpAndLogInPage, gameDataService.GetLanguage("NewSettingWindowTittle_LogIn"));
	}

	private void ShowChangeGender()
	{
		// Players who are not logged in get the sign-up page instead of the gender page.
		if (IsLogIn)
		{
			ChangeGenderWindow.GetComponent<SettingJinxGenderPage>().Inite(IsUseSave: true, UseDefaultATO: false, ChangeGenderCallBack);
			ShowPage(ChangeGenderWindow, gameDataService.GetLanguage("NewSettingWindowTittle_ChangeGender"));
		}
		else
		{
			ClickSignUp();
		}
	}

	/// <summary>
	/// The gender display is refreshed before returning, so the button panel already shows the new
	/// value.
	/// </summary>
	private void ChangeGenderCallBack()
	{
		userInfoManager.SetGenderSprNameAndColor();
		ReturnToButtonPage();
	}

	private void ChangeNickName()
	{
		ChangeNickNameWindow.InitNickNameWindow(userInfoManager.RealChangeNewNickName);
		ShowPage(ChangeNickNameWindow.gameObject, gameDataService.GetLanguage("NewSettingWindowTittle_ChangeNickName"));
	}

	private void ShowLoading(bool show)
	{
		LoadingPage.SetActive(show);
	}

	public void ShowLoading()
	{
		ShowLoading(show: true);
	}

	public void HideLoading()
	{
		ShowLoading(show: false);
	}

	/// <summary>
	/// Counterpart of ShowPage. ShowPage points the back button here, and this method points it
	/// back at closing the whole screen before it hides every page and shows the buttons.
	/// </summary>
	private void ReturnToButtonPage()
	{
		SetAndBackToHideSetting();
		CloseWindowParentAllChildren();
		settingButtonManager.SetActiveEx(isActive: true);
	}

	private void ChangeUserIcon()
	{
		// Sets the entry flag and posts the head-icon refresh before the page opens and its list
		// is filled.
		ShowUserIconWindow();
		ShowPage(UserIconPage.gameObject, gameDataService.GetLanguage("ChangeUserIconPage_title"));
		UserIconPage.ShowUserIconList();
	}

	private async void ChangeAppIcon()
	{
		// Only the first call loads the prefab and shows the busy indicator; later calls skip
		// straight to ShowPage.
		if (AppIconPage == null)
		{
			JinxCommonPopup.JuhuaShow();
			// Parented under WindowParent, so CloseWindowParentAllChildren hides it like the
			// serialized pages.
			AppIconPage = await ViewBaseEx.AddChildEx<SettingPageChangeAppIcon>(WindowParent.transform, "UI/Setting/ChangeAppIcon");
			AppIconPage.InitAppIconManager(ShowWarningWindowByWindowPage);
			JinxCommonPopup.JuhuaHide();
		}
		ShowPage(AppIconPage.gameObject, gameDataService.GetLanguage("ChangeAppIcon_title"));
	}

	public void ShowLanguageList()
	{
		ChangeLanguagePage.GetComponent<LanguageListController>().Inite(ShowWarningWindowByWindowPage);
		ShowPage(ChangeLanguagePage, gameDataService.GetLanguage("LANGUAGE"));
	}

	public void ShowServerList()
	{
		ServerListPage.GetComponent<ServerListController>().CreateServerBtnList(ShowWarningWindowByWindowPage);
		ShowPage(ServerListPage, gameDataService.GetLanguage("NewSettingWindowTittle_ServeLine"));
	}

	public void ShowFeedbackList()
	{
		FeedbackPage.GetComponent<FeedbackListController>().Inite();
		ShowPage(FeedbackPage, gameDataService.GetLanguage("Message_Windows_MessageList_FeedBackButton_Name"));
	}

	public void ClickLogIn()
	{
		SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IniteWindow(UserChooseAccountType.LogIn, ShowWarningWindowByWindowPage, ShowHidePanel);
		ShowPage(SignUpAndLogInPage, gameDataService.GetLanguage("NewSettingWindowTittle_LogIn"));
	}

	public void ClickSignUp()
	{
		SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IniteWindow(UserChooseAccountType.SignIn, ShowWarningWindowByWindowPage, ShowHidePanel);
		ShowPage(SignUpAndLogInPage, gameDataService.GetLanguage("NewSettingWindowTittle_SignUp"));
		if (isInGuide)
		{
			GobjZhuCeBtnGuidePoint.SetActiveEx(_bool: false);
			isInGuide = false;
		}
	}

	/// <summary>
	/// The single entry point for opening a sub-page. It hides all pages and the button panel,
	/// writes the title into the UILabel on the title's first child when a title object is set, and
	/// redirects the back button to ReturnToButtonPage.
	/// </summary>
	private void ShowPage(GameObject NeedShowPage, string TittleString)
	{
		CloseWindowParentAllChildren();
		settingButtonManager.SetActiveEx(isActive: false);
		if (WindowTittle != null)
		{
			WindowTittle.transform.GetChild(0).GetComponent<UILabel>().text = TittleString;
			WindowTittle.SetActive(value: true);
		}
		AlneNorADManager.SetonClickAndBackBth(ReturnToButtonPage);
		// Activated last so the close loop above cannot switch it off when it is itself a child of
		// WindowParent.
		NeedShowPage.SetActive(value: true);
	}

	/// <summary>
	/// Every warning, whichever caller raises it, also plays the same sound at volume 0.6.
	/// </summary>
	private void ShowWarningWindow(string WarningTips1, string WarningTips2, Action CallBack, Action closeWarningWindow, string Languege = "")
	{
		WarningWindow.ShowWarningWindow(WarningTips1, WarningTips2, CallBack, closeWarningWindow, Languege);
		mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
	}

	/// <summary>
	/// Variant for warnings raised from sub-pages: closing the warning points the back button at
	/// ReturnToButtonPage. Warnings from the button panel pass SetAndBackToHideSetting instead.
	/// </summary>
	public void ShowWarningWindowByWindowPage(string WarningTips1, string WarningTips2, Action CallBack, string Languege = "")
	{
		ShowWarningWindow(WarningTips1, WarningTips2, CallBack, delegate
		{
			AlneNorADManager.SetonClickAndBackBth(ReturnToButtonPage);
		}, Languege);
	}

	/// <summary>
	/// Rebuilds the buttons as logged in without checking IsLogIn, then returns to the button
	/// panel.
	/// </summary>
	public void ShowUserInfo()
	{
		IniteSettingButtons(_isLogIn: true);
		ReturnToButtonPage();
	}

	public void UpdateUserInfo(string nickname, string picstring)
	{
		userInfoManager.UpdateUserInfo(nickname, picstring);
	}

	/// <summary>
	/// Reads the stored user JSON, replaces picString with the chosen icon name, then updates the
	/// local display and the equipped icon and sends the edited JSON. For example,
	/// {"nickName":"A","picString":"x"} is sent as {"nickName":"A","picString":"&lt;IconName&gt;"}.
	/// With null or empty user info nothing is changed or sent, but the page still returns to the
	/// buttons.
	/// </summary>
	public void SelectUserIcon(UserIcon _SelectedUserIcon)
	{
		string jinxUserInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();
		if (!string.IsNullOrEmpty(jinxUserInfo))
		{
			JObject jObject = JObject.Parse(jinxUserInfo);
			jObject["picString"] = _SelectedUserIcon.IconName;
			string nickName = jObject["nickName"].ToObject<string>();
			UpdateUserInfo(nickName, _SelectedUserIcon.IconName);
			JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().SetCurEquipedUserIconId(_SelectedUserIcon.IconName);
			JinxHttpClien.SharedJinxHttpClien().UpdateUserInfo(jObject.ToString(), isInSetting: false, null, null);
		}
		ReturnToButtonPage();
	}

	private VwDialogs4ShouGanControl ShouGanWindow;

	/// <summary>
	/// The first call loads the prefab and does the setup inside the load callback; later calls
	/// reuse the stored window. Both paths shift the container off-screen, and OnCloseShouGanWindow
	/// moves it back.
	/// </summary>
	public void ShowShouGanWindow()
	{
		if (ShouGanWindow == null)
		{
			ViewBaseEx.AddChildEx<VwDialogs4ShouGanControl>(base.transform, "UI/ShouGan", delegate(VwDialogs4ShouGanControl obj)
			{
				ShouGanWindow = obj;
				ShouGanWindow.transform.localPosition = Vector3.zero;
				ShouGanWindow.Init();
				MoveOutSettingPage();
				ShouGanWindow.ShowShouGanControl(OnCloseShouGanWindow);
				mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
			});
		}
		else
		{
			MoveOutSettingPage();
			ShouGanWindow.ShowShouGanControl(OnCloseShouGanWindow);
			mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
		}
	}

	private void OnCloseShouGanWindow()
	{
		// Restores the container position and makes the back button close the screen again.
		MoveInSettingPage();
		SetAndBackToHideSetting();
	}

	/// <summary>
	/// Used as the close callback of panel-level popups, so that after they close the back button
	/// closes the settings screen.
	/// </summary>
	private void SetAndBackToHideSetting()
	{
		AlneNorADManager.SetonClickAndBackBth(JinxSettingUIHide);
	}

	private Action CloseSettingCallBack;

	public void SetCloseSettingCallBack(Action callBack)
	{
		CloseSettingCallBack = callBack;
	}

	/// <summary>
	/// Deactivates first and then invokes the callback. With SettingUIManager's callback, this
	/// object is then destroyed and the manager's reference is cleared.
	/// </summary>
	private void JinxSettingUIHide()
	{
		base.gameObject.SetActive(value: false);
		CloseSettingCallBack?.Invoke();
	}

	private void ClickDownloadData()
	{
		string warningTips1 = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_DownLoadData_Tips0");
		// The second line gets the same colour prefix as the log-out warning's second line.
		string warningTips2 = "[FF7878]" + JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_DownLoadData_Tips1");
		ShowWarningWindow(warningTips1, warningTips2, DownLoadDataCallBack, SetAndBackToHideSetting);
	}

	/// <summary>
	/// Shows the busy indicator before the download. Only the failure path is handled here:
	/// DownLoadDataFail hides the indicator and shows the network popup.
	/// </summary>
	private void DownLoadDataCallBack()
	{
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
		GameGate.sharedInstance.DownLoadUserInfo(DownLoadDataFail, false);
	}

	public void DownLoadDataFail()
	{
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
		JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
	}

	private void ShowFilterWarning()
	{
		string openTips = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_OpenLvJing_Tips");
		string closeTips = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_CloseLvJing_Tips");
		// When _OpenLvjing is true the close text is shown, otherwise the open text, so the prompt
		// matches the flip made in ClickFilterCallBack.
		string warningTips = (GameGate.sharedInstance._OpenLvjing() ? closeTips : openTips);
		ShowWarningWindow(warningTips, "", ClickFilterCallBack, SetAndBackToHideSetting);
	}

	private void ClickFilterCallBack()
	{
		// Saves the negation of the current state, so each confirmation flips it once; the scene
		// is reloaded right after saving.
		JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetNeedShowLvJing(!GameGate.sharedInstance._OpenLvjing());
		MgrLoadScene.instance.GoLoadScene(null);
	}

	private void ShowGuideTipsWindows()
	{
		JinxCommonPopup.jinxCommonPopupInstance.ShowGuideTipsPopup(SetAndBackToHideSetting);
	}

	private void ShowCDKEYWindows()
	{
		// The CDKEY window is parented under this object, and its close callback restores the back
		// handler.
		JinxCommonPopup.jinxCommonPopupInstance.ShowCDKEYWindows(SetAndBackToHideSetting, "", base.transform, new Vector3(0f, 0f, -2000f));
	}

	private void ContactUs()
	{
		ShowGuanZhuList();
	}

	private void JumpToSina()
	{
		Application.OpenURL("https://weibo.com/p/0000000000000000/home");
	}

	private void JumpToWeChat()
	{
		Application.OpenURL("https://mp.weixin.qq.com/mp/profile_ext?action=home&__biz=EXAMPLE&scene=110#wechat_redirect");
	}

	private void VisitFaceBookPage()
	{
		Application.OpenURL("https://www.facebook.com/ExampleGamePage");
	}

	public void OnlyClickLogOut()
	{
		string warningTips1 = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_Loginout_Tips0");
		string warningTips2 = "[FF7878]" + JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_Loginout_Tips1");
		ShowWarningWindow(warningTips1, warningTips2, SaveDataAndLogOut, SetAndBackToHideSetting);
	}

	public void ClickLogOut()
	{
		string warningTips1 = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_Loginout_Tips0");
		string warningTips2 = "[FF7878]" + JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_Loginout_Tips1");
		ShowWarningWindow(warningTips1, warningTips2, SaveDataAndLogOut, SetAndBackToHideSetting);
	}

	public void ClickGameCenterLogin()
	{
	}

	private void GameCenterLogin()
	{
		GameGate.sharedInstance.isGameCenter = true;
		LogOut();
	}

	private void ClearThidIDLogOut()
	{
		LogOut();
	}

	/// <summary>
	/// A third-party account signs out of the SDK first and continues in _LogOut through the
	/// callback; without a network only the check-network popup is shown. Other accounts go to
	/// _LogOut directly.
	/// </summary>
	public void LogOut()
	{
		FlurryStatisticsGame.Setting_Btn_Signup_info(1, 0, 1, 0, 0);
		if (SingtonBasics<SDKGameCenter>.sharedInstance.m_isThird)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				SingtonBasics<SDKGameCenter>.sharedInstance.SignOut(_LogOut);
			}
			else
			{
				JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
			}
		}
		else
		{
			_LogOut();
		}
	}

	private void _LogOut()
	{
		// Reachability is checked again here because this method runs both directly and from the
		// SDK sign-out callback.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// The third-party id and the local save are cleared before CFLogOut is called.
			GameGate.sharedInstance.ClearThidID();
			JinxHttpClien.SharedJinxHttpClien().CleanGAMESAVE();
			GameGate.sharedInstance.CFLogOut(true);
		}
		else
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
		}
	}

	private void VivoLogOut()
	{
		_LogOut();
	}

	private void OppoLogOut()
	{
	}

	private void IniteSettingButtons(bool _isLogIn)
	{
		// Handlers are passed by position, so their order must match InitBtn's parameters. This
		// runs on show, from ShowUserInfo and after a successful third-party bind.
		settingButtonManager.InitBtn(_isLogIn, base.gameObject, ContactUs, ShowYingSiWindows, ShowPeiYinList, ShowLanguageList, ShowCDKEYWindows, ShowGuideTipsWindows, ShowShouGanWindow, ShowShiPeiSettingWindow, ShowYinPinSettingWindow, ChangeAppIcon);
	}

	private void ShowYinPinSettingWindow()
	{
		JinxCommonPopup.jinxCommonPopupInstance.ShowYinPinSetting(SetAndBackToHideSetting);
	}

	private void AccountBindThird()
	{
		// Binding is refused with the same popup if an apple, gg or fb binding already exists,
		// checked in that order. Only an unbound account reaches the bind flow.
		JinxUser jinxUser = JinxUser.GetJinxUserByJson(true);
		if (jinxUser.IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(PlatformName.apple)))
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Account_been_bound"));
			return;
		}
		if (jinxUser.IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(PlatformName.gg)))
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Account_been_bound"));
			return;
		}
		if (jinxUser.IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(PlatformName.fb)))
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Account_been_bound"));
			return;
		}
		// The success callback is registered before the bind starts, so completion refreshes the
		// buttons.
		JinxBindThirdController.SetBindThirdSuceesFun(SetBindThirdSuceesCallBack);
		JinxBindThirdController.AccountBindFunction();
	}

	private void AccountBind_Facebook()
	{
		if (JinxUser.GetJinxUserByJson(true).IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(PlatformName.fb)))
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Account_been_bound"));
			return;
		}
		JinxBindThirdController.SetBindThirdSuceesFun(SetBindThirdSuceesCallBack);
		JinxBindThirdController.AccountBind_Facebook();
	}

	private void AccountBind_Google()
	{
		if (JinxUser.GetJinxUserByJson(true).IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(PlatformName.gg)))
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Doris电台提示：我想...你已绑定Google了");
			Debug.Log("没有增加本地化KEY");
		}
		else
		{
			JinxBindThirdController.SetBindThirdSuceesFun(SetBindThirdSuceesCallBack);
			JinxBindThirdController.AccountBind_Google();
		}
	}

	private void AccountBind_Apple()
	{
	}

	private void AccountBind_Email()
	{
	}

	private void SetBindThirdSuceesCallBack()
	{
		// Refreshes the third-party buttons and then rebuilds the whole panel as logged in.
		settingButtonManager.RefreshThirdBth();
		IniteSettingButtons(true);
	}

	public void ShowUserIconWindow()
	{
		// The entry flag is only ever set to true here; the head-icon refresh notification is
		// posted on every call.
		if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetEntryChangeUseIcon())
		{
			JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().SetEntryChangeUseIcon(value: true);
		}
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_HEADICON);
		FlurryStatisticsGame.Setting_Btn_Signup_info(0, 1, 0, 0, 0);
		base.gameObject.SetActive(value: true);
	}

	private void MoveOutSettingPage()
	{
		// Shifts the container along X instead of deactivating it, so its children keep their
		// active state while an overlay is open.
		BrireRel.UIViewEx.SetLocalVector3_X(container.transform, 10000f);
	}

	private void MoveInSettingPage()
	{
		BrireRel.UIViewEx.SetLocalVector3_X(container.transform, 0f);
	}

	private void FAQ()
	{
	}

	private void ChangePassWord()
	{
		SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IniteWindow(UserChooseAccountType.ResetAccount, ShowWarningWindowByWindowPage, ShowHidePanel);
		ShowPage(SignUpAndLogInPage, gameDataService.GetLanguage("SettingUi_WindowTittle_ResetAccount"));
	}

	/// <summary>
	/// Waits 0.5 s and then shows a fixed reward of 100 of type q001. The follow flag is written
	/// only when it is false, so repeated runs leave it true.
	/// </summary>
	private IEnumerable DelayGetFollowUsReward()
	{
		yield return new WaitForSeconds(0.5f);
		JinxReward jinxReward = new JinxReward();
		jinxReward.rewardType = "q001";
		jinxReward.rewardCount = 100;
		if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetISFollowUS())
		{
			JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetISFollowUS(isFollowUS: true);
		}
		chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(jinxReward, null, GetRewardWay.Normal);
	}

	private void ShowYingSiWindows()
	{
		Application.OpenURL(AppConstant.YinSiUrl);
	}

	private void ShowYinSiPopWindowInGame()
	{
		JinxCommonPopup.jinxCommonPopupInstance.ShowGobjYinSiWindow();
	}

	private void StartGuide()
	{
		// Logged-in players have the settings guide marked done without it being shown.
		if (IsLogIn)
		{
			GuideStepInvoker.SetJiangxiaoBaiOver(JiangXiaoBaiXiaoBaiModule.SettingPage);
			return;
		}
		isInGuide = true;
		// The guide callback activates the sign-up marker, and ClickSignUp hides it again.
		GuideStepInvoker.StartGuide(JiangXiaoBaiXiaoBaiModule.SettingPage, 1, null, delegate
		{
			GobjZhuCeBtnGuidePoint.SetActive(value: true);
		}, null, false);
	}

	private void SaveDataAndLogOut()
	{
		JinxHttpClien.SharedJinxHttpClien().SaveUserData(true, true);
	}

	/// <summary>
	/// Adapts the three-argument callback PeiYinListChoose expects, leaving the language argument
	/// at its empty default.
	/// </summary>
	private void ShowWarningWindowForPeiYin(string WarningTips1, string WarningTips2, Action CallBack)
	{
		ShowWarningWindowByWindowPage(WarningTips1, WarningTips2, CallBack);
	}

	public void ShowPeiYinList()
	{
		ChangePeiYinPage.GetComponent<PeiYinListChoose>().Inite(ShowWarningWindowForPeiYin);
		ShowPage(ChangePeiYinPage, gameDataService.GetLanguage("VoiceLanguSet"));
	}

	private void ShowGuanZhuList()
	{
		// The page is activated before ShowGuanZhuWindows runs, so it is already visible when
		// filled.
		ShowPage(ChangeGuanZhuPage, gameDataService.GetLanguage("SettingWindow_Button_FollowUs"));
		ChangeGuanZhuPage.GetComponent<GuanZhuPageListController>().ShowGuanZhuWindows(CanGetReward);
	}

	private void CanGetReward()
	{
	}

	private void ForgetPassWord()
	{
		VisitFaceBookPage();
	}

	/// <summary>
	/// Builds rewards from "type,count" strings. "q001,200" becomes rewardType q001 and rewardCount
	/// 200. The statistics call fires only when the type equals q001.
	/// </summary>
	public void SignUpSuccGetRw(Action callBack)
	{
		void GetRwSetByteFlurry(string RwType, int RwCount)
		{
			if ((RwType.StartsWith("q") || RwType.Equals("yurenbi")) && RwType == "q001")
			{
				FlurryStatisticsGame.Diamond_Get_Way_SettingSignUp(RwCount);
			}
		}
		List<JinxReward> list = new List<JinxReward>();
		string[] rewards = new string[1] { "q001,200" };
		foreach (string text in rewards)
		{
			JinxReward jinxReward = new JinxReward();
			string[] parts = text.Split(',');
			jinxReward.rewardType = parts[0];
			jinxReward.rewardCount = int.Parse(parts[1]);
			list.Add(jinxReward);
			GetRwSetByteFlurry(parts[0], int.Parse(parts[1]));
		}
		// This screen is hidden while the reward page is open; the reward page's close callback
		// runs the caller's callback and then shows this screen again.
		base.gameObject.SetActiveEx(_bool: false);
		chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(list);
		chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(delegate
		{
			callBack?.Invoke();
			base.gameObject.SetActiveEx(_bool: true);
		});
		chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage(null, GetRewardWay.Normal);
	}

	private void ShowShiPeiSettingWindow()
	{
		// The container moves off-screen while the popup is open; the popup's close callback moves
		// it back and restores the back handler.
		MoveOutSettingPage();
		JinxCommonPopup.jinxCommonPopupInstance.ShowShiPeiSettingWindow(delegate
		{
			MoveInSettingPage();
			SetAndBackToHideSetting();
		});
	}

	private void ShowShouShiSettingWindow()
	{
		// Opened through ShowPage like the other sub-pages, so back returns to the button panel.
		ShowPage(ShouShiSettingWindow, gameDataService.GetLanguage("Setting_ButtonName_ShouShi"));
	}
}
