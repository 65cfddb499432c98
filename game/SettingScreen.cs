/*
 * Draws a settings panel with immediate-mode GUI, loading its textures and sound preferences in
 * Start. Clicks do not act at once: OnGUI only records the clicked button in _buttonId, and Update
 * plays a short shrink-and-restore animation through the shared _buttonXY, then runs that button's
 * action when the offset returns to zero. Those actions open a web page, switch between the main
 * and info panels, toggle the sound prefs, or send SettingClosed. Effects reach other components
 * on this GameObject through SendMessage. Update also eases a horizontal scroll value toward its
 * target and pulls it back into the range -540 to 0.
 */
using UnityEngine;

public class SettingScreen : MonoBehaviour {
	private Texture _exitTexture;
	private Texture _background;
	private Texture _buttonBackG;
	private Texture _texts;
	private Texture opened;
	private Texture closed;
	private Texture back;

	private Texture _but1Tex;
	private Texture _but2Tex;
	private Texture _but3Tex;
	private Texture _but4Tex;
	private Texture _but5Tex;
	private Texture _but6Tex;
	private Texture _but7Tex;
	private Texture _but8Tex;
	private Texture infotext;

	private Font _fnt28;
	private string _playerName = string.Empty;
	

	
	//0, 1(but4, but5)
	private int drawState = 0;
	
	/// <summary>
	/// Button whose press animation is running, from 1 to 9; 0 means none, and Update animates only
	/// while this is positive.
	/// </summary>
	private int _buttonId = 0;
	private int _direction = 1;
	/// <summary>
	/// Shared animation offset in pixels, going 0, -2, ..., -8 and back to 0; a new click during an
	/// animation carries on from the current value.
	/// </summary>
	private int _buttonXY = 0;
	/// <summary>
	/// Per-button copies of the offset that OnGUI uses to shrink that button's texture; each is
	/// written only while its own button is animating.
	/// </summary>
	private int _but1XY = 0;
	private int _but2XY = 0;
	private int _but3XY = 0;
	private int _but4XY = 0;
	private int _but5XY = 0;
	private int _but6XY = 0;
	private int _but7XY = 0;
	private int _but8XY = 0;
	private int _but9XY = 0;

	/// <summary>
	/// Remaining scroll distance; each frame Update moves an eighth of it into _scrollPosX.
	/// </summary>
	private float _touchDeltaPosX = 0f;
	private int _scrollPosX = 0;


	// Use this for initialization
	void Start () {

		_background = Resources.Load ("MenuScenes/trans") as Texture;
		_buttonBackG = Resources.Load ("MenuScenes/settings/blueback") as Texture;
		_texts = Resources.Load ("MenuScenes/settings/texts") as Texture;

		_but1Tex = Resources.Load ("MenuScenes/settings/google") as Texture;
		_but2Tex = Resources.Load ("MenuScenes/settings/face") as Texture;
		_but3Tex = Resources.Load ("MenuScenes/settings/twit") as Texture;
		_but4Tex = Resources.Load ("MenuScenes/settings/info") as Texture;
		_but5Tex = Resources.Load ("MenuScenes/settings/help") as Texture;
		_but6Tex = Resources.Load ("MenuScenes/settings/close") as Texture;
		opened = Resources.Load ("MenuScenes/settings/opened") as Texture;
		closed = Resources.Load ("MenuScenes/settings/closed") as Texture;
		infotext = Resources.Load ("MenuScenes/settings/infotext") as Texture;
		
		back = Resources.Load ("MenuScenes/settings/back") as Texture;

		// Both toggles start as opened; a stored pref value of 1 marks that sound as off and shows
		// the closed texture instead.
		_but7Tex = opened;
		_but8Tex = opened;

		if(PlayerPrefs.GetInt("BGM") == 1) _but8Tex = closed;
		if(PlayerPrefs.GetInt("EFS") == 1) _but7Tex = closed;

		// Narrower screens get the smaller font.
		if(Screen.width<1500)
			_fnt28 = Resources.Load("fonts/jungle22") as Font;
		else
			_fnt28 = Resources.Load("fonts/jungle40") as Font;
		
		_playerName = PlayerPrefs.GetString("Hunter");
	}
	
	// Update is called once per frame
	void Update () {
		float _diffPosX = 0;
		if (Mathf.Abs(_touchDeltaPosX) > 0)
		{
			// Easing step: a delta of 80 adds 10 to the scroll and leaves 70; the int cast drops
			// the fraction.
			_diffPosX = (_touchDeltaPosX/8f);
			_scrollPosX=(int)(_scrollPosX+_diffPosX);
			_touchDeltaPosX = _touchDeltaPosX - _diffPosX;
			
			// Near the left limit a small leftover delta is discarded so the scroll settles.
			if(_scrollPosX <= -540 && _touchDeltaPosX < 2f)
				_touchDeltaPosX = 0;
		}
		
		// Any overshoot becomes a delta pointing back, reset every frame while out of range: at
		// -560 the delta becomes 20, at 30 it becomes -30.
		if(_scrollPosX > 0) _touchDeltaPosX = -_scrollPosX;
		
		else if(_scrollPosX < -540) _touchDeltaPosX = -(_scrollPosX+540);
		
		if(_buttonId > 0)
		{
			switch(_direction)
			{
			case 1:
				// Four frames down to -8, then four frames back up, so a press takes eight frames
				// before its action runs.
				if(_buttonXY > -8) _buttonXY-=2;
				if(_buttonXY == -8) _direction = -1;
				break;
			case -1:
				if(_buttonXY < 0) _buttonXY+=2;
				break;
			}

			// The action fires on the frame the offset reaches 0, after _direction and _buttonId
			// are reset so the next click starts fresh.
			switch(_buttonId)
			{
			case 1:
				_but1XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 2:
				_but2XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
					// The external page opens only after the animation has finished.
					Application.OpenURL("http://www.facebook.com/pages/ExampleGame/000000000000000");
				}
				break;
			case 3:
				_but3XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
					Application.OpenURL("https://twitter.com/#!/ExampleGame");
				}
				break;
			case 4:
				_but4XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
					// Buttons 4 and 5 both lead to the info panel, which is drawn while drawState
					// is 1.
					drawState = 1;
				}
				break;
			case 5:
				_but5XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
					drawState = 1;
				}
				break;
			case 6:
				_but6XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
					// Closing the panel is left to whichever component on this GameObject receives
					// this message.
					SendMessage("SettingClosed");
				}
				break;

			case 7:
				_but7XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
					// The texture shown is the toggle state, so no separate flag is kept.
					if(_but7Tex == opened)
					{
						_but7Tex = closed;
						PlayerPrefs.SetInt("EFS", 1);
						SendMessage("CloseSound", 2);
					}
					else
					{
						_but7Tex = opened;
						PlayerPrefs.SetInt("EFS", 0);
						// The click sound is sent only here, after OpenSound, because button 7
						// plays no sound when clicked.
						SendMessage("OpenSound", 2);
						SendMessage("_PlayButtonSound");
					}
				}
				break;

			case 8:
				_but8XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
					if(_but8Tex == opened)
					{
						_but8Tex = closed;
						// The sound messages use channel 1 for BGM and channel 2 for EFS, and the
						// pref is written before the message is sent.
						PlayerPrefs.SetInt("BGM", 1);
						SendMessage("CloseSound", 1);
					}
					else
					{
						_but8Tex = opened;
						PlayerPrefs.SetInt("BGM", 0);
						SendMessage("OpenSound", 1);
					}
				}
				break;

			case 9:
				_but9XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
					drawState = 0;
				}
				break;
			}
		}
	}
	
	void OnGUI() {
		// The backdrop is drawn 60 pixels past every screen edge so it covers the whole screen.
		GUI.DrawTexture (new Rect(-60, -60, Screen.width + 120, Screen.height + 120), _background);
		
		// With the backgrounds cleared, each GUI.Button becomes an invisible hit area over the
		// texture drawn just before it.
		GUI.skin.button.normal.background = null;
		GUI.skin.button.active.background = null;
		GUI.skin.button.hover.background = null;
		
		GUI.skin.label.font = _fnt28;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;

		// The group is centered, 2/3 of the width wide and half the width tall; a 1200x800 screen
		// gives an 800x600 group at (200, 100). Later rects are relative to it, and integer
		// division makes w/3*2 equal to (w/3)*2.
		GUI.BeginGroup(new Rect(Screen.width/6, Screen.height/2-Screen.width/4, Screen.width/3*2, Screen.width /2));

		if(drawState == 0)
		{
			GUI.DrawTexture (new Rect(0,0, Screen.width/3*2, Screen.width /2), _buttonBackG);
			GUI.DrawTexture (new Rect(0,0, Screen.width/3*2, Screen.width /2), _texts);


			// A negative offset shrinks the texture and shifts it by half that amount, so it
			// shrinks about its center; at -8 it is 8 px smaller and 4 px inward, while the hit
			// rect stays fixed.
			GUI.DrawTexture (new Rect(Screen.width/32 - _but1XY/2, Screen.width/2-Screen.width/7 - _but1XY/2, Screen.width/5 + _but1XY, Screen.width/10 + _but1XY), _but1Tex);
			if(GUI.Button(new Rect(Screen.width/32, Screen.width/2-Screen.width/7, Screen.width/5, Screen.width/10), string.Empty))
			{
				_buttonId = 1;
				SendMessage("_PlayButtonSound");
			}
			
			GUI.DrawTexture (new Rect(Screen.width/3 - Screen.width/10  - _but2XY/2, Screen.width/2-Screen.width/7  - _but2XY/2, Screen.width/5 + _but2XY, Screen.width/10 + _but2XY), _but2Tex);
			if(GUI.Button(new Rect(Screen.width/3 - Screen.width/10, Screen.width/2-Screen.width/7, Screen.width/5, Screen.width/10), string.Empty))
			{
				_buttonId = 2;
				SendMessage("_PlayButtonSound");
			}
			
			GUI.DrawTexture (new Rect(Screen.width/3 + Screen.width/64*7 - _but3XY/2, Screen.width/2-Screen.width/7 - _but3XY/2, Screen.width/5 + _but3XY, Screen.width/10 + _but3XY), _but3Tex);
			if(GUI.Button(new Rect(Screen.width/3 + Screen.width/64*7, Screen.width/2-Screen.width/7, Screen.width/5, Screen.width/10), string.Empty))
			{
				_buttonId = 3;
				SendMessage("_PlayButtonSound");
			}

			
			GUI.DrawTexture (new Rect(Screen.width/128*61+Screen.width/256 - _but4XY/2, Screen.width/128*29 - _but4XY/2, Screen.width/12 + _but4XY, Screen.width/12 + _but4XY), _but4Tex);
			// The hit area is w/13 square, while the icon is w/12.
			if(GUI.Button(new Rect(Screen.width/128*61, Screen.width/128*29, Screen.width/13, Screen.width/13), string.Empty))
			{
				_buttonId = 4;
				SendMessage("_PlayButtonSound");
			}
			
			GUI.DrawTexture (new Rect(Screen.width/128*61 - _but5XY/2, Screen.width/128*36 - _but5XY/2, Screen.width/12 + _but5XY, Screen.width/12 + _but5XY), _but5Tex);
			if(GUI.Button(new Rect(Screen.width/128*61, Screen.width/128*36, Screen.width/13, Screen.width/13), string.Empty))
			{
				_buttonId = 5;
				SendMessage("_PlayButtonSound");
			}
			
			GUI.DrawTexture (new Rect(Screen.width/64*37 - _but6XY/2, -(_but6XY/2), Screen.width/13 + _but6XY, Screen.width/13 + _but6XY), _but6Tex);
			// The close hit area is w/8 square, larger than its w/13 icon.
			if(GUI.Button(new Rect(Screen.width/64*37, 0, Screen.width/8, Screen.width/8), string.Empty))
			{
				_buttonId = 6;
				SendMessage("_PlayButtonSound");
			}
			
			
			GUI.DrawTexture (new Rect(Screen.width/128*63 - _but7XY/2, Screen.width/128*23 - _but7XY/2, Screen.width/18 + _but7XY, Screen.width/18 + _but7XY), _but7Tex);
			if(GUI.Button(new Rect(Screen.width/128*63, Screen.width/128*23, Screen.width/18, Screen.width/18), string.Empty))
				_buttonId = 7;
			
			GUI.DrawTexture (new Rect(Screen.width/128*63 - _but8XY/2, Screen.width/128*15 - _but8XY/2, Screen.width/18 + _but8XY, Screen.width/18 + _but8XY), _but8Tex);
			if(GUI.Button(new Rect(Screen.width/128*63, Screen.width/128*15, Screen.width/18, Screen.width/18), string.Empty))
			{
				_buttonId = 8;
				SendMessage("_PlayButtonSound");
			}

			GUI.skin.label.font = _fnt28;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			// The player name, read from the Hunter pref in Start, is drawn in red.
			GUI.skin.label.normal.textColor = Color.red;
			GUI.Label (new Rect(Screen.width/64*25,  Screen.width/128*8+3, Screen.width/4, Screen.width/20), _playerName);
		}
		else if(drawState == 1)
		{
			GUI.DrawTexture (new Rect(0,0, Screen.width/3*2, Screen.width /2), _buttonBackG);
			// This texture is centered in the group: x is half the group width (w/3) minus half
			// its own width (13w/64), and y works the same way.
			GUI.DrawTexture (new Rect(Screen.width/6*2 - Screen.width/64*13,Screen.width/4 - Screen.width/32*7, Screen.width/32*13, Screen.width/16*7), infotext);
	
			
			GUI.DrawTexture (new Rect(Screen.width/32 - _but9XY/2, Screen.width/2-Screen.width/10  - _but9XY/2, Screen.width/10 + _but9XY, Screen.width/20 + _but9XY), back);
			if(GUI.Button(new Rect(Screen.width/32, Screen.width/2-Screen.width/10, Screen.width/10, Screen.width/20), string.Empty))
			{
				_buttonId = 9;
				SendMessage("_PlayButtonSound");
			}
		}
		
		GUI.EndGroup();
	}
}
