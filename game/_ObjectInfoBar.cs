/*
 * Draws a bar at the bottom of the screen for a selected object: its name and level, an info
 * button and an upgrade button, all fed by _SetDescription with an array of {name, level, optional
 * code}. A click only records _buttonId. Update then plays a shrink-and-return animation, and when
 * it ends it locks the camera, sets _ScreenMenu.activeState to 1000 and either opens the info
 * panel drawn in OnGUI or hides the bar and opens an upgrade or info window chosen from player
 * prefs. UInfoClosed, SetUpdateWindow and the panel's exit button restore camera movement.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using Object = UnityEngine.Object;

[System.Serializable]
public class _ObjectInfoBar : MonoBehaviour {

	private	Font	jungle28;
	private Texture _info_image;
	public  Texture _info_button;
	private Texture _exitTexture;
	private Texture _upgrade_button;
	/// <summary>
	/// 1 shows the bar; -1 hides it while an upgrade or info window is open.
	/// </summary>
	private int _draw_state;
	/// <summary>
	/// Index 0 is the object name, which is also the info image name; index 1 is its level; index
	/// 2, when present, is the code passed to SetSourceID.
	/// </summary>
	private UnityScript.Lang.Array _array;
	private int	_info_state;
	//	1 = gozukuyor.
	private int _buttonId;
	private int _direction = 1;
	//animation
	private int _buttonXY;
	private int _but1XY;
	private int _but2XY;
	private int upcode;
	public virtual void Start() {
		_exitTexture = (Texture) Resources.Load("Menu_Images/informations/exit");
		_upgrade_button = (Texture) Resources.Load("Menu_Images/informations/upgrade");
		// Picks the font by screen width; below 1500 pixels the smaller font is loaded.
		if ( Screen.width < 1500 )
			jungle28 = (Font) Resources.Load("fonts/jungle28");
		else
			jungle28 = (Font) Resources.Load("fonts/jungle40");
	}
	public virtual void  Update() {
		if (_draw_state == 1) {
			if (_buttonId > 0) {
					// Steps the offset by 2 per frame: -2, -4, -6, -8, then back through -6, -4,
					// -2 to 0. The action below therefore fires on the eighth frame after the
					// click, never on the first, because the first step leaves 0 before the check.
					switch (_direction) {
						case 1:
								if (_buttonXY > -8)	_buttonXY -= 2;
								if (_buttonXY == -8) _direction = -1;
						break;
						case -1:
							if (_buttonXY < 0 ) _buttonXY += 2;
						break;
					}
					switch (_buttonId) {
						case 1:
							_but1XY = _buttonXY;
							if (_buttonXY == 0) {
								this.SendMessage("_CamMoveLock", -9);
								_ScreenMenu.activeState = 1000;
								_info_state = 1;
							}
						break;
						case 2:
							_but2XY = _buttonXY;
							if (_buttonXY == 0)	{
								this.SendMessage("_CamMoveLock", -9);
								_ScreenMenu.activeState = 1000;
								_draw_state = -1;
								SetUpdateWindows();
							}
						break;
						default:
						break;
					}
					// Resets once the bounce is back at 0, so the next click starts a fresh
					// animation.
					if (_direction == -1 && _buttonXY == 0)	{
						_direction = 1;
						_buttonId = 0;
					}
			}
		}
	}
	/// <summary>
	/// For code 10 the upgrade window needs hsl below 2 and Ulevel at least 4; otherwise it shows
	/// text 10, or 11 when hsl is 2. For other codes the upgrade window opens only when hsl is 2
	/// and this object's level is below 2; otherwise it shows text 20, or 21 when hsl is 2.
	/// </summary>
	private void SetUpdateWindows() {
		var lvl = PlayerPrefs.GetInt("Ulevel");
		int shackLevel = 1;
		int msg = 0;
		if (upcode == 10) {
				shackLevel = PlayerPrefs.GetInt("hsl");
				if (shackLevel < 2 && lvl >= 4) {
					// camera is the Camera on this GameObject, so the added component sits where
					// the following SendMessage reaches it.
					camera.gameObject.AddComponent("UpdateWindow");
					this.SendMessage("SetUpgInfo", upcode);
				}
				else {
					msg = 10;
					if (shackLevel == 2)
						msg = 11;
					gameObject.AddComponent("InfoScreen");
					this.SendMessage("SetText", msg);
				}
		}
		else {
			shackLevel = PlayerPrefs.GetInt("hsl");
			if ( shackLevel == 2) {
				// The level is read from _array[1] as text, so it must be an integer string, or
				// int.Parse throws.
				var level = int.Parse(System.Convert.ToString(_array[1]));
				if (level < 2)	{
					camera.gameObject.AddComponent("UpdateWindow");
					this.SendMessage("SetUpgInfo", upcode);
					return;
				}
			}
			msg = 20;
			if (shackLevel == 2)
				msg = 21;
			gameObject.AddComponent("InfoScreen");
			this.SendMessage("SetText", msg);
		}
	}
	public virtual void  UInfoClosed() {
		this.SendMessage("_CamMoveLock", 1);
		_ScreenMenu.activeState = 0;
		_draw_state = 1;
		Destroy(gameObject.GetComponent("InfoScreen"));
	}
	public virtual void  OnGUI() {
		if (_draw_state == 1)	{
			// Adding the negative press offset shrinks the square, and subtracting half of it from
			// x and y keeps the square centred on the button's rest position.
			GUI.DrawTexture(new Rect((Screen.width / 2) - _but1XY/2 , Screen.height - ((Screen.width/ 16)  + (Screen.width / 64) + _but1XY/2),(Screen.width / 16 + _but1XY),(Screen.width / 16 + _but1XY)),_info_button);
			if (GUI.Button(new Rect((Screen.width / 2) , Screen.height - ((Screen.width/ 16) + (Screen.width / 64)),(Screen.width / 16),(Screen.width / 16)), string.Empty))  {
				_buttonId = 1;
				this.SendMessage("_PlayButtonSound");
				print(_array[0]);
				// The image loads at click time, well before the panel opens when the animation
				// ends.
				_info_image = (Texture) Resources.Load("Menu_Images/informations/" + _array[0]);
			}
			GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.width / 16) - (Screen.width / 64) - _but2XY/2, Screen.height - ((Screen.width/ 16)  + (Screen.width / 64) + _but2XY/2),(Screen.width / 16 + _but2XY),(Screen.width / 16 + _but2XY)),_upgrade_button);
			if (GUI.Button(new Rect((Screen.width / 2) - (Screen.width / 16) - (Screen.width / 64), Screen.height - ((Screen.width/ 16) + (Screen.width / 64)),(Screen.width / 16),(Screen.width / 16)), string.Empty))  {
				_buttonId = 2;
				this.SendMessage("_PlayButtonSound");
			}
			GUI.skin.label.font = jungle28;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.normal.textColor = Color.black;
			// The label is drawn in black, then in white 2 pixels right and up, which gives a drop
			// shadow.
			GUI.Label(new Rect(((Screen.width / 2)) - (Screen.width /4 ) , Screen.height - Screen.width / 8, Screen.width / 2, Screen.width / 16), _array[0] + " (Level " + _array[1] + ")");
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(new Rect(((Screen.width / 2)) - (Screen.width /4 ) + 2, Screen.height - Screen.width / 8 - 2, Screen.width / 2, Screen.width / 16), _array[0] + " (Level " + _array[1] + ")");
			if (_info_state == 1) {
				GUI.Box(new Rect(-(Screen.width / 32),-(Screen.width / 32), Screen.width + Screen.width/16,Screen.width),string.Empty);
				GUI.Box(new Rect(-(Screen.width / 32),-(Screen.width / 32), Screen.width + Screen.width/16,Screen.width),string.Empty);
				GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.width/32) * 8, (Screen.height/2 ) - (Screen.width /32) * 6, (Screen.width /16) * 8, (Screen.width /16) * 6 ),_info_image);
				GUI.DrawTexture(new Rect((Screen.width / 2) + (Screen.width / 32)*6 + Screen.width / 128 - 4, (Screen.height/2 ) + (Screen.width /16) * 3 - Screen.width / 20 - 8, Screen.width / 24 ,Screen.width/24), _exitTexture);
				if (GUI.Button(new Rect((Screen.width / 2) + (Screen.width / 32)*6 + Screen.width / 128 - 4, (Screen.height/2 ) + (Screen.width /16) * 3 - Screen.width / 20 - 8, Screen.width / 24 ,Screen.width/24),string.Empty) ) {
					_ScreenMenu.activeState = 1;
					_info_state = 0;
					this.SendMessage("_PlayButtonSound");
					this.SendMessage("_CamMoveLock", 1);
				}
			}	
		}
	}
	
	public virtual	void SetSourceID(string code) {		
			// H1 and A1 need an exact match; the rest match by prefix, so W3 gives 30. An
			// unmatched code leaves upcode at its previous value.
			if (code.Equals("H1"))
				upcode = 10;
			else  if (code.Equals("A1"))
					upcode = 20;
				 else if (code.StartsWith("W"))  
				 	upcode = 30;
			 	 else if (code.StartsWith("M")) 
					upcode = 40;
				 else if (code.StartsWith("D"))
				 	upcode = 50;
				 else if (code.StartsWith("PS"))
				 	upcode = 60;
	}
	
	/// <summary>
	/// Restores camera, menu state and bar. Type 0 just removes UpdateWindow, type 1 first sends
	/// SetSourceUpgrade, and any other type removes nothing.
	/// </summary>
	public virtual	void SetUpdateWindow(int type) {
		this.SendMessage("_CamMoveLock", 1);
		_ScreenMenu.activeState = 0;
		_draw_state = 1;
		switch (type) {
			case 0:
				Destroy(this.gameObject.GetComponent("UpdateWindow"));
			break;
			case 1:
				this.SendMessage("SetSourceUpgrade");
				Destroy(this.gameObject.GetComponent("UpdateWindow"));
			break;
		}
	}
	
	public virtual void _SetState( int _state ) {
		_draw_state = _state;
		if (PlayerPrefs.GetInt("edu") == 0 )
			Camera.mainCamera.SendMessage("SetCodes", -1);
	}
	
	public virtual void _SetDescription (UnityScript.Lang.Array _ary) {
		_draw_state = 1;
		_array = _ary;
		// Without a third element SetSourceID is not called, so upcode keeps whatever an earlier
		// description set.
		if (_array.length > 2) {
			this.SetSourceID(System.Convert.ToString(_ary[2]));
		}
	}
}
