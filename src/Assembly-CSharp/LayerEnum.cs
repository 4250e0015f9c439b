/// <summary>
/// Layers a view may draw on; only NGUI exists.
/// </summary>
public enum LayerEnum
{
    NGUI
}
