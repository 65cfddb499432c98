/*
 * Draws a shop screen with Unity's immediate-mode GUI, shows three counters read from static
 * fields on _ScreenMenu, and handles a single purchase. Start loads the textures and fonts and
 * computes layout sizes from the screen width. Update copies the counters whenever they change and
 * runs a short press animation. OnGUI draws the screen and starts that animation by setting
 * _buttonId. When the animation of button 1 ends, Update checks the gold, remembers the choice in
 * selectedid and asks for a popup. SetAccepted then spends the gold. SetText starts a timed
 * message whose fade Update drives through guiop and curtime.
 */
using System;
using UnityEngine;

#pragma warning disable 219

[Serializable]
public class _BulletStore : MonoBehaviour {
	private Texture _exitTexture;

	private Texture _background;

	private Texture _background2;

	private Texture _caption;

	private Texture _downbar;

	private Texture iButton;

	private Texture _but1Tex;

	private Texture _but2Tex;

	private Texture _but3Tex;

	private Font jungle40;

	private int _drawState;

	private Texture _diaTex;

	private Texture _goldTex;

	private Texture _iksirTex;

	private string _goldCount;

	private string _iksirCount;

	private string _diamondCount;

	private int mull;

	private int factor;

	private int goldc;

	private int ixirc;

	private int diac;

	private int infoState;

	private Texture textarea;

	private Font fntInfo;

	private int curtime;

	private int guiop;

	private string text = string.Empty;

	private int type;

	private int _buttonId;

	private int _direction = 1;

	private int _buttonXY;

	private int _but1XY;

	private int _but2XY;

	private int _but3XY;

	private int _but7XY;

	private int i1xy;

	private int i2xy;

	private int i3xy;

	private int selectedid;

	public virtual void Start() {
		_background = (Texture)Resources.Load("shop/bg");
		_background2 = (Texture)Resources.Load("shop/bgbw");
		_caption = (Texture)Resources.Load("shop/bullets/up");
		_downbar = (Texture)Resources.Load("shop/down");
		iButton = (Texture)Resources.Load("shop/info");
		_exitTexture = (Texture)Resources.Load("exit");
		_but1Tex = (Texture)Resources.Load("shop/bullets/10");
		_but2Tex = (Texture)Resources.Load("shop/bullets/21");
		_but3Tex = (Texture)Resources.Load("shop/bullets/31");
		_diaTex = (Texture)Resources.Load("shop/diam");
		_goldTex = (Texture)Resources.Load("shop/gold");
		_iksirTex = (Texture)Resources.Load("shop/ixir");
		textarea = (Texture)Resources.Load("shop/textbg");
		// Screens narrower than 1500 pixels get the smaller pair of fonts.
		if (Screen.width < 1500) {
			jungle40 = (Font)Resources.Load("fonts/jungle21");
			fntInfo = (Font)Resources.Load("fonts/jungle22");
		} else {
			jungle40 = (Font)Resources.Load("fonts/jungle40");
			fntInfo = (Font)Resources.Load("fonts/jungle36");
		}
		goldc = _ScreenMenu.goldCount;
		ixirc = _ScreenMenu.ixirCount;
		diac = _ScreenMenu.diamondCount;
		_goldCount = _IntStringFormat(goldc);
		_iksirCount = _IntStringFormat(ixirc);
		_diamondCount = _IntStringFormat(diac);
		// Integer division happens before multiplying, so a 1280-wide screen gives mull = 20 * 15
		// = 300 and factor = 1280 / 128 = 10.
		mull = Screen.width / 64 * 15;
		factor = Screen.width / 128;
	}

	public virtual void Update() {
		if (infoState == 1) {
			// Until the rounded clock reaches curtime, the alpha climbs by 5 up to 255. After that
			// it drops by 5 to 0, and the box hides on the next frame. From SetText's start of 100
			// it takes 31 frames to reach 255.
			if (!(curtime > Mathf.Round(Time.realtimeSinceStartup))) {
				if (guiop > 0) {
					guiop -= 5;
				} else {
					infoState = 0;
				}
			} else if (guiop < 255) {
				guiop += 5;
			}
		}
		// Polling keeps the shown strings in step with the counters, so a purchase in SetAccepted
		// shows on the next frame.
		if (goldc != _ScreenMenu.goldCount) {
			goldc = _ScreenMenu.goldCount;
			_goldCount = _IntStringFormat(goldc);
		}
		if (ixirc != _ScreenMenu.ixirCount) {
			ixirc = _ScreenMenu.ixirCount;
			_iksirCount = _IntStringFormat(ixirc);
		}
		if (diac != _ScreenMenu.diamondCount) {
			diac = _ScreenMenu.diamondCount;
			_diamondCount = _IntStringFormat(diac);
		}
		// The press offset runs 0, -2, -4, -6 and back to -2, 0, one step per frame. Because it
		// moves in steps of 2 from 0, the exact checks against -6 and 0 are always hit.
		if (_buttonId > 0) {
			switch (_direction) {
			case 1:
				if (_buttonXY > -6) {
					_buttonXY -= 2;
				}
				if (_buttonXY == -6) {
					_direction = -1;
				}
				break;
			case -1:
				if (_buttonXY < 0) {
					_buttonXY += 2;
				}
				break;
			}
			switch (_buttonId) {
			case 1:
				_but1XY = _buttonXY;
				// Zero is only reached on the way back, since the first frame has already moved
				// the offset to -2 before this switch runs.
				if (_buttonXY == 0) {
					// The 1000-gold check here matches the 1000 that SetAccepted later subtracts
					// for selectedid 1.
					if (_ScreenMenu.goldCount >= 1000) {
						selectedid = 1;
						gameObject.SendMessage("SetPopupWindow", 50);
					} else {
						SetText(2);
					}
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 2:
				_but2XY = _buttonXY;
				if (_buttonXY == 0) {
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 3:
				_but3XY = _buttonXY;
				if (_buttonXY == 0) {
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 11:
				i1xy = _buttonXY;
				if (_buttonXY == 0) {
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 21:
				i2xy = _buttonXY;
				if (_buttonXY == 0) {
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 31:
				i3xy = _buttonXY;
				if (_buttonXY == 0) {
					_direction = 1;
					_buttonId = 0;
				}
				break;
			// Case 7 does not reset itself; the shared check below ends the animation after
			// sending the message.
			case 7:
				_but7XY = _buttonXY;
				if (_buttonXY == 0) {
					camera.SendMessage("_SetBulletsBack", 1);
				}
				break;
			}
			// This catches any press that has returned to 0 and was not reset inside its case,
			// such as case 7.
			if (_direction == -1 && _buttonXY == 0) {
				_direction = 1;
				_buttonId = 0;
			}
		}
	}

	public virtual void OnGUI() {
		if (_drawState >= 0) {
			// With no backgrounds, each GUI.Button is an invisible hit area over the texture drawn
			// beneath it.
			GUI.skin.button.normal.background = null;
			GUI.skin.button.active.background = null;
			GUI.skin.button.hover.background = null;
			GUI.color = new Color32(255, 255, 255, 255);
			// Drawing 8 pixels past every edge leaves no gap at the borders.
			GUI.DrawTexture(new Rect(-8, -8, Screen.width + 16, Screen.height + 16), _background);
			GUI.color = new Color32(255, 255, 255, 100);
			GUI.DrawTexture(new Rect(-8, -8, Screen.width + 16, Screen.height + 16), _background2);
			GUI.color = new Color32(255, 255, 255, 255);
			// A negative offset shrinks the texture by the offset and moves it by half of it, so
			// it stays centred. At -6 the image is 6 pixels smaller and 3 pixels further in, while
			// the click rectangle below keeps the full size.
			GUI.DrawTexture(new Rect(Screen.width / 32 * 4 - _but1XY / 2, Screen.height / 2 - Screen.width / 5 + Screen.height / 32 - _but1XY / 2, mull + _but1XY, mull + _but1XY), _but1Tex);
			if (GUI.Button(new Rect(Screen.width / 32 * 4, Screen.height / 2 - Screen.width / 5 + Screen.height / 32, mull, mull), string.Empty)) {
				_buttonId = 1;
			}
			GUI.DrawTexture(new Rect(Screen.width / 64 * 25 - _but2XY / 2, Screen.height / 2 - Screen.width / 5 + Screen.height / 32 - _but2XY / 2, mull + _but2XY, mull + _but2XY), _but2Tex);
			GUI.DrawTexture(new Rect(Screen.width / 32 * 21 - _but3XY / 2, Screen.height / 2 - Screen.width / 5 + Screen.height / 32 - _but3XY / 2, mull + _but3XY, mull + _but3XY), _but3Tex);
			GUI.DrawTexture(new Rect(Screen.width / 16 * 5, -8, Screen.width / 16 * 6, Screen.width / 20), _caption);
			GUI.DrawTexture(new Rect(Screen.width / 4, Screen.height - Screen.width / 20 + 4, Screen.width / 2, Screen.width / 18), _downbar);
			GUI.DrawTexture(new Rect(Screen.width - Screen.width / 14 - _but7XY / 2, Screen.height - Screen.width / 14 - _but7XY / 2, Screen.width / 16 + _but7XY, Screen.width / 16 + _but7XY), _exitTexture);
			if (GUI.Button(new Rect(Screen.width - Screen.width / 14, Screen.height - Screen.width / 14, Screen.width / 16, Screen.width / 16), string.Empty)) {
				_buttonId = 7;
				SendMessage("_PlayButtonSound");
			}
			GUI.skin.label.font = jungle40;
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.skin.label.normal.textColor = new Color(1, 0.4f, 0);
			// The counters and their icons sit at multiples of factor on either side of the screen
			// centre, so the row scales with the screen width.
			GUI.Label(new Rect(Screen.width / 2 - factor * 28, Screen.height - Screen.width / 24, Screen.width / 10, Screen.width / 20), _diamondCount);
			GUI.DrawTexture(new Rect(Screen.width / 2 - factor * 15, Screen.height - Screen.width / 30, Screen.width / 32, Screen.width / 32), _diaTex);
			GUI.Label(new Rect(Screen.width / 2 - factor * 13, Screen.height - Screen.width / 24, Screen.width / 8, Screen.width / 20), _goldCount);
			GUI.DrawTexture(new Rect(Screen.width / 2 + factor * 3, Screen.height - Screen.width / 30, Screen.width / 32, Screen.width / 32), _goldTex);
			GUI.Label(new Rect(Screen.width / 2 + factor * 4, Screen.height - Screen.width / 24, Screen.width / 8, Screen.width / 20), _iksirCount);
			GUI.DrawTexture(new Rect(Screen.width / 2 + factor * 20, Screen.height - Screen.width / 28, Screen.width / 32, Screen.width / 32), _iksirTex);
			if (infoState == 1) {
				// guiop stays between 0 and 255 in steps of 5, so the cast to byte never wraps.
				GUI.color = new Color32(255, 255, 255, (byte)guiop);
				GUI.BeginGroup(new Rect(Screen.width / 16 * 5, Screen.height / 2 - Screen.width / 16, Screen.width / 16 * 6, Screen.width / 16 * 2));
				GUI.DrawTexture(new Rect(0, 0, Screen.width / 16 * 6, Screen.width / 16 * 2), textarea);
				GUI.skin.label.font = fntInfo;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				GUI.skin.label.normal.textColor = Color.black;
				// The black copy shifted by 2 pixels works as a shadow under the coloured copy
				// drawn after it.
				GUI.Label(new Rect(2, 2, Screen.width / 16 * 6, Screen.width / 16 * 2), text.ToUpper());
				// Type 1 shows in green and every other type in red.
				if (type == 1) {
					GUI.skin.label.normal.textColor = new Color(0.1f, 0.55f, 0);
				} else {
					GUI.skin.label.normal.textColor = new Color(0.85f, 0, 0);
				}
				GUI.Label(new Rect(0, 0, Screen.width / 16 * 6, Screen.width / 16 * 2), text.ToUpper());
				GUI.EndGroup();
			}
		}
	}

	/// <summary>
	/// Splits the decimal digits into groups of three, separated by spaces. For 1234567 the length
	/// is 7, groups is 2 and remainder is 1, which gives "1 234 567". For 123456 the remainder is
	/// 0, so the leading space is trimmed to give "123 456".
	/// </summary>
	private string _IntStringFormat(int _number) {
		var theStr = string.Empty;
		string number = string.Empty + _number;
		var groups = number.Length / 3;
		var remainder = number.Length - 3 * groups;
		theStr = string.Empty + number.Substring(0, remainder);
		for(int i = 0; i < groups; i++) {
			theStr = theStr + " " + number.Substring(remainder + i * 3, 3);
		}
		return theStr.TrimStart();
	}

	/// <summary>
	/// For any type other than 1 or 2, the previous text is kept, but the box is still shown.
	/// </summary>
	public virtual void SetText(int _type) {
		type = _type;
		if (type == 1) {
			text = " Taken";
		} else if (type == 2) {
			text = "Not enough gold.";
		}
		infoState = 1;
		// Update compares curtime with the rounded clock, so the message holds for about 1.5 to
		// 2.5 seconds before it starts to fade.
		curtime = (int)(Mathf.Round(Time.realtimeSinceStartup) + 2);
		guiop = 100;
	}

	/// <summary>
	/// Only selectedid 1 is handled. It subtracts 1000 gold, saves the new total under "Golds" and
	/// adds 50 to bulletCount.
	/// </summary>
	public virtual void SetAccepted() {
		switch (selectedid) {
		case 1:
			_ScreenMenu.goldCount -= 1000;
			PlayerPrefs.SetInt("Golds", _ScreenMenu.goldCount);
			_ScreenMenu.bulletCount += 50;
			SendMessage("PlayMoveSound", 3);
			// PlayerPrefs.GetInt returns 0 when the key is missing, so this branch also runs when
			// "edu" was never stored.
			if (PlayerPrefs.GetInt("edu") == 0) {
				Camera.mainCamera.SendMessage("SetCodes", 2);
				SendMessage("_SetBulletsBack", 1);
			}
			break;
		}
	}

	public virtual void Main() {
	}
}
