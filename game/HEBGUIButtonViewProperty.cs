/// <summary>
/// The settings a HEBGUIButtonModel carries in its Properties field.
/// </summary>
[System.Serializable]
public class HEBGUIButtonViewProperty
{
}
