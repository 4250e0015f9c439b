/*
 * Shows a reward list page and, when it closes, grants its diamonds and runs a one-shot close
 * callback. Rewards come from SetJinxDuplicateRewardlist or ChestRwdShowNEW, and ShowRewardPage
 * writes one localized line per reward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class chestPlayingUIManager : MonoBehaviour
{
    public static chestPlayingUIManager chestPlayingUIManagerInstance;

    [SerializeField] private GameObject RewardPage;
    [SerializeField] private UILabel LabRewards;

    /// <summary>
    /// Starts empty, so a show with no rewards shows an empty label.
    /// </summary>
    private List<JinxReward> mRewards = new List<JinxReward>();
    private Action mOnClose;

    private void Awake()
    {
        chestPlayingUIManagerInstance = this;
    }

    public void SetJinxDuplicateRewardlist(List<JinxReward> rewards)
    {
        // Stores the caller's list itself.
        mRewards = rewards;
    }

    public void SetCloseChestPlayingUICallBack(Action onClose)
    {
        mOnClose = onClose;
    }

    public void ShowRewardPage(Action onShow, GetRewardWay way)
    {
        JinxGameDataService lang = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService();
        // For example type "q001" with count 5 reads the language text of "Reward_q001" followed
        // by " x5".
        LabRewards.text = string.Join("\n", mRewards.Select(r => lang.GetLanguage("Reward_" + r.rewardType) + " x" + r.rewardCount));
        RewardPage.SetActive(true);
        onShow?.Invoke();
    }

    public void ChestRwdShowNEW(JinxReward reward, Action onShow, GetRewardWay way)
    {
        SetJinxDuplicateRewardlist(new List<JinxReward> { reward });
        ShowRewardPage(onShow, way);
    }

    /// <summary>Grants what the page shows (q001: diamonds), then calls back.</summary>
    private void CloseRewardPage()
    {
        // Only q001 rewards add diamonds; other types are only shown.
        foreach (JinxReward reward in mRewards.Where(r => r.rewardType == "q001"))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().AddDiamondCount(reward.rewardCount);
        }
        // Reset, so a second close grants nothing.
        mRewards = new List<JinxReward>();
        RewardPage.SetActive(false);
        Action onClose = mOnClose;
        // Cleared before the call, so the close callback runs once.
        mOnClose = null;
        onClose?.Invoke();
    }
}
