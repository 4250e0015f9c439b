/*
 * Loads the settings container prefab under this object, links its close event back here, and
 * destroys it on close. Start and OnDestroy publish and clear the static instance. Show runs the
 * caller's open callback only after the async load, and hide runs the stored close callback once.
 */
using System;
using dataconfig;
using HedgehogTeam.EasyTouch;
using Newtonsoft.Json.Linq;
using BrireRel;
using UnityEngine;

public class SettingUIManager : MonoBehaviour
{
	private SettingUiController _settingUiController;

	public static SettingUIManager ShareSettingUIManager;

	private Action mOnCloseWindow;

	private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

	private void Start()
	{
		ShareSettingUIManager = this;
	}

	private void OnDestroy()
	{
		ShareSettingUIManager = null;
	}

	public SettingUiController GetSettingUiController()
	{
		return _settingUiController;
	}

	/// <summary>
	/// Because this is async void, the caller is not awaited; onShowWindow is what signals that
	/// loading has finished.
	/// </summary>
	public async void JinxSettingUIShow(Action onShowWindow, Action onCloseWindow)
	{
		JinxCommonPopup.JuhuaShow();
		_settingUiController = await ViewBaseEx.AddChildEx<SettingUiController>(base.transform, "UI/Setting/SettingContainer_new");
		_settingUiController.SetCloseSettingCallBack(JinxSettingUIHide);
		JinxCommonPopup.JuhuaHide();
		onShowWindow?.Invoke();
		mOnCloseWindow = onCloseWindow;
		_settingUiController.JinxSettingUIShow();
	}

	private void JinxSettingUIHide()
	{
		if (mOnCloseWindow != null)
		{
			mOnCloseWindow();
			mOnCloseWindow = null;
		}
		UnityEngine.Object.Destroy(_settingUiController.gameObject);
		_settingUiController = null;
	}
}
