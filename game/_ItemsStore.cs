using System;
using UnityEngine;

[Serializable]
public class _ItemsStore : MonoBehaviour
{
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

	/// <summary>
	/// OnGUI draws the whole screen only while this is zero or more.
	/// </summary>
	private int _drawState;

	private Texture _diaTex;

	private Texture _goldTex;

	private Texture _iksirTex;

	private string _goldCount;

	private string _iksirCount;

	private string _diamondCount;

	/// <summary>
	/// Side length in pixels of each of the three square item tiles. The division happens first, so
	/// at 1280 wide it is 1280 / 64 * 15 = 20 * 15 = 300.
	/// </summary>
	private int mull;

	/// <summary>
	/// Horizontal unit for placing the counter row at the bottom, for example 1280 / 128 = 10.
	/// </summary>
	private int factor;

	private int goldc;

	private int ixirc;

	private int diac;

	private int infoState;

	private Texture textarea;

	private Font fntInfo;

	/// <summary>
	/// Whole second, on the rounded real-time clock, at which the info message stops fading in and
	/// starts fading out.
	/// </summary>
	private int curtime;

	/// <summary>
	/// Alpha of the info box, kept between 0 and 255 by steps of 5 per frame. It starts at 100, so
	/// each step lands on a multiple of 5 and reaches 255 and 0 exactly.
	/// </summary>
	private int guiop;

	private string text = string.Empty;

	private int type;

	private int _buttonId;

	/// <summary>
	/// 1 while the pressed button shrinks, and -1 while it grows back to full size.
	/// </summary>
	private int _direction = 1;

	/// <summary>
	/// Press-animation offset shared by whichever button _buttonId names. Drawn size is the base
	/// size plus this offset, and the position shifts by minus half of it, so negative values
	/// shrink the texture about its centre.
	/// </summary>
	private int _buttonXY;

	private int _but1XY;

	private int _but2XY;

	private int _but3XY;

	private int _but7XY;

	private int i1xy;

	private int i2xy;

	private int i3xy;

	public _ItemsStore()
	{
	}

	public virtual void Start()
	{
		_background = (Texture)Resources.Load("shop/bg");
		_background2 = (Texture)Resources.Load("shop/bgbw");
		_caption = (Texture)Resources.Load("shop/cheats/up");
		_downbar = (Texture)Resources.Load("shop/down");
		iButton = (Texture)Resources.Load("shop/info");
		_exitTexture = (Texture)Resources.Load("exit");
		_but1Tex = (Texture)Resources.Load("shop/cheats/10");
		_but2Tex = (Texture)Resources.Load("shop/cheats/20");
		_but3Tex = (Texture)Resources.Load("shop/cheats/30");
		_diaTex = (Texture)Resources.Load("shop/diam");
		_goldTex = (Texture)Resources.Load("shop/gold");
		_iksirTex = (Texture)Resources.Load("shop/ixir");
		textarea = (Texture)Resources.Load("shop/textbg");
		// Narrower screens get the smaller fonts, so the counters and the message fit in
		// rectangles sized from the screen width.
		if (Screen.width < 1500)
		{
			jungle40 = (Font)Resources.Load("fonts/jungle21");
			fntInfo = (Font)Resources.Load("fonts/jungle22");
		}
		else
		{
			jungle40 = (Font)Resources.Load("fonts/jungle40");
			fntInfo = (Font)Resources.Load("fonts/jungle36");
		}
		// Snapshot of the shared counts. Update compares against these copies so the strings are
		// reformatted only when a count changes.
		goldc = _ScreenMenu.goldCount;
		ixirc = _ScreenMenu.ixirCount;
		diac = _ScreenMenu.diamondCount;
		_goldCount = _IntStringFormat(goldc);
		_iksirCount = _IntStringFormat(ixirc);
		_diamondCount = _IntStringFormat(diac);
		mull = Screen.width / 64 * 15;
		factor = Screen.width / 128;
	}

	public virtual void Update()
	{
		// While the rounded clock is below curtime the box fades in toward 255; after that it
		// fades out by 5 per frame and is hidden once alpha reaches 0. From 255 that takes 51
		// frames.
		if (infoState == 1)
		{
			if (!(curtime > Mathf.Round(Time.realtimeSinceStartup)))
			{
				if (guiop > 0)
				{
					guiop -= 5;
				}
				else
				{
					infoState = 0;
				}
			}
			else if (guiop < 255)
			{
				guiop += 5;
			}
		}
		if (goldc != _ScreenMenu.goldCount)
		{
			goldc = _ScreenMenu.goldCount;
			_goldCount = _IntStringFormat(goldc);
		}
		if (ixirc != _ScreenMenu.ixirCount)
		{
			ixirc = _ScreenMenu.ixirCount;
			_iksirCount = _IntStringFormat(ixirc);
		}
		if (diac != _ScreenMenu.diamondCount)
		{
			diac = _ScreenMenu.diamondCount;
			_diamondCount = _IntStringFormat(diac);
		}
		// One press runs the offset 0, -2, -4, -6, then flips direction and runs -4, -2, 0. It
		// relies on steps of 2 hitting -6 and 0 exactly, and the reset leaves the offset at 0 for
		// the next press.
		if (_buttonId > 0)
		{
			if (_direction == 1)
			{
				if (_buttonXY > -6)
				{
					_buttonXY -= 2;
				}
				if (_buttonXY == -6)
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
				}
			}
			else if (_buttonId == 2)
			{
				_but2XY = _buttonXY;
				if (_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
			}
			else if (_buttonId == 3)
			{
				_but3XY = _buttonXY;
				if (_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
			}
			else if (_buttonId == 11)
			{
				i1xy = _buttonXY;
				if (_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
			}
			else if (_buttonId == 21)
			{
				i2xy = _buttonXY;
				if (_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
			}
			else if (_buttonId == 31)
			{
				i3xy = _buttonXY;
				if (_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
			}
			else if (_buttonId == 7)
			{
				// For the exit button, _SetItemsBack is sent to the camera's object once the
				// animation returns to 0. The check after this chain then ends the press.
				_but7XY = _buttonXY;
				if (_buttonXY == 0)
				{
					camera.SendMessage("_SetItemsBack", 1);
				}
			}
			if (_direction == -1 && _buttonXY == 0)
			{
				_direction = 1;
				_buttonId = 0;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (_drawState >= 0)
		{
			// With the button backgrounds cleared, GUI.Button draws nothing visible and acts only
			// as a click area over the exit texture drawn beneath it.
			GUI.skin.button.normal.background = null;
			GUI.skin.button.active.background = null;
			GUI.skin.button.hover.background = null;
			GUI.color = new Color32(255, 255, 255, 255);
			// Each rectangle extends 8 pixels past every screen edge. The second layer is drawn at
			// alpha 100 over the first.
			GUI.DrawTexture(new Rect(-8f, -8f, Screen.width + 16, Screen.height + 16), _background);
			GUI.color = new Color32(255, 255, 255, 100);
			GUI.DrawTexture(new Rect(-8f, -8f, Screen.width + 16, Screen.height + 16), _background2);
			GUI.color = new Color32(255, 255, 255, 255);
			// The three tiles share one vertical position and differ only in x. Each one takes its
			// own offset from the press animation.
			GUI.DrawTexture(new Rect(Screen.width / 32 * 4 - _but1XY / 2, Screen.height / 2 - Screen.width / 5 + Screen.height / 32 - _but1XY / 2, mull + _but1XY, mull + _but1XY), _but1Tex);
			GUI.DrawTexture(new Rect(Screen.width / 64 * 25 - _but2XY / 2, Screen.height / 2 - Screen.width / 5 + Screen.height / 32 - _but2XY / 2, mull + _but2XY, mull + _but2XY), _but2Tex);
			GUI.DrawTexture(new Rect(Screen.width / 32 * 21 - _but3XY / 2, Screen.height / 2 - Screen.width / 5 + Screen.height / 32 - _but3XY / 2, mull + _but3XY, mull + _but3XY), _but3Tex);
			GUI.DrawTexture(new Rect(Screen.width / 16 * 5, -8f, Screen.width / 16 * 6, Screen.width / 20), _caption);
			GUI.DrawTexture(new Rect(Screen.width / 4, Screen.height - Screen.width / 20 + 4, Screen.width / 2, Screen.width / 18), _downbar);
			GUI.DrawTexture(new Rect(Screen.width - Screen.width / 14 - _but7XY / 2, Screen.height - Screen.width / 14 - _but7XY / 2, Screen.width / 16 + _but7XY, Screen.width / 16 + _but7XY), _exitTexture);
			// The hit area matches the exit texture's unanimated rectangle. A click starts press
			// animation 7 and sends _PlayButtonSound to this GameObject.
			if (GUI.Button(new Rect(Screen.width - Screen.width / 14, Screen.height - Screen.width / 14, Screen.width / 16, Screen.width / 16), string.Empty))
			{
				_buttonId = 7;
				SendMessage("_PlayButtonSound");
			}
			// These skin settings apply to the counter labels. The info box changes them for its
			// own labels, so they are set again here every frame.
			GUI.skin.label.font = jungle40;
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.skin.label.normal.textColor = new Color(1f, 0.4f, 0f);
			// The counters run diamonds, gold, elixir, each a right-aligned label followed by its
			// icon. At 1280 wide (factor 10) the diamond label starts at 640 - 280 = 360 and its
			// icon at 640 - 150 = 490.
			GUI.Label(new Rect(Screen.width / 2 - factor * 28, Screen.height - Screen.width / 24, Screen.width / 10, Screen.width / 20), _diamondCount);
			GUI.DrawTexture(new Rect(Screen.width / 2 - factor * 15, Screen.height - Screen.width / 30, Screen.width / 32, Screen.width / 32), _diaTex);
			GUI.Label(new Rect(Screen.width / 2 - factor * 13, Screen.height - Screen.width / 24, Screen.width / 8, Screen.width / 20), _goldCount);
			GUI.DrawTexture(new Rect(Screen.width / 2 + factor * 3, Screen.height - Screen.width / 30, Screen.width / 32, Screen.width / 32), _goldTex);
			GUI.Label(new Rect(Screen.width / 2 + factor * 4, Screen.height - Screen.width / 24, Screen.width / 8, Screen.width / 20), _iksirCount);
			GUI.DrawTexture(new Rect(Screen.width / 2 + factor * 20, Screen.height - Screen.width / 28, Screen.width / 32, Screen.width / 32), _iksirTex);
			if (infoState == 1)
			{
				// The cast to byte is exact because guiop stays within 0 to 255.
				GUI.color = new Color32(255, 255, 255, (byte)guiop);
				GUI.BeginGroup(new Rect(Screen.width / 16 * 5, Screen.height / 2 - Screen.width / 16, Screen.width / 16 * 6, Screen.width / 16 * 2));
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width / 16 * 6, Screen.width / 16 * 2), textarea);
				GUI.skin.label.font = fntInfo;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				GUI.skin.label.normal.textColor = Color.black;
				// The text is drawn first in black, offset by 2 pixels as a shadow, then again on
				// top in green for type 1 or red otherwise.
				GUI.Label(new Rect(2f, 2f, Screen.width / 16 * 6, Screen.width / 16 * 2), text.ToUpper());
				if (type == 1)
				{
					GUI.skin.label.normal.textColor = new Color(0.1f, 0.55f, 0f);
				}
				else
				{
					GUI.skin.label.normal.textColor = new Color(0.85f, 0f, 0f);
				}
				GUI.Label(new Rect(0f, 0f, Screen.width / 16 * 6, Screen.width / 16 * 2), text.ToUpper());
				GUI.EndGroup();
			}
		}
	}

	/// <summary>
	/// Groups the decimal digits in threes from the right, separated by spaces. For example,
	/// 1234567 gives head "1" and then " 234 567", so the result is "1 234 567". When the length is
	/// a multiple of three the head is empty and the space before the first group is trimmed:
	/// 123456 gives "123 456".
	/// </summary>
	private string _IntStringFormat(int _number)
	{
		string result = string.Empty;
		string digits = string.Empty + _number;
		int groupCount = digits.Length / 3;
		int headLength = digits.Length - 3 * groupCount;
		result = string.Empty + digits.Substring(0, headLength);
		for (int i = 0; i < groupCount; i++)
		{
			result = result + (" " + digits.Substring(headLength + i * 3, 3));
		}
		return result.TrimStart();
	}

	/// <summary>
	/// Type 1 and type 2 pick the message text; any other type keeps the previous text but shows it
	/// in red. Calling this again while a message is showing restarts the timer and drops the alpha
	/// back to 100.
	/// </summary>
	public virtual void SetText(int _type)
	{
		type = _type;
		if (type == 1)
		{
			text = " Taken";
		}
		else if (type == 2)
		{
			text = "Not enough golds.";
		}
		infoState = 1;
		// Rounding makes the fade-in last between about 1 and 2 seconds. Called at 10.4 s, curtime
		// is 12 and fading out starts once the clock rounds to 12, at 11.5 s. Called at 10.6 s,
		// curtime is 13 and fading out starts at 12.5 s.
		curtime = (int)(Mathf.Round(Time.realtimeSinceStartup) + 2f);
		guiop = 100;
	}
}
