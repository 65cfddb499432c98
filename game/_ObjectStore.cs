/*
 * Runs a shop screen offering four buildable items, drawn with Unity's immediate-mode GUI. Start
 * uses saved counts and the player level to decide which tiles are locked, and loads the textures
 * and fonts. OnGUI draws the tiles, the info and exit buttons and the currency bar, and records
 * the pressed button in _buttonId. Update then plays a short press animation for that button and,
 * once it ends, checks gold, opens the info overlay or exits. A confirmed purchase comes back
 * through SetAccepted, which charges gold and removes this component, while SetText starts a
 * fading message that Update animates and OnGUI draws.
 */
using UnityEngine;

[System.Serializable]
public class _ObjectStore : MonoBehaviour {
	
	private Texture	_exitTexture;
	private Texture	_background;
	private Texture	_background2;
	private Texture	_caption;
	private Texture	_downbar;
	private Texture iButton;
	
	private Texture	_but1Tex;
	private Texture	_but2Tex;
	private Texture	_but3Tex;
	private Texture	_but4Tex;
	
	private Font	jungle40;
	
	/// <summary>
	/// 0 at start, 3 while the info overlay is shown and 1 after it is closed; the shop itself is
	/// drawn whenever this is 0 or more, so the overlay is layered on top of it.
	/// </summary>
	private int		_drawState;
	
	private Texture	_diaTex;
	private Texture	_goldTex;
	private Texture	_iksirTex;
	
	/// <summary>
	/// Display strings rebuilt only when the matching cached int below differs from the _ScreenMenu
	/// static value, so formatting does not run every frame.
	/// </summary>
	private string	_goldCount;
	private string	_iksirCount;
	private string	_diamondCount;
	
	/// <summary>
	/// Both are derived once in Start from the screen width using integer division; at 1280 px
	/// wide, mull = 20*14 = 280 (tile draw size) and factor = 10 (layout unit).
	/// </summary>
	private int		mull;
	private int		factor;
	
	private int 	goldc;
	private int 	ixirc;
	private int 	diac;
	
	/// <summary>
	/// 1 while the gold message is visible; guiop is its alpha (0 to 255, in steps of 5) and
	/// curtime is the rounded time at which fading out begins.
	/// </summary>
	private int		infoState;
	
	private Texture	textarea;
	
	private Font	fntInfo;
	private int 	curtime;
	private int		guiop;
	private string	text;
	private int		type;
	
	/// <summary>
	/// One flag per tile: 1 hides that tile's info and buy buttons, either because Start found it
	/// locked or because a press animation is running.
	/// </summary>
	private int[]	states;
	
	private int		_info_state;
	private Texture	_info_image;
	
	/// <summary>
	/// 0 when no button is active, 1 to 4 for buy, 11/21/31/41 for info and 7 for exit; _buttonXY
	/// is the animation offset that _direction drives down and back up.
	/// </summary>
	private int 	_buttonId;
	private int 	_direction;
	private int 	_buttonXY;
	
	private int 	_but1XY;
	private int 	_but2XY;
	private int 	_but3XY;
	private int 	_but4XY;
	private int 	_but7XY;
	
	private int 	i1xy;
	private int 	i2xy;
	private int 	i3xy;
	private int 	i4xy;
	
	private int 	selectedid;
	
	/// <summary>
	/// _direction must start at 1 so the first animated frame shrinks the button; states needs one
	/// slot for each of the four tiles.
	/// </summary>
	public _ObjectStore() {
		text = string.Empty;
		states = new int[4];
		_direction = 1;
	}
	
	public virtual void Start () {
		
		// Получаем данные из памяти
		int count		= PlayerPrefs.GetInt("windmell");
		int sl			= PlayerPrefs.GetInt("hsl");
		int pllvl		= PlayerPrefs.GetInt("Ulevel");
		
		if(pllvl < 1) pllvl = 1;
		if(sl < 1) sl = 1;
		
		// A tile is locked once the saved count reaches the player level or a fixed cap; with
		// level 3 and a count of 3 the windmill is locked even though 3 is below the cap of 12.
		if(count >= pllvl || count >= 12)
		{
			states[0] = 1;
			_but1Tex	= (Texture)Resources.Load("shop/sources/11");
		}else{
			_but1Tex	= (Texture)Resources.Load("shop/sources/10");
		}
		
		count = PlayerPrefs.GetInt("minezone");
		if(count >= pllvl || count >= 12)
		{
			states[1] = 1;
			_but2Tex	= (Texture)Resources.Load("shop/sources/21");
		}else{
			_but2Tex	= (Texture)Resources.Load("shop/sources/20");
		}
		
		count = PlayerPrefs.GetInt("drawwells");
		if(count >= pllvl || count >= 10)
		{
			states[2] = 1;
			_but3Tex	= (Texture)Resources.Load("shop/sources/31");
		}else{
			_but3Tex	= (Texture)Resources.Load("shop/sources/30");
		}
		
		count = PlayerPrefs.GetInt("plant");
		// Plant uses twice the level and a cap of 16, and it is also locked whenever the saved
		// "hsl" value is below 3, after that value has been raised to at least 1.
		if(count >= pllvl*2 || count >= 16 || sl < 3)
		{
			states[3] = 1;
			_but4Tex	= (Texture)Resources.Load("shop/sources/41");
		}else{
			_but4Tex	= (Texture)Resources.Load("shop/sources/40");
		}
		
		
		_background		= (Texture)Resources.Load("shop/bg");
		_background2	= (Texture)Resources.Load("shop/bgbw");
		_caption		= (Texture)Resources.Load("shop/sources/up");
		_downbar		= (Texture)Resources.Load("shop/down");
		iButton			= (Texture)Resources.Load("shop/info");
		
		_exitTexture	= (Texture)Resources.Load("exit");
		
		_diaTex			= (Texture)Resources.Load("shop/diam");
		_goldTex		= (Texture)Resources.Load("shop/gold");
		_iksirTex		= (Texture)Resources.Load("shop/ixir");
		
		textarea		= (Texture)Resources.Load("shop/textbg");
		
		// Narrow screens get the smaller font assets; both labels and the message box read these
		// fields in OnGUI.
		if(Screen.width < 1500) 
		{
			jungle40 = (Font)Resources.Load("fonts/jungle21");
			fntInfo = (Font)Resources.Load("fonts/jungle22");
		}else{
			jungle40 = (Font)Resources.Load("fonts/jungle40");
			fntInfo = (Font)Resources.Load("fonts/jungle36");
		}
		
		goldc = _ScreenMenu.goldCount;
		ixirc = _ScreenMenu.ixirCount;
		diac = _ScreenMenu.diamondCount;
		
		_goldCount		= _IntStringFormat(goldc);
		_iksirCount		= _IntStringFormat(ixirc);
		_diamondCount	= _IntStringFormat(diac);
		
		mull			= Screen.width/64 * 14;
		factor			= Screen.width/128;
		
		PlayerPrefs.SetInt("shopCount", 0);
	}
	
	public virtual void Update () {
		
		// While the info overlay is open, fading, currency sync and button animation all pause
		// until its close button resets _info_state.
		if(_info_state == 1) return;
		
		// Delays on the 'not enough money'
		if(infoState == 1)
		{
			// Fades in while curtime is still ahead of the rounded clock, then fades out. SetText
			// starts the alpha at 100, so 31 steps of 5 reach 255 exactly. After fading out from
			// 255 the alpha lands on 0, and the toast then switches off.
			if(!(curtime > Mathf.Round(Time.realtimeSinceStartup)))
			{
				if(guiop > 0)
				{
					guiop -= 5;
				}else{
					infoState = 0;
				}
			}else{
				if(guiop < 255) guiop += 5;
			}
		}
	
		if(goldc != _ScreenMenu.goldCount)
		{
			goldc = _ScreenMenu.goldCount;
			_goldCount = _IntStringFormat(goldc);
		}
		
		if(ixirc != _ScreenMenu.ixirCount)
		{
			ixirc = _ScreenMenu.ixirCount;
			_iksirCount = _IntStringFormat(ixirc);
		}
		
		if(diac != _ScreenMenu.diamondCount)
		{
			diac = _ScreenMenu.diamondCount;
			_diamondCount = _IntStringFormat(diac);
		}
		
		// Animation trace from 0: -2, -4, -6 (the direction flips on that same frame), then -4,
		// -2, 0. The ==0 checks below therefore fire only on the final frame. The negative offset
		// shrinks the drawn texture about its centre.
		if(_buttonId > 0)
		{
			switch(_direction)
			{
				case 1:
					if(_buttonXY > -6) _buttonXY -= 2;
					if(_buttonXY == -6) _direction = -1;
				break;
			
				case -1:
					if(_buttonXY < 0) _buttonXY += 2;
				break;
			
				default:
				break;
			}
			
			switch(_buttonId)
			{
				case 1:
				_but1XY = _buttonXY;
				if(_buttonXY == 0)
				{
					// These gold thresholds must match the amounts SetAccepted subtracts for the
					// same selectedid (10000, 20000, 40000, 10000).
					if(_ScreenMenu.goldCount >= 10000)
					{
						selectedid = 1;
						// Only selectedid is stored here; gold is taken later, when SetAccepted
						// runs.
						gameObject.SendMessage("SetPopupWindow", 20);
					}else{
						SetText(2);
					}
					// The tile is unlocked again whether or not gold sufficed, restoring its
					// buttons in OnGUI.
					states[0] = 0;
					_but1Tex	= (Texture)Resources.Load("shop/sources/10");
					_direction = 1;
					_buttonId = 0;
				}
				break;
				
				case 2:
				_but2XY = _buttonXY;
				if(_buttonXY == 0)
				{
					if(_ScreenMenu.goldCount >= 20000)
					{
						selectedid = 2;
						gameObject.SendMessage("SetPopupWindow", 20);
					}else{
						SetText(2);
					}
					states[1] = 0;
					_but2Tex	= (Texture)Resources.Load("shop/sources/20");
					_direction = 1;
					_buttonId = 0;
				}
				break;
				
				case 3:
				_but3XY = _buttonXY;
				if(_buttonXY == 0)
				{
					if(_ScreenMenu.goldCount >= 40000)
					{
						selectedid = 3;
						gameObject.SendMessage("SetPopupWindow", 20);
					}else{
						SetText(2);
					}
					states[2] = 0;
					_but3Tex	= (Texture)Resources.Load("shop/sources/30");
					_direction = 1;
					_buttonId = 0;
				}
				break;
				
				case 4:
				_but4XY = _buttonXY;
				if(_buttonXY == 0)
				{
					if(_ScreenMenu.goldCount >= 10000)
					{
						selectedid = 4;
						gameObject.SendMessage("SetPopupWindow", 20);
					}else{
						SetText(2);
					}
					states[3] = 0;
					_but4Tex	= (Texture)Resources.Load("shop/sources/40");
					_direction = 1;
					_buttonId = 0;
				}
				break;
				
				case 11:
				i1xy = _buttonXY;
				if(_buttonXY == 0)
				{
					// Setting _info_state makes Update return early and hides every tile's
					// buttons; _drawState 3 makes OnGUI draw the overlay using the _info_image
					// chosen when the button was pressed.
					_info_state = 1;
					_drawState = 3;
					_direction = 1;
					_buttonId = 0;
				}
				break;
				
				case 21:
				i2xy = _buttonXY;
				if(_buttonXY == 0)
				{
					_info_state = 1;
					_drawState = 3;
					_direction = 1;
					_buttonId = 0;
				}
				break;
				
				case 31:
				i3xy = _buttonXY;
				if(_buttonXY == 0)
				{
					_info_state = 1;
					_drawState = 3;
					_direction = 1;
					_buttonId = 0;
				}
				break;
				
				case 41:
				i4xy = _buttonXY;
				if(_buttonXY == 0)
				{
					_info_state = 1;
					_drawState = 3;
					_direction = 1;
					_buttonId = 0;
				}
				break;
				
				
				case 7:
				_but7XY = _buttonXY;
				// Unlike the other cases, this one does not reset _buttonId itself; the check
				// after this switch does that once the animation reaches 0.
				if(_buttonXY == 0) camera.SendMessage("_SetObjectsBack", 1);
				break;
				
				default:
				break;
			}
			
			// Catches any animation that has finished without a case resetting it, such as exit,
			// so the same action does not repeat on later frames.
			if(_direction == -1 && _buttonXY == 0)
			{
				_direction = 1;
				_buttonId = 0;
			}
		}
	}
	
	/// <summary>
	/// Acts only on a selectedid set by a successful gold check in Update; with 0 nothing happens.
	/// Each case saves the reduced gold under "Golds" and passes the same key that Start reads as a
	/// count to "_SendCreator". Destroy takes effect at the end of the frame, so the messages after
	/// it in the same case still run.
	/// </summary>
	public virtual void SetAccepted () {
		switch(selectedid)
		{
			case 1: _ScreenMenu.goldCount -= 10000;
			PlayerPrefs.SetInt("Golds", _ScreenMenu.goldCount);
			camera.SendMessage("_SendCreator", "windmell");
			Destroy( camera.gameObject.GetComponent("_ObjectStore") );
			camera.SendMessage("_SetStoreBack", 1);
			SendMessage("PlayMoveSound", 3);
			break;
			
			case 2: _ScreenMenu.goldCount -= 20000;
			PlayerPrefs.SetInt("Golds", _ScreenMenu.goldCount);
			camera.SendMessage("_SendCreator", "minezone");
			Destroy( camera.gameObject.GetComponent("_ObjectStore") );
			camera.SendMessage("_SetStoreBack", 1);
			SendMessage("PlayMoveSound", 3);
			break;
			
			case 3: _ScreenMenu.goldCount -= 40000;
			PlayerPrefs.SetInt("Golds", _ScreenMenu.goldCount);
			camera.SendMessage("_SendCreator", "drawwells");
			Destroy( camera.gameObject.GetComponent("_ObjectStore") );
			camera.SendMessage("_SetStoreBack", 1);
			SendMessage("PlayMoveSound", 3);
			break;
			
			case 4: _ScreenMenu.goldCount -= 10000;
			PlayerPrefs.SetInt("Golds", _ScreenMenu.goldCount);
			camera.SendMessage("_SendCreator", "plant");
			Destroy( camera.gameObject.GetComponent("_ObjectStore") );
			camera.SendMessage("_SetStoreBack", 1);
			SendMessage("PlayMoveSound", 3);
			break;
			
			default: break;
		}
	}

	public virtual void OnGUI () {
		
		if(_drawState >= 0)
		{
			// Clearing the skin's button backgrounds makes every GUI.Button below an invisible hit
			// area over the texture drawn just before it.
			GUI.skin.button.normal.background = null;
			GUI.skin.button.active.background = null;
			GUI.skin.button.hover.background = null;
			
			GUI.color 		= new Color32(255,255,255,255);
			// The -8 margin with +16 size overdraws every screen edge; the second layer is drawn
			// at alpha 100 over the first.
			GUI.DrawTexture(new Rect(-8, -8, Screen.width + 16, Screen.height + 16), _background);
			GUI.color 		= new Color32(255,255,255,100);
			GUI.DrawTexture(new Rect(-8, -8, Screen.width + 16, Screen.height + 16), _background2);
			GUI.color 		= new Color32(255,255,255,255);
			
			// Subtracting half the offset while adding the full offset to the size keeps the
			// shrinking texture centred on its spot.
			GUI.DrawTexture(new Rect(Screen.width/32 * 4 - _but1XY / 2, Screen.height/2 - Screen.width/4 + Screen.height/32 - _but1XY / 2, mull + _but1XY, mull + _but1XY), _but1Tex);
			// The buy and info buttons exist only while no overlay is open and the tile is
			// unlocked, so a locked or animating tile cannot be pressed again.
			if(_info_state == 0 && states[0] == 0)
			{
				GUI.DrawTexture(new Rect(factor*34 - Screen.width/512 - i1xy / 2, Screen.height/2 - Screen.width/4 + (Screen.height/64*4) + Screen.width/512 - factor - i1xy / 2, factor*6 + Screen.width/512 + i1xy, factor*6 + Screen.width/512 + i1xy), iButton);
				if(GUI.Button(new Rect(factor*34, Screen.height/2 - Screen.width/4 + Screen.height/64*4, factor*6, factor*6), string.Empty))
				{
					_info_image = (Texture)Resources.Load("Menu_Images/informations/Wind Mell");
					_buttonId = 11;
					SendMessage("_PlayButtonSound");
				}
				
				
				if(GUI.Button(new Rect(Screen.width/32 * 4, Screen.height/2 - Screen.width/4 - Screen.height/64, Screen.width/4, Screen.width/4), string.Empty))
				{
					_but1Tex	= (Texture)Resources.Load("shop/sources/12");
					_buttonId	= 1;
					// Marking the tile busy here hides its buttons for the rest of the animation;
					// Update clears the flag when the animation ends.
					states[0] = 1;
				}
			}
			
			
			GUI.DrawTexture(new Rect(Screen.width/64 * 25 - _but2XY / 2, Screen.height/2 - Screen.width/4 + Screen.height/32 - _but2XY / 2, mull + _but2XY, mull + _but2XY), _but2Tex);
			
			if(_info_state == 0 && states[1] == 0)
			{
				GUI.DrawTexture(new Rect(factor*68 - Screen.width/512 - i2xy / 2, Screen.height/2 - Screen.width/4 + (Screen.height/64*4) + Screen.width/512 - factor - i2xy / 2, factor*6 + Screen.width/512 + i2xy, factor*6 + Screen.width/512 + i2xy), iButton);
				if(GUI.Button(new Rect(factor*68, Screen.height/2 - Screen.width/4 + Screen.height/64*4, factor*6, factor*6), string.Empty))
				{
					_info_image = (Texture)Resources.Load("Menu_Images/informations/Mine Zone");
					_buttonId = 21;
					SendMessage("_PlayButtonSound");
				}
				
				if(GUI.Button(new Rect(Screen.width/64 * 25, Screen.height/2 - Screen.width/4 - Screen.height/64, Screen.width/4, Screen.width/4), string.Empty))
				{
					_but2Tex	= (Texture)Resources.Load("shop/sources/22");
					_buttonId	= 2;
					states[1] = 1;
				}
			}
			
			GUI.DrawTexture(new Rect(Screen.width/32 * 21 - _but3XY / 2, Screen.height/2 - Screen.width/4 + Screen.height/32 - _but3XY / 2, mull + _but3XY, mull + _but3XY), _but3Tex);
			
			if(_info_state == 0 && states[2] == 0)
			{
				GUI.DrawTexture(new Rect(factor*102 - Screen.width/512 - i3xy / 2, Screen.height/2 - Screen.width/4 + (Screen.height/64*4) + Screen.width/512 - factor - i3xy / 2, factor*6 + Screen.width/512 + i3xy, factor*6 + Screen.width/512 + i3xy), iButton);
				if(GUI.Button(new Rect(factor*102, Screen.height/2 - Screen.width/4 + Screen.height/64*4, factor*6, factor*6), string.Empty))
				{
					_info_image = (Texture)Resources.Load("Menu_Images/informations/Draw Wells");
					_buttonId = 31;
					SendMessage("_PlayButtonSound");
				}
				
				if(GUI.Button(new Rect(Screen.width/32 * 21, Screen.height/2 - Screen.width/4 - Screen.height/64, Screen.width/4, Screen.width/4), string.Empty))
				{
					_but3Tex	= (Texture)Resources.Load("shop/sources/32");
					_buttonId	= 3;
					states[2] = 1;
				}
			}
			
			GUI.DrawTexture(new Rect(Screen.width/32 * 4 - _but4XY / 2, Screen.height/2 + Screen.height/64 - _but4XY / 2, mull + _but4XY, mull + _but4XY), _but4Tex);
			if(_info_state == 0 && states[3] == 0)
			{
				GUI.DrawTexture(new Rect(factor*34 - Screen.width/512 - i4xy / 2, Screen.height/2 + Screen.height/64*3 + Screen.width/512 - factor - i4xy / 2, factor*6 + Screen.width/512 + i4xy, factor*6 + Screen.width/512 + i4xy), iButton);
				if(GUI.Button(new Rect(factor*34, Screen.height/2 + Screen.height/64*3, factor*6, factor*6), string.Empty))
				{
					_info_image = (Texture)Resources.Load("Menu_Images/informations/Plant");
					_buttonId = 41;
					SendMessage("_PlayButtonSound");
				}
				
				if(GUI.Button(new Rect(Screen.width/32 * 4, Screen.height/2 + Screen.height/64, Screen.width/4, Screen.width/4), string.Empty))
				{
					_but4Tex	= (Texture)Resources.Load("shop/sources/42");
					_buttonId	= 4;
					states[3] = 1;
				}
			}
			
			GUI.DrawTexture(new Rect(Screen.width/16*5, -8, Screen.width/16*6, Screen.width/20), _caption);
			GUI.DrawTexture(new Rect(Screen.width/4, Screen.height - Screen.width/20 + 4, Screen.width/2, Screen.width/18), _downbar);
			
			GUI.DrawTexture(new Rect(Screen.width - Screen.width/14 - _but7XY / 2,Screen.height - Screen.width/14 - _but7XY / 2, Screen.width/16 + _but7XY, Screen.width/16 + _but7XY), _exitTexture);
			if(GUI.Button(new Rect(Screen.width - Screen.width/14, Screen.height - Screen.width/14, Screen.width/16, Screen.width/16), string.Empty))
			{
				_buttonId = 7;
				SendMessage("_PlayButtonSound");
			}
			
			GUI.skin.label.font = jungle40;
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			
			
			// Labels are right-aligned so each count ends next to its icon.
			GUI.skin.label.normal.textColor			= new Color(1f,0.4f,0);
			GUI.Label(new Rect(Screen.width/2 - factor*28, Screen.height - Screen.width/24, Screen.width/10, Screen.width/20), _diamondCount);
			GUI.DrawTexture(new Rect(Screen.width/2 - factor*15, Screen.height - Screen.width/30, Screen.width/32, Screen.width/32), _diaTex);
			
			GUI.Label(new Rect(Screen.width/2 - factor*13, Screen.height - Screen.width/24, Screen.width/8, Screen.width/20), _goldCount);
			GUI.DrawTexture(new Rect(Screen.width/2 + factor*3, Screen.height - Screen.width/30, Screen.width/32, Screen.width/32), _goldTex);
			
			GUI.Label(new Rect(Screen.width/2 + factor*4, Screen.height - Screen.width/24, Screen.width/8, Screen.width/20), _iksirCount);
			GUI.DrawTexture(new Rect(Screen.width/2 + factor*20, Screen.height - Screen.width/28, Screen.width/32, Screen.width/32), _iksirTex);
			
			if(infoState == 1)
			{
				// The cast is safe because guiop stays a multiple of 5 between 0 and 255.
				GUI.color 		= new Color32(255,255,255,(byte)guiop);
				GUI.BeginGroup(new Rect(Screen.width/16*5, Screen.height/2 - Screen.width/16, Screen.width/16 * 6, Screen.width/16 * 2));
				GUI.DrawTexture(new Rect(0, 0, Screen.width/16 * 6, Screen.width/16 * 2),textarea);
				
				GUI.skin.label.font = fntInfo;
				GUI.skin.label.alignment 			= TextAnchor.MiddleCenter;
				
				GUI.skin.label.normal.textColor 	= Color.black;
				// Drawn first in black, 2 px lower and to the right, as a shadow under the
				// coloured copy.
				GUI.Label(new Rect(2,2, Screen.width/16 * 6, Screen.width/16 * 2), text.ToUpper());
				
				// Type 1 text is green and every other type red.
				if(type == 1) GUI.skin.label.normal.textColor 	= new Color(0.1f,0.55f,0);
				else GUI.skin.label.normal.textColor 			= new Color(0.85f,0,0);
				GUI.Label(new Rect(0,0, Screen.width/16 * 6, Screen.width/16 * 2), text.ToUpper());
				
				GUI.EndGroup();
				GUI.color 		= new Color32(255,255,255,255);
			}
		}
		if(_drawState == 3)
		{
			// The same full-screen box is drawn twice, stacking its background over the shop.
			GUI.Box(new Rect(-(Screen.width / 32), -(Screen.width / 32), Screen.width + Screen.width / 16, Screen.width), string.Empty);
			GUI.Box(new Rect(-(Screen.width / 32), -(Screen.width / 32), Screen.width + Screen.width / 16, Screen.width), string.Empty);
			GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 32 * 8, Screen.height / 2 - Screen.width / 32 * 6, Screen.width / 16 * 8, Screen.width / 16 * 6), _info_image);
			GUI.DrawTexture(new Rect(Screen.width / 2 + Screen.width / 32 * 6 + Screen.width / 128 - 4, Screen.height / 2 + Screen.width / 16 * 3 - Screen.width / 20 - 8, Screen.width / 24, Screen.width / 24), _exitTexture);
			
			if(GUI.Button(new Rect(Screen.width / 2 + Screen.width / 32 * 6 + Screen.width / 128 - 4, Screen.height / 2 + Screen.width / 16 * 3 - Screen.width / 20 - 8, Screen.width / 24, Screen.width / 24), string.Empty))
			{
				// _drawState 1 keeps the shop drawn, since any value of 0 or more draws it, and
				// clearing _info_state lets Update run again.
				_info_state = 0;
				_drawState = 1;
				SendMessage("_PlayButtonSound");
			}
		}
	}
	
	/// <summary>
	/// Groups digits by threes with spaces. For example, 1234567 has length 7, giving one leading
	/// digit and two groups: "1 234 567". When the length is a multiple of 3, the leading part is
	/// empty and the space before the first group is trimmed, so 123456 becomes "123 456".
	/// </summary>
	string _IntStringFormat(int _number)
	{
		string out_string = string.Empty;
		string _numString = string.Empty + _number;
		
		// Digits past the last full group of three form the leading part; a negative number counts
		// its sign as a character, so -1234 gives "-1 234".
		int digitcount 		= _numString.Length / 3;
		int firstdigitscount = _numString.Length - 3 * digitcount;
		
		out_string = string.Empty + _numString.Substring(0, firstdigitscount);
		for(int i = 0; i < digitcount; i++)
			out_string = out_string + " " + _numString.Substring(firstdigitscount + i*3, 3);
		
		return out_string.TrimStart();
	}
	
	public virtual void SetText(int _type)
	{
		type = _type;
		// Any other type keeps the previous text but still restarts the toast.
		if(type == 1) 		text = " Taken";
		else if(type == 2) 	text = "Not enough golds.";
		
		infoState = 1;
		// With a clock of 10.4 s, curtime becomes 12, so the fade-out starts once the rounded
		// clock reaches 12 (from about 11.5 s). The hold is between about 1 and 2 seconds,
		// depending on where the clock falls.
		curtime = (int)(Mathf.Round(Time.realtimeSinceStartup) + 2);
		guiop = 100;
	}
	
	public virtual void Main () {}
}
