/*
 * Sets the icon sprite from UserIcon.IconName and shows the card badge for any state but None.
 */
using UnityEngine;

public class UserIconUIViewModel : MonoBehaviour
{
    [SerializeField] private UISprite SprUserIcon;
    [SerializeField] private GameObject GobjYueKa;

    public void SetUserIcon(UserIcon userIcon)
    {
        SprUserIcon.spriteName = userIcon.IconName;
    }

    public void SetYueKaStatus(YueKaState state, bool isShowEffect, LayerEnum layer)
    {
        GobjYueKa.SetActive(state != YueKaState.None);
    }
}
