/*
 * Marks a guide module done in the save under "JiangXiaoBai_" plus the module name, for example
 * "JiangXiaoBai_SettingPage"; starting a guide step here only runs onShow.
 */
using System;
using PreviewLabs;
using UnityEngine;

public static class GuideStepInvoker
{
    public static void SetJiangxiaoBaiOver(JiangXiaoBaiXiaoBaiModule module)
    {
        SunnyPlayerPrefs.Set("JiangXiaoBai_" + module, true);
    }

    public static void StartGuide(JiangXiaoBaiXiaoBaiModule module, int step, GameObject target, Action onShow, Action onFinish, bool isForce)
    {
        onShow?.Invoke();
    }
}
