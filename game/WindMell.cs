/// <summary>
/// The windmill: a MineZone under the key letter W, with the name "Wind Mell", the textures in
/// sources/wind and the grid code 3.
/// </summary>
[System.Serializable]
public class WindMell : MineZone
{
	public WindMell()
	{
		_letter = "W";
		_title = "Wind Mell";
		_folder = "wind";
		_code = "3";
	}
}
