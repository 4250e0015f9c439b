/*
 * Gender picker: Inite starts from None or the saved gender, ChooseGender updates the shown label,
 * and ConfirmGender saves the choice only when IsUseSave was set, then calls back.
 */
using System;
using UnityEngine;

public class SettingJinxGenderPage : MonoBehaviour
{
    [SerializeField] private UILabel LabGender;

    private bool mIsUseSave;
    private Action mOnConfirm;
    private JinxGender mGender;

    private GameStatisticsServiceImpl Statistics => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();

    public void Inite(bool IsUseSave, bool UseDefaultATO, Action onConfirm)
    {
        mIsUseSave = IsUseSave;
        mOnConfirm = onConfirm;
        mGender = UseDefaultATO ? JinxGender.None : Statistics.GetPlayerGender();
        ShowGender();
    }

    private void ChooseGender(JinxGender gender)
    {
        mGender = gender;
        ShowGender();
    }

    private void ConfirmGender()
    {
        if (mIsUseSave)
        {
            Statistics.SetPlayerGender(mGender);
        }
        mOnConfirm?.Invoke();
    }

    private void ShowGender()
    {
        // For example Female reads the language text of "Gender_Female".
        LabGender.text = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Gender_" + mGender);
    }
}
