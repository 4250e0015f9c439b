using UnityEngine;

/// <summary>A button whose tap calls the method onClickName on its target.</summary>
public class MyButton : MonoBehaviour
{
    public string onClickName;
    public GameObject target;

    private void OnClick()
    {
        target.SendMessage(onClickName);
    }
}
