/*
 * Shows a panel where the player types a village name and picks a nation flag, then stores both in
 * PlayerPrefs. OnGUI draws the panel, records an OK press in _buttonId and opens or closes a
 * scrolling flag list. Update plays the OK press animation and scrolls the open list by touch.
 * When the animation ends and the name is not empty, Update saves the name under "Hunter" and the
 * chosen nation code under "cc", then sends CreateUserClosed. Start must run before the first
 * OnGUI, because OnGUI indexes flags, which Start fills.
 */
using System;
using UnityEngine;

[Serializable]
public class CreateUserScreen : MonoBehaviour
{

	private Texture _background;
	private Texture textarea;
	private Texture _but1Tex;
	private Texture[] flags;
	private Font jungle28;
	private Font doctor32;
	private int mull;
	/// <summary>
	/// Filled from PlayerPrefs key "Hunter" in Start; the name the player edits and saves is
	/// username.
	/// </summary>
	private string _playerName;
	private string username;
	private string email;
	private int countryid;
	private int flagstate;
	/// <summary>
	/// Set to 1 while a finger drags the open flag list and to 2 when it lifts. Either value lets
	/// Update ease the list.
	/// </summary>
	private int touchstate;
	/// <summary>
	/// Vertical pixel offset of the flag list, added to each flag's row position in OnGUI.
	/// </summary>
	private int texty;
	private int textx;
	/// <summary>
	/// Scroll distance still to apply to texty. Update consumes a share of it each frame, so the
	/// list glides instead of jumping.
	/// </summary>
	private int curry;
	private int limit;
	private int minew;
	/// <summary>
	/// Which button is animating: 1 is OK, 0 is none.
	/// </summary>
	private int _buttonId;
	/// <summary>
	/// 1 while _buttonXY shrinks toward -8, -1 while it grows back toward 0.
	/// </summary>
	private int _direction;
	private int _buttonXY;
	/// <summary>
	/// Pixel size change applied to the OK texture, copied from _buttonXY while the OK animation
	/// runs.
	/// </summary>
	private int _but1XY;
	private int _but2XY;
	private float _touchDeltaPosX;
	private int _scrollPosX;
	private string[] nationcode;

	public CreateUserScreen()
	{
		_playerName = string.Empty;
		username = string.Empty;
		email = string.Empty;
		_direction = 1;
		// Nation codes by position. The flag texture at the same index in flags belongs to the
		// code here, and countryid indexes both arrays.
		nationcode = new string[]
		{
			"ABW", "AFG", "AGO", "AIA", "ALB", "AND", "ARE", "ARG", "ARM", "ATA"
			, "AUS", "AUT", "AZE", "BDI", "BEL", "BEN", "BFA", "BGD", "BGR", "BHR"
			, "BHS", "BIH", "BLR", "BLZ", "BMU", "BOL", "BRA", "BRB", "BTN", "BWA"
			, "CAN", "CHE", "CHL", "CHN", "CMR", "COG", "COL", "CRI", "CUB", "CYP"
			, "CZE", "DEU", "DNK", "DZA", "EGY", "ESP", "EST", "FIN", "FJI", "FRA"
			, "FRO", "GBR", "GEO", "GGY", "GHA", "GIB", "GIN", "GLP", "GMB", "GNQ"
			, "GRC", "GRD", "GRL", "GTM", "GUM", "HKG", "HND", "HRV", "HUN", "IND"
			, "IRL", "IRN", "IRQ", "ISL", "ISR", "ITA", "JAM", "JPN", "KAZ", "KEN"
			, "KGZ", "KOR", "KWT", "LBN", "LBR", "LIE", "LUX", "MCO", "MDA", "MDG"
			, "MDV", "MEX", "MLI", "MLT", "MNE", "MOZ", "MWI", "MYS", "NER", "NGA"
			, "NIC", "NLD", "NOR", "NPL", "NZL", "OMN", "PAK", "PAN", "PER", "PHL"
			, "PLW", "PNG", "POL", "PRI", "PRK", "PRT", "PRY", "QAT", "ROU", "RUS"
			, "RWA", "SAU", "SDN", "SEN", "SGP", "SLE", "SLV", "SMR", "SRB", "SUR"
			, "SVK", "SVN", "SWE", "SWZ", "TCD", "TGO", "THA", "TJK", "TKM", "TON"
			, "TTO", "TUN", "TUR", "TWN", "TZA", "UGA", "UKR", "URY", "USA", "UZB"
			, "VNM", "WSM", "YEM", "ZAF", "ZMB", "ZWE"
		};
	}

	/// <summary>
	/// Loads the panel textures and picks larger fonts when the screen is at least 1500 pixels
	/// wide. Restores the saved name, loads one flag texture per nation code, and selects a default
	/// country index.
	/// </summary>
	public virtual void  Start()
	{
		_background = (Texture)Resources.Load("MenuScenes/trans");
		textarea = (Texture)Resources.Load("MenuScenes/message/textarea");
		_but1Tex = (Texture)Resources.Load("MenuScenes/message/ok");
		if (Screen.width < 1500)
		{
			jungle28 = (Font)Resources.Load("fonts/jungle28");
			doctor32 = (Font)Resources.Load("fonts/doctor44");
		}
		else
		{
			jungle28 = (Font)Resources.Load("fonts/jungle40");
			doctor32 = (Font)Resources.Load("fonts/Doctor60");
		}
		_playerName = PlayerPrefs.GetString("Hunter");
		mull = checked(Screen.width / 16);
		flags = new Texture2D[nationcode.Length];
		int i = 0;
		checked
		{
			int last = nationcode.Length - 1;
			if (i <= last)
			{
				do
				{
					// Flags are named by index, so flags/0 pairs with nationcode[0].
					flags[i] = (Texture)Resources.Load("flags/" + i);
					i++;
				}
				while (i <= last);
			}
			countryid = 148;
		}
	}

	/// <summary>
	/// Touch drags on the open flag list feed curry, which then moves texty with easing and a pull
	/// back inside the scroll range. Also runs the OK button's shrink and grow animation and saves
	/// when it ends.
	/// </summary>
	public virtual void  Update()
	{
		if (flagstate == 1 && Input.touches.Length > 0)
		{
			if (Input.touches[0].phase == TouchPhase.Moved)
			{
				touchstate = 1;
				// Dragging up gives a negative curry, and the list moves up. Each pixel of finger
				// movement asks for six pixels of scroll.
				curry += (int)(0f - Input.touches[0].deltaPosition.y * 6f);
			}
			else if (Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
			{
				touchstate = 2;
			}
		}
		checked
		{
			if (touchstate > 0)
			{
				if (curry > 0)
				{
					if (curry > 8)
					{
						// Moves texty by an eighth of what remains. Example: curry 80 adds 10 to
						// texty and leaves 70. Smaller remainders use a quarter, then a half, and
						// a remainder of 2 or less is dropped.
						texty += curry / 8;
						curry -= curry / 8;
					}
					else if (curry > 4)
					{
						texty += curry / 4;
						curry -= curry / 4;
					}
					else if (curry > 2)
					{
						texty += curry / 2;
						curry -= curry / 2;
					}
					else
					{
						curry = 0;
					}
				}
				else if (curry < 0)
				{
					if (curry < -8)
					{
						texty += curry / 8;
						curry -= curry / 8;
					}
					else if (curry < -4)
					{
						texty += curry / 4;
						curry -= curry / 4;
					}
					else if (curry < -2)
					{
						texty += curry / 2;
						curry -= curry / 2;
					}
					else
					{
						curry = 0;
					}
				}
			}
			// Past the top limit of width/64, or past the bottom limit of 150 flag rows up, curry
			// is set to the distance back to that limit. The easing above then pulls the list
			// back.
			if (texty > Screen.width / 64)
			{
				curry = -(texty - Screen.width / 64);
			}
			else if (texty < -(Screen.width / 32 * 150))
			{
				curry = -(texty + Screen.width / 32 * 150);
			}
		}
		if (_buttonId > 0)
		{
			checked
			{
				if (_direction == 1)
				{
					if (_buttonXY > -8)
					{
						_buttonXY -= 2;
					}
					// Steps run 0, -2, -4, -6, -8 and then back to 0, eight frames in all. The
					// zero test below cannot fire on the first frame, because _buttonXY is already
					// -2 by then.
					if (_buttonXY == -8)
					{
						_direction = -1;
					}
				}
				else if (_direction == -1 && _buttonXY < 0)
				{
					_buttonXY += 2;
				}
				if (_buttonId == 1)
				{
					_but1XY = _buttonXY;
					if (_buttonXY == 0)
					{
						_direction = 1;
						_buttonId = 0;
						// With an empty name the animation ends and nothing is saved or sent.
						if (username.Length > 0)
						{
							PlayerPrefs.SetString("Hunter", username);
							PlayerPrefs.SetString("cc", nationcode[countryid]);
							SendMessage("CreateUserClosed");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws a dimming background and a centred panel sized from Screen.width. The panel holds the
	/// OK button, a name field and the current flag, plus the flag list when flagstate is 1. Every
	/// rect scales with the screen width.
	/// </summary>
	public virtual void  OnGUI()
	{
		// Drawn 60 pixels past each screen edge so the whole screen stays covered.
		GUI.DrawTexture(new Rect(-60, -60, checked(Screen.width + 120), checked(Screen.height + 120)), _background);
		GUI.skin.button.normal.background = null;
		GUI.skin.button.active.background = null;
		GUI.skin.button.hover.background = null;
		GUI.skin.textField.font = doctor32;
		GUI.skin.label.font = jungle28;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
		checked
		{
			GUI.BeginGroup(new Rect(Screen.width / 32 * 7, Screen.height / 2 - Screen.width / 16 * 5 / 2, Screen.width / 16 * 9, Screen.width / 16 * 5));
			GUI.DrawTexture(new Rect(0, 0, Screen.width / 16 * 9, Screen.width / 16 * 5), textarea);
			GUI.DrawTexture(new Rect(0, 0, Screen.width / 16 * 9, Screen.width / 16 * 5), textarea);
			// _but1XY is 0 or negative here, so the texture shrinks by up to 8 pixels. Half of
			// that goes to each side, which keeps it centred on the button rect below.
			GUI.DrawTexture(new Rect(Screen.width / 32 * 9 - Screen.width / 16 - _but1XY / 2, Screen.width / 4 - Screen.width / 64 - _but1XY / 2, Screen.width / 8 + _but1XY, Screen.width / 16 + _but1XY), _but1Tex);
			// An invisible button over the OK texture. Pressing it only starts the animation in
			// Update; saving happens when that ends.
			if (GUI.Button(new Rect(Screen.width / 32 * 9 - Screen.width / 16, Screen.width / 4 - Screen.width / 64, Screen.width / 8, Screen.width / 16), string.Empty))
			{
				_buttonId = 1;
				SendMessage("_PlayButtonSound");
			}
			GUI.skin.label.normal.textColor = Color.black;
			// Each label is drawn twice, first in black shifted 2 pixels, then in orange, giving a
			// drop shadow.
			GUI.Label(new Rect(Screen.width / 32 * 9 - Screen.width / 4 + 2, Screen.width / 32 + 2, Screen.width / 2, Screen.width / 24), "VILLAGE NAME");
			GUI.skin.label.normal.textColor = new Color(1f, 0.5f, 0f);
			GUI.Label(new Rect(Screen.width / 32 * 9 - Screen.width / 4, Screen.width / 32, Screen.width / 2, Screen.width / 24), "VILLAGE NAME");
			// Whatever is typed is stored in lowercase, at most 11 characters.
			username = GUI.TextField(new Rect(Screen.width / 32 * 9 - Screen.width / 8, Screen.width / 16 + Screen.width / 64, Screen.width / 4, Screen.width / 24), username.ToLower(), 11);
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.skin.label.normal.textColor = Color.black;
			GUI.Label(new Rect(Screen.width / 32 * 11 + Screen.width / 64 - Screen.width / 4 + 2, Screen.width / 8 + Screen.width / 64 + 2, Screen.width / 4, Screen.width / 16), "Choose nation ");
			GUI.skin.label.normal.textColor = new Color(1f, 0.5f, 0f);
			GUI.Label(new Rect(Screen.width / 32 * 11 + Screen.width / 64 - Screen.width / 4, Screen.width / 8 + Screen.width / 64, Screen.width / 4, Screen.width / 16), "Choose nation ");
			GUI.DrawTexture(new Rect(Screen.width / 32 * 12, Screen.width / 8 + Screen.width / 32, Screen.width / 32, Screen.width / 32), flags[countryid]);
			// A transparent button over the "Choose nation" area opens or closes the flag list.
			if (GUI.Button(new Rect(Screen.width / 32 * 11, Screen.width / 8 + Screen.width / 32, Screen.width / 12, Screen.width / 16), string.Empty))
			{
				if (flagstate == 0)
				{
					flagstate = 1;
				}
				else
				{
					flagstate = 0;
				}
			}
			if (flagstate == 1)
			{
				// This group clips the list to a strip nine flags tall, so flags scrolled out by
				// texty are hidden.
				GUI.BeginGroup(new Rect(Screen.width / 32 * 16 - Screen.width / 64, Screen.width / 64, Screen.width / 32 + Screen.width / 64, Screen.width / 32 * 9));
				GUI.Box(new Rect(0, 0, Screen.width / 32 + Screen.width / 64, Screen.width / 32 * 9), string.Empty);
				int i = 0;
				int last = flags.Length - 1;
				if (i <= last)
				{
					do
					{
						// Row i sits i flag heights down, shifted by texty. Tapping a flag selects
						// it and closes the list.
						GUI.DrawTexture(new Rect(Screen.width / 128, Screen.width / 32 * i + texty, Screen.width / 32, Screen.width / 32), flags[i]);
						if (GUI.Button(new Rect(Screen.width / 128, Screen.width / 32 * i + texty, Screen.width / 32, Screen.width / 32), string.Empty))
						{
							countryid = i;
							flagstate = 0;
						}
						i++;
					}
					while (i <= last);
				}
				GUI.EndGroup();
			}
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Returns true as soon as a character equals "@", and false when no "@" is found, including
	/// for an empty string.
	/// </summary>
	private bool isValidMail(string text)
	{
		checked
		{
			int i = 0;
			while (true)
			{
				if (i >= text.Length)
				{
					return false;
				}
				string character = text.Substring(i, 1);
				character = character.ToLower();
				if (character.Equals("@"))
				{
					break;
				}
				i++;
			}
			return true;
		}
	}
}
