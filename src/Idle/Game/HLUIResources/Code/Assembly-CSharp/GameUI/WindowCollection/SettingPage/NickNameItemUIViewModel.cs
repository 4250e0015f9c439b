/*
 * Shows a nickname and the card badge, visible for any state but None.
 */
using UnityEngine;

public class NickNameItemUIViewModel : MonoBehaviour
{
    [SerializeField] private UILabel LabNickName;
    [SerializeField] private GameObject GobjYueKa;

    public void SetNickName(string nickName)
    {
        LabNickName.text = nickName;
    }

    public void SetYueKaStatus(YueKaState state)
    {
        GobjYueKa.SetActive(state != YueKaState.None);
    }
}
