/// <summary>
/// Subclass of GlobalViewModel that adds no state or behaviour of its own.
/// </summary>
[System.Serializable]
public class LocalViewModel : GlobalViewModel
{
	public LocalViewModel()
	{
	}
}
