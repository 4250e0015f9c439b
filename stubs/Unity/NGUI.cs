// Stand-in for NGUI's widgets: what the game sets on labels, sprites and inputs, kept for the Player's "show".

using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color32 color = new Color32(255, 255, 255, 255);
}

public class UILabel : UIWidget
{
    public string text = "";
    public Font trueTypeFont;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, Password }

    public string value = "";
    public InputType inputType;
    public UILabel label;

    public void UpdateLabel()
    {
        if (label != null) label.text = inputType == InputType.Password ? new string('*', value.Length) : value;
    }
}
