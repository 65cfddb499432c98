/// <summary>
/// The windmill: a MineZone under the key letter W, with the name "Wind Mell" and the textures in
/// sources/wind.
/// </summary>
[System.Serializable]
public class WindMell : MineZone
{
	public WindMell()
	{
		_letter = "W";
		_title = "Wind Mell";
		_folder = "wind";
	}
}
