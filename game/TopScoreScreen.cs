/*
 * Shows the player's saved statistics in a panel with a close button. Start loads the textures and
 * font and reads seven lines from PlayerPrefs once, so values changed later are not shown until
 * Start runs again. OnGUI draws the panel, the shadowed lines and the button. A press sets
 * _buttonId, and Update then animates _buttonXY from 0 to -8 and back in steps of 2; when it
 * reaches 0 again, it sends TopScoreClosed.
 */
using UnityEngine;

/// <summary>
/// This player's saved record: name, cups, level, victories, defeats, kills and bullets spent. The
/// close button sends TopScoreClosed once its press animation ends.
/// </summary>
[System.Serializable]
public class TopScoreScreen : MonoBehaviour
{
	Texture _background;
	Texture _buttonBackG;
	Texture textarea;
	Texture _but1Tex;

	Font _fnt28;

	string[] lines = new string[7];

	int _buttonId;
	int _direction = 1;
	int _buttonXY;
	int _but1XY;

	public void Start()
	{
		_background = Resources.Load("MenuScenes/trans") as Texture;
		_buttonBackG = Resources.Load("MenuScenes/settings/blueback") as Texture;
		textarea = Resources.Load("MenuScenes/message/textarea") as Texture;
		_but1Tex = Resources.Load("exit") as Texture;
		// Screens narrower than 1500 pixels get the smaller font.
		if (Screen.width < 1500)
			_fnt28 = Resources.Load("fonts/jungle22") as Font;
		else
			_fnt28 = Resources.Load("fonts/jungle40") as Font;

		lines[0] = PlayerPrefs.GetString("Hunter");
		lines[1] = "cups : " + PlayerPrefs.GetInt("Cups");
		lines[2] = "level : " + PlayerPrefs.GetInt("Ulevel");
		lines[3] = "victories : " + PlayerPrefs.GetInt("victory");
		lines[4] = "defeats : " + PlayerPrefs.GetInt("defeat");
		lines[5] = "killed alien : " + PlayerPrefs.GetInt("kill");
		lines[6] = "spent bullets : " + PlayerPrefs.GetInt("spent");
	}

	public void Update()
	{
		if (_buttonId > 0)
		{
			switch (_direction)
			{
			case 1:
				if (_buttonXY > -8) _buttonXY -= 2;
				// From a press, the values run -2, -4, -6, -8, then -6, -4, -2, 0, which takes
				// eight Update calls.
				if (_buttonXY == -8) _direction = -1;
				break;
			case -1:
				if (_buttonXY < 0) _buttonXY += 2;
				break;
			}
			_but1XY = _buttonXY;
			// The state is reset before sending, so the next press starts a new animation.
			if (_buttonXY == 0)
			{
				_direction = 1;
				_buttonId = 0;
				SendMessage("TopScoreClosed");
			}
		}
	}

	public void OnGUI()
	{
		// The backdrop overhangs each edge by 60 pixels.
		GUI.DrawTexture(new Rect(-60, -60, Screen.width + 120, Screen.height + 120), _background);
		GUI.DrawTexture(new Rect(Screen.width / 6, Screen.height / 2 - Screen.width / 4, Screen.width / 3 * 2, Screen.width / 2), _buttonBackG);

		// With null backgrounds, the buttons draw nothing themselves; the textures drawn under
		// them supply their look.
		GUI.skin.button.normal.background = null;
		GUI.skin.button.active.background = null;
		GUI.skin.button.hover.background = null;
		GUI.skin.label.font = _fnt28;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;

		// Inside the group, coordinates are measured from the panel's top-left corner.
		GUI.BeginGroup(new Rect(Screen.width / 6, Screen.height / 2 - Screen.width / 4, Screen.width / 3 * 2, Screen.width / 2));
		GUI.DrawTexture(new Rect(Screen.width / 96 * 5, Screen.width / 22, Screen.width / 16 * 9, Screen.width / 16 * 5), textarea);
		for (int i = 0; i < lines.Length; i++)
		{
			// Black copy 2 pixels down and right first, as a shadow under the white text.
			GUI.skin.label.normal.textColor = Color.black;
			// Each line is W/32 tall and starts below the one before it, from W/16 down.
			GUI.Label(new Rect(Screen.width / 8 + 2, Screen.width / 16 + Screen.width / 32 * i + 2, Screen.width / 2, Screen.width / 32), lines[i]);
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width / 8, Screen.width / 16 + Screen.width / 32 * i, Screen.width / 2, Screen.width / 32), lines[i]);
		}
		// A negative _but1XY shrinks the icon while the -_but1XY/2 offsets keep it centred: at -8
		// it is 8 pixels smaller and moved 4 pixels right and down.
		GUI.DrawTexture(new Rect(Screen.width / 16 * 9 - _but1XY / 2, Screen.width / 2 - Screen.width / 8 - _but1XY / 2, Screen.width / 16 + _but1XY, Screen.width / 16 + _but1XY), _but1Tex);
		// The hit area stays fixed while only the drawn icon shrinks.
		if (GUI.Button(new Rect(Screen.width / 16 * 9, Screen.width / 2 - Screen.width / 8, Screen.width / 16, Screen.width / 16), string.Empty))
		{
			_buttonId = 1;
			SendMessage("_PlayButtonSound");
		}
		GUI.EndGroup();
	}
}
