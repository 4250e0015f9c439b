/*
 * Fills the icon list's children from the default icon list and turns a picked sprite name back
 * into a UserIcon for the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingPageUserIconListManager : MonoBehaviour
{
    [SerializeField] private GameObject IconList;

    private Action<UserIcon> mOnSelectIcon;

    public void InitUserIconListManager(Action<UserIcon> onSelectIcon, Action moveOutSettingPage, Action moveInSettingPage)
    {
        // Only the selection callback is kept.
        mOnSelectIcon = onSelectIcon;
    }

    public void ShowUserIconList()
    {
        List<string> icons = BrireRel.SingleTon<UserIconConfigService>.ShareSingleTon.GetMorenUserIconList();
        for (int i = 0; i < IconList.transform.childCount; i++)
        {
            GameObject item = IconList.transform.GetChild(i).gameObject;
            // For example six children and four icons show children 0 to 3 and hide 4 and 5; icons
            // beyond the child count are not shown.
            item.SetActive(i < icons.Count);
            if (i < icons.Count)
            {
                item.name = icons[i];
                item.GetComponent<UISprite>().spriteName = icons[i];
            }
        }
    }

    private void SelectIcon(string iconName)
    {
        // The sprite name is looked up in the user icon service and the result passed on.
        mOnSelectIcon?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(iconName));
    }
}
