/// <summary>
/// The view model shared across screens; LocalViewModel derives from it.
/// </summary>
[System.Serializable]
public class GlobalViewModel
{
}
