/*
 * Draws the accessories shop screen: three item tiles, the diamond, gold and elixir totals, an
 * exit button and a fading message box. Start loads textures and fonts and formats the three
 * totals. Update keeps those strings in step with the totals in _ScreenMenu, runs the press
 * animation and fades the message set by SetText. After a tap on exit, the animation runs first,
 * and then _SetAccesoriesBack with 1 is sent through the camera component.
 */
using UnityEngine;

[System.Serializable]
public class _AccesoriesStore : MonoBehaviour 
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
	private int _drawState = 0;
	
	private Texture _diaTex;
	private Texture _goldTex;
	private Texture _iksirTex;
	
	/// <summary>
	/// Strings built by _IntStringFormat from goldc, ixirc and diac, which hold the last formatted
	/// totals so Update reformats only on change.
	/// </summary>
	private string _goldCount = "";
	private string _iksirCount = "";
	private string _diamondCount = "";
	/// <summary>
	/// mull is the tile side and factor a spacing unit for the bottom counters, fixed at Start; a
	/// 1280-pixel-wide screen gives 300 and 10.
	/// </summary>
	private int mull = 0;
	private int factor = 0;
	
	private int goldc = 0;
	private int ixirc = 0;
	private int diac = 0;
	
	/// <summary>
	/// infoState is 1 while the message shows, curtime is the whole second when it starts fading,
	/// guiop is its alpha from 0 to 255, and type 1 makes the text green, any other red.
	/// </summary>
	private int infoState = 0;
	private Texture textarea;
	private Font fntInfo;
	private int curtime = 0;
	private int guiop = 0;
	private string text="";
	private int type = 0;
	// Use this for initialization
	public void Start () 
	{
		_background = (Texture)Resources.Load("shop/bg");
		_background2 = (Texture)Resources.Load("shop/bgbw");
		
		_caption = (Texture)Resources.Load("shop/accessories/up");
		_downbar = (Texture)Resources.Load("shop/down");
		iButton = (Texture)Resources.Load("shop/info");
		_exitTexture = (Texture)Resources.Load("exit");
		
		_but1Tex = (Texture)Resources.Load("shop/accessories/11");
		_but2Tex = (Texture)Resources.Load("shop/accessories/21");
		_but3Tex = (Texture)Resources.Load("shop/accessories/31");
		
		_diaTex = (Texture)Resources.Load("shop/diam");
		_goldTex = (Texture)Resources.Load("shop/gold");
		_iksirTex = (Texture)Resources.Load("shop/ixir");
		textarea = (Texture)Resources.Load("shop/textbg");
		
		if(Screen.width < 1500)
		{
			jungle40 = (Font)Resources.Load("fonts/jungle21");
			fntInfo = (Font)Resources.Load("fonts/jungle22");
		}
		else
		{
			jungle40 = (Font)Resources.Load("fonts/jungle40");
			fntInfo = (Font)Resources.Load("fonts/jungle36");
		}
		
		goldc = _ScreenMenu.goldCount;
		ixirc = _ScreenMenu.ixirCount;
		diac = _ScreenMenu.diamondCount;
		
		_goldCount = _IntStringFormat(goldc);
		_iksirCount = _IntStringFormat(ixirc);
		_diamondCount = _IntStringFormat(diac);
		
		mull = Screen.width/64*15;
		factor = Screen.width/128;
	}
	
	/// <summary>
	/// _buttonId picks which offset receives _buttonXY: 1 to 3 the tile offsets, 11, 21 and 31 the
	/// i1xy to i3xy offsets, 7 the exit offset.
	/// </summary>
	private int _buttonId, _direction = 1, _buttonXY, _but1XY, _but2XY, _but3XY, _but7XY;
	private int i1xy, i2xy, i3xy;
	
	public void Update () 
	{
		if(infoState == 1)
		{
			// Before the rounded clock reaches curtime, alpha rises by 5 per frame from 100 to
			// 255. After that it falls by 5 per frame, and the box hides at 0, about 51 frames
			// from full.
			if(curtime <= Mathf.Round(Time.realtimeSinceStartup))
				if(guiop > 0)
					guiop = guiop - 5;
				else infoState = 0;
			else if(guiop < 255) guiop = guiop + 5;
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
		
		if(_buttonId > 0)
		{
			// The offset steps 0, -2, -4, -6 and back to 0; each case copies it to the pressed
			// control.
			switch(_direction)
			{
			case 1:
				if(_buttonXY > -6)
					_buttonXY -= 2;			
				if(_buttonXY == -6)
					_direction = -1; 
				break;
			case -1: 
				if(_buttonXY < 0)
					_buttonXY += 2;
				break;
			}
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
				}
				break;
			case 3: 
				_but3XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 11:
				i1xy = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 21:
				i2xy = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 31:
				i3xy = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
				}
				break;
			case 7:
				_but7XY = _buttonXY;
				// Exit acts only once the animation is back at 0; the check below then clears the
				// press.
				if(_buttonXY == 0)
					camera.SendMessage("_SetAccesoriesBack", 1);
				break;
			}	
			// Ends the press for every id, including any not handled above, once the offset has
			// come back to 0.
			if(_direction == -1 && _buttonXY == 0)
			{
				_direction = 1;
				_buttonId = 0;
			}
		}
	}
	
	public void OnGUI()
	{
		if(_drawState >= 0)
		{
			GUI.skin.button.normal.background = null;
			GUI.skin.button.active.background = null;
			GUI.skin.button.hover.background = null;
			
			GUI.color = new Color32(255, 255, 255, 255);
			
			GUI.DrawTexture(new Rect(-8, -8, Screen.width+16, Screen.height+16), _background);	
			GUI.color = new Color32(255, 255, 255, 100);
			// The second background is drawn over the first at alpha 100 of 255, so both show.
			GUI.DrawTexture(new Rect(-8, -8, Screen.width+16, Screen.height+16), _background2);	
			
			GUI.color = new Color32(255, 255, 255, 255);
			
			// Each tile shrinks around its centre: at -6 it moves 3 pixels right and down and
			// loses 6 in width and height.
			GUI.DrawTexture(new Rect(Screen.width/32*4-_but1XY/2, Screen.height/2-Screen.width/5+Screen.height/32 - _but1XY/2, mull+_but1XY, mull+_but1XY), _but1Tex);
			GUI.DrawTexture(new Rect(Screen.width/64*25-_but2XY/2, Screen.height/2-Screen.width/5+Screen.height/32 - _but2XY/2, mull+_but2XY, mull+_but2XY), _but2Tex);
			GUI.DrawTexture(new Rect(Screen.width/32*21-_but3XY/2, Screen.height/2-Screen.width/5+Screen.height/32 - _but3XY/2, mull+_but3XY, mull+_but3XY), _but3Tex);
			
			GUI.DrawTexture(new Rect(Screen.width/16*5, -8, Screen.width/16*6, Screen.width/20), _caption);
			GUI.DrawTexture(new Rect(Screen.width/4, Screen.height-Screen.width/20+4, Screen.width/2, Screen.width/18), _downbar);
			
			GUI.DrawTexture(new Rect(Screen.width-Screen.width/14-_but7XY/2, Screen.height-Screen.width/14-_but7XY/2, Screen.width/16+_but7XY, Screen.width/16+_but7XY), _exitTexture);
			if(GUI.Button(new Rect(Screen.width-Screen.width/14, Screen.height-Screen.width/14, Screen.width/16, Screen.width/16), ""))
			{
				_buttonId = 7;
				SendMessage("_PlayButtonSound");
			}
			
			GUI.skin.label.font = jungle40;
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.skin.label.normal.textColor = new Color(1.0f, 0.4f, 0.0f);
			
			GUI.Label(new Rect(Screen.width/2-factor*28, Screen.height-Screen.width/24, Screen.width/10, Screen.width/20), _diamondCount);
			GUI.DrawTexture(new Rect(Screen.width/2-factor*15, Screen.height-Screen.width/30, Screen.width/32, Screen.width/32), _diaTex);
			
			GUI.Label(new Rect(Screen.width/2-factor*13, Screen.height-Screen.width/24, Screen.width/8, Screen.width/20), _goldCount);
			GUI.DrawTexture(new Rect(Screen.width/2+factor*3, Screen.height-Screen.width/30, Screen.width/32, Screen.width/32), _goldTex);
			
			GUI.Label(new Rect(Screen.width/2+factor*4, Screen.height-Screen.width/24, Screen.width/8, Screen.width/20), _iksirCount);
			GUI.DrawTexture(new Rect(Screen.width/2+factor*20, Screen.height-Screen.width/28, Screen.width/32, Screen.width/32), _iksirTex);
			
			if(infoState == 1)
			{
				GUI.color = new Color32(255, 255, 255, (byte)guiop);
				GUI.BeginGroup(new Rect(Screen.width/16*5, Screen.height/2-Screen.width/16, Screen.width/16*6, Screen.width/16*2));
				GUI.DrawTexture(new Rect(0, 0, Screen.width/16*6, Screen.width/16*2), textarea);
				GUI.skin.label.font = fntInfo;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				GUI.skin.label.normal.textColor = Color.black;
				// Black text offset by 2 pixels serves as a shadow under the coloured copy drawn
				// next.
				GUI.Label(new Rect(2, 2, Screen.width/16*6, Screen.width/16*2), text.ToUpper());
				if(type == 1)
					GUI.skin.label.normal.textColor = new Color(0.1f, 0.55f, 0.0f);
				else
					GUI.skin.label.normal.textColor = new Color(0.85f, 0.0f, 0.0f);
				GUI.Label(new Rect(0, 0, Screen.width/16*6, Screen.width/16*2), text.ToUpper());
				GUI.EndGroup();
			}
		}
	}
	
	/// <summary>
	/// Groups digits by three with spaces, leading remainder first. 1234567 gives "1", " 234", "
	/// 567", so "1 234 567". For 123456 the lead is empty, and TrimStart removes the space that
	/// leaves.
	/// </summary>
	private string _IntStringFormat(int _number)
	{
		string temp = "";
		
		string tStr = ""+_number;
		
		int iSt = tStr.Length/3;
		int firstSS = tStr.Length - 3*iSt;
			
		temp = temp + tStr.Substring(0, firstSS);
		
		for(int ti=0; ti < iSt; ti++)
			temp = temp + " " + tStr.Substring(firstSS+ti*3, 3);
		
		return temp.TrimStart();
	}
	
	/// <summary>
	/// Any type other than 1 or 2 keeps the previous text, shown red. Each call restarts the fade
	/// from alpha 100, with about two whole seconds before fading.
	/// </summary>
	public void SetText(int _type)
	{
		type = _type;
		if(type == 1) text = " Buyed";
		else if(type == 2) text = "Not enough golds.";
		infoState = 1;
		curtime = (int)(Mathf.Round(Time.realtimeSinceStartup)+2);
		guiop = 100;
	}
}
