using System;
using UnityEngine;

/// <summary>
/// First-run screen: village name plus a flag chosen from a scrolling list, saved to PlayerPrefs
/// when OK finishes animating.
/// </summary>
[Serializable]
public class CreateUserScreen : MonoBehaviour
{

	private Texture _background;
	private Texture _buttonBackG;
	private Texture textarea;
	private Texture _but1Tex;
	private Texture[] flags;
	private Font jungle28;
	private Font doctor32;
	private int mull;
	private string _playerName;
	private string username;
	private string email;
	private int countryid;
	private int flagstate;
	private int touchstate;
	private int texty;
	private int textx;
	private int curry;
	private int limit;
	private int minew;
	private int _buttonId;
	private int _direction;
	private int _buttonXY;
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
		// Index into this array matches the flag resource "flags/<index>", so order and length
		// must stay in step with those textures.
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

	public virtual void  Start()
	{
		_background = (Texture)Resources.Load("MenuScenes/trans");
		_buttonBackG = (Texture)Resources.Load("MenuScenes/settings/blueback");
		textarea = (Texture)Resources.Load("MenuScenes/message/textarea");
		_but1Tex = (Texture)Resources.Load("MenuScenes/message/ok");
		// Larger fonts on screens at least 1500 px wide.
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
		// mull is a sixteenth of screen width, e.g. 1280 gives 80.
		mull = checked((int)(Screen.width / 16));
		flags = new Texture2D[((Array)nationcode).Length];
		int i = 0;
		checked
		{
			int num = (int)(((Array)nationcode).Length - 1);
			if (i <= num)
			{
				do
				{
					flags[i] = (Texture)Resources.Load("flags/" + i);
					i++;
				}
				while (i <= num);
			}
			// Default selection is index 148; it must stay below nationcode.Length.
			countryid = (int)148;
		}
	}

	public virtual void  Update()
	{
		if (flagstate == 1 && ((Array)Input.touches).Length > 0)
		{
			if (Input.touches[0].phase == TouchPhase.Moved)
			{
				touchstate = (int)1;
				// Dragging up by 1 px scrolls by -6, giving an inverted, amplified scroll.
				curry += (int)(0f - Input.touches[0].deltaPosition.y * 6f);
			}
			else if (Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
			{
				touchstate = (int)2;
			}
		}
		checked
		{
			// Inertia: each frame an eighth, quarter or half of the remaining momentum is applied
			// until within ±2, then it stops.
			if (touchstate > 0)
			{
				if (curry > 0)
				{
					if (curry > 8)
					{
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
						curry = (int)0;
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
						curry = (int)0;
					}
				}
			}
			// Past the top (more than width/64) or below 150 rows of width/32, momentum is set to
			// pull the list back.
			if (texty > (int)(Screen.width / 64))
			{
				curry = -(texty - (int)(Screen.width / 64));
			}
			else if (texty < -(int)(Screen.width / 32 * 150))
			{
				curry = -(texty + (int)(Screen.width / 32 * 150));
			}
		}
		if (_buttonId > 0)
		{
			checked
			{
				int direction = _direction;
				if (direction == 1)
				{
					// Press animation shrinks the button 2 px per frame to -8, then grows it back
					// to 0.
					if (_buttonXY > -8)
					{
						_buttonXY -= (int)2;
					}
					if (_buttonXY == -(int)8)
					{
						_direction = (int)(0 - 1);
					}
				}
				else if (direction == -(int)1 && _buttonXY < 0)
				{
					_buttonXY += (int)2;
				}
				int buttonId = _buttonId;
				if (buttonId == 1)
				{
					_but1XY = (int)_buttonXY;
					// Saving happens only when the animation returns to 0, and only with a
					// non-empty name; otherwise the screen stays open.
					if (_buttonXY == 0)
					{
						_direction = (int)1;
						_buttonId = (int)0;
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

	public virtual void  OnGUI()
	{
		// Background is oversized by 60 px on each side to cover the edges.
		GUI.DrawTexture(new Rect((float)(-(int)60), (float)(-(int)60), (float)checked((Screen.width + (int)120)), (float)checked((Screen.height + (int)120))), _background);
		int num = checked(checked((Screen.width - _buttonBackG.width * 3) / 2));
		int num2 = checked(checked((Screen.height - _buttonBackG.height * 2) / 2));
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
			// Layout is derived from screen width, e.g. 1280 wide gives a 720x400 panel.
			GUI.BeginGroup(new Rect((float)(Screen.width / 32 * 7), (float)(Screen.height / 2 - Screen.width / 16 * 5 / 2), (float)(Screen.width / 16 * 9), (float)(Screen.width / 16 * 5)));
			GUI.DrawTexture(new Rect((float)0, (float)0, (float)(Screen.width / 16 * 9), (float)(Screen.width / 16 * 5)), textarea);
			GUI.DrawTexture(new Rect((float)0, (float)0, (float)(Screen.width / 16 * 9), (float)(Screen.width / 16 * 5)), textarea);
			// The texture grows as _but1XY goes negative; subtracting half keeps it centred on the
			// fixed button rect.
			GUI.DrawTexture(new Rect((float)(Screen.width / 32 * 9 - Screen.width / 16 - _but1XY / 2), (float)(Screen.width / 4 - Screen.width / 64 - _but1XY / 2), (float)(Screen.width / 8 + _but1XY), (float)(Screen.width / 16 + _but1XY)), _but1Tex);
			if (GUI.Button(new Rect((float)(Screen.width / 32 * 9 - Screen.width / 16), (float)(Screen.width / 4 - Screen.width / 64), (float)(Screen.width / 8), (float)(Screen.width / 16)), string.Empty))
			{
				_buttonId = (int)1;
				SendMessage("_PlayButtonSound");
			}
			GUI.skin.label.normal.textColor = Color.black;
			// Drawn twice, black offset by 2 px then orange, for a shadow.
			GUI.Label(new Rect((float)(Screen.width / 32 * 9 - Screen.width / 4 + 2), (float)(Screen.width / 32 + 2), (float)(Screen.width / 2), (float)(Screen.width / 24)), "VILLAGE NAME");
			GUI.skin.label.normal.textColor = new Color(1f, 0.5f, 0f);
			GUI.Label(new Rect((float)(Screen.width / 32 * 9 - Screen.width / 4), (float)(Screen.width / 32), (float)(Screen.width / 2), (float)(Screen.width / 24)), "VILLAGE NAME");
			// Text is forced to lower case each frame, capped at 11 characters.
			username = GUI.TextField(new Rect((float)(Screen.width / 32 * 9 - Screen.width / 8), (float)(Screen.width / 16 + Screen.width / 64), (float)(Screen.width / 4), (float)(Screen.width / 24)), username.ToLower(), (int)11);
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.skin.label.normal.textColor = Color.black;
			GUI.Label(new Rect((float)(Screen.width / 32 * 11 + Screen.width / 64 - Screen.width / 4 + 2), (float)(Screen.width / 8 + Screen.width / 64 + 2), (float)(Screen.width / 4), (float)(Screen.width / 16)), "Choose nation ");
			GUI.skin.label.normal.textColor = new Color(1f, 0.5f, 0f);
			GUI.Label(new Rect((float)(Screen.width / 32 * 11 + Screen.width / 64 - Screen.width / 4), (float)(Screen.width / 8 + Screen.width / 64), (float)(Screen.width / 4), (float)(Screen.width / 16)), "Choose nation ");
			GUI.DrawTexture(new Rect((float)(Screen.width / 32 * 12), (float)(Screen.width / 8 + Screen.width / 32), (float)(Screen.width / 32), (float)(Screen.width / 32)), flags[countryid]);
			// Tapping the flag toggles the picker open or shut.
			if (GUI.Button(new Rect((float)(Screen.width / 32 * 11), (float)(Screen.width / 8 + Screen.width / 32), (float)(Screen.width / 12), (float)(Screen.width / 16)), string.Empty))
			{
				if (flagstate == 0)
				{
					flagstate = (int)1;
				}
				else
				{
					flagstate = (int)0;
				}
			}
			if (flagstate == 1)
			{
				GUI.BeginGroup(new Rect((float)(Screen.width / 32 * 16 - Screen.width / 64), (float)(Screen.width / 64), (float)(Screen.width / 32 + Screen.width / 64), (float)(Screen.width / 32 * 9)));
				GUI.Box(new Rect((float)0, (float)0, (float)(Screen.width / 32 + Screen.width / 64), (float)(Screen.width / 32 * 9)), string.Empty);
				int num3 = (int)0;
				int num4 = (int)(((Array)flags).Length - 1);
				if (num3 <= num4)
				{
					do
					{
						// Rows are width/32 apart, offset by the scroll value texty.
						GUI.DrawTexture(new Rect((float)(Screen.width / 128), (float)(Screen.width / 32 * num3 + texty), (float)(Screen.width / 32), (float)(Screen.width / 32)), flags[num3]);
						if (GUI.Button(new Rect((float)(Screen.width / 128), (float)(Screen.width / 32 * num3 + texty), (float)(Screen.width / 32), (float)(Screen.width / 32)), string.Empty))
						{
							countryid = (int)num3;
							flagstate = (int)0;
						}
						num3++;
					}
					while (num3 <= num4);
				}
				GUI.EndGroup();
			}
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Returns true when any '@' is present; empty input returns false.
	/// </summary>
	private bool isValidMail(string text)
	{
		checked
		{
			int num = (int)0;
			while (true)
			{
				if (num >= text.Length)
				{
					return false;
				}
				string text2 = text.Substring(num, (int)1);
				text2 = text2.ToLower();
				if (text2.Equals("@"))
				{
					break;
				}
				num++;
			}
			return true;
		}
	}
}
