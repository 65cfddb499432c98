/*
 * Shows a shop screen where diamonds are traded for gold or ixir, drawn with Unity's
 * immediate-mode GUI. OnGUI turns a tap on one of six pack icons, or on the exit icon, into a
 * button id. Update then plays a short shrink-and-return animation for that id and, when it ends,
 * either opens a confirmation popup through SendMessage or shows a "not enough diamonds" notice.
 * SetAccepted applies the pack remembered in selectedid to the shared balances on _ScreenMenu and
 * saves them to PlayerPrefs, and Update redraws the balance labels whenever those shared counts
 * change.
 */
using UnityEngine;

[System.Serializable]
public class _DimaondScreen : MonoBehaviour 
{
	private Texture 		_exitTexture;

	private Texture 		_background;
	private Texture 		_background2;
	private Texture 		_buttonBackG;
	private Texture 		_caption;
	private Texture 		_downbar;

	private Texture 		_but1Tex;
	private Texture 		_but2Tex;
	private Texture 		_but3Tex;
	private Texture 		_but4Tex;
	private Texture 		_but5Tex;
	private Texture 		_but6Tex;

	private Font 			jungle40;

	private int 			_drawState = 0;
	private Texture 		_diaTex;
	private Texture 		_goldTex;
	private Texture 		_iksirTex;

	/// <summary>
	/// Display copies of the balances, already grouped by _IntStringFormat, so OnGUI does not
	/// reformat them every frame.
	/// </summary>
	private string 			_goldCount;
	private string 			_iksirCount;
	private string 			_diamondCount;

	/// <summary>
	/// Icon side length and a layout step, both computed once from Screen.width in Start.
	/// </summary>
	private int 			mull = 0;
	private int 			factor = 0;

	/// <summary>
	/// Last balances seen on _ScreenMenu, used in Update to spot changes and reformat only then.
	/// </summary>
	private int 			goldc = 0;
	private int 			ixirc = 0;
	private int 			diac = 0;

	/// <summary>
	/// Notice state: infoState 1 means a notice is showing, guiop is its alpha, curtime is the
	/// whole second after which it starts fading, and type picks its colour.
	/// </summary>
	private int 			infoState = 0;
	private Texture 		textarea;
	private Font 			fntInfo;
	private int 			curtime = 0;
	private int 			guiop = 0;
	private string 			text = string.Empty;
	private int 			type = 0;

	/// <summary>
	/// _buttonId is the pressed button (0 for none), _buttonXY the current animation offset, and
	/// _direction whether it is shrinking (1) or growing back (-1); each button keeps its own copy
	/// of the offset for drawing.
	/// </summary>
	private int 			_buttonId = 0;
	private int 			_direction = 1;
	private int 			_buttonXY = 0;
	private int 			_but1XY = 0;
	private int 			_but2XY = 0;
	private int 			_but3XY = 0;
	private int 			_but4XY = 0;
	private int 			_but5XY = 0;
	private int 			_but6XY = 0;
	private int 			_but7XY = 0;
	private int 			selectedid = 0;

	
	public virtual void Start () 
	{
		_background = Resources.Load("shop/bg") as Texture;
		_background2 = Resources.Load("shop/bgbw") as Texture;
		_caption = Resources.Load("shop/riches/up") as Texture;
		_downbar = Resources.Load("shop/down") as Texture;

		_exitTexture = Resources.Load("exit") as Texture;

		_but1Tex = Resources.Load("shop/riches/1") as Texture;
		_but2Tex = Resources.Load("shop/riches/2") as Texture;
		_but3Tex = Resources.Load("shop/riches/3") as Texture;
		_but4Tex = Resources.Load("shop/riches/4") as Texture;
		_but5Tex = Resources.Load("shop/riches/5") as Texture;
		_but6Tex = Resources.Load("shop/riches/6") as Texture;

		_diaTex = Resources.Load("shop/diam") as Texture;
		_goldTex = Resources.Load("shop/gold") as Texture;
		_iksirTex = Resources.Load("shop/ixir") as Texture;

		textarea = Resources.Load("shop/textbg") as Texture;
		
		// Narrow screens get the smaller font pair so the labels fit the layout, which is scaled
		// from Screen.width.
		if(Screen.width < 1500)
	  	{
		 	jungle40 = Resources.Load("fonts/jungle21") as Font;
			fntInfo = Resources.Load("fonts/jungle22") as Font;
		}
		else
		{
			jungle40 = Resources.Load("fonts/jungle40") as Font;
			fntInfo = Resources.Load("fonts/jungle36") as Font;
		}

		goldc = _ScreenMenu.goldCount;
		ixirc = _ScreenMenu.ixirCount;
		diac = _ScreenMenu.diamondCount;

		_goldCount = _IntStringFormat(goldc);
		_iksirCount = _IntStringFormat(ixirc);
		_diamondCount = _IntStringFormat(diac);

		// Integer division comes first: at width 1280, mull = 20*14 = 280 and factor = 10.
		mull = Screen.width/64*14;
		factor = Screen.width/128;
	}

	
	public virtual void Update ()
	{
		// The alpha rises by 5 per frame while the deadline is ahead, from 100 up to exactly 255
		// after 31 steps. After that it falls by 5 per frame to 0, then the notice is hidden.
		if(infoState == 1)
		{
			if(curtime > Mathf.Round(Time.realtimeSinceStartup))
			{
				if(guiop<255)
					guiop += 5;
			}
			else
			{
				if(guiop > 0)
					guiop -= 5;
				else
					infoState = 0;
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

		// The offset steps 0, -2, -4, -6, where direction flips, then -4, -2, 0. So a press
		// resolves on the sixth Update, when the offset is back at 0.
		if(_buttonId>0)
		{
			switch(_direction)
			{
				case 1:
					if(_buttonXY>-6)
						_buttonXY-=2;
					if(_buttonXY==-6)
						_direction = -1;
						
					break;
					
				case -1:
					if(_buttonXY<0)
						_buttonXY+=2;
					break;
				}

			switch(_buttonId)
			{
				case 1:
						_but1XY = _buttonXY;
						if(_buttonXY == 0)
						{
							// Each pack's diamond price is checked here, before the popup opens:
							// 19, 99 or 199 for both rows. A player who cannot afford the pack
							// gets the red notice instead.
							if(_ScreenMenu.diamondCount >= 19)
							{
								selectedid = 1;
								// Only the choice is stored at this point; the balances change
								// later, in SetAccepted.
								gameObject.SendMessage("SetPopupWindow", 30);
							}
							else
								SetText(2);
							
							_direction = 1;
							_buttonId = 0;
						}
					break;
					
				case 2:
						_but2XY = _buttonXY;
						if(_buttonXY == 0)
						{
							if(_ScreenMenu.diamondCount >= 99)
							{
								selectedid = 2;
								gameObject.SendMessage("SetPopupWindow", 30);
							}
							else
								SetText(2);

							_direction = 1;
							_buttonId = 0;
						}
					break;
					
				case 3:
						_but3XY = _buttonXY;
						if(_buttonXY == 0)
						{
							if(_ScreenMenu.diamondCount >= 199)
							{
								selectedid = 3;
								gameObject.SendMessage("SetPopupWindow", 30);
							}
							else
								SetText(2);

							_direction = 1;
							_buttonId = 0;
						}
					break;
					
				case 4:
						_but4XY = _buttonXY;
						if(_buttonXY == 0)
						{
							if(_ScreenMenu.diamondCount >= 19)
							{
								selectedid = 4;
								gameObject.SendMessage("SetPopupWindow", 30);
							}
							else
								SetText(2);
							
							_direction = 1;
							_buttonId = 0;
						}
					break;
					 
				case 5:
						_but5XY = _buttonXY;
						if(_buttonXY == 0)
						{
							if(_ScreenMenu.diamondCount >= 99)
							{
								selectedid = 5;
								gameObject.SendMessage("SetPopupWindow", 30);
							}
							else
								SetText(2);

							_direction = 1;
							_buttonId = 0;
						}
					break;
					
				case 6:
						_but6XY = _buttonXY;
						if(_buttonXY == 0)
						{
 							if(_ScreenMenu.diamondCount >= 199)
							{
								selectedid = 6;
								gameObject.SendMessage("SetPopupWindow", 30);
							}
							else
								SetText(2);
							
							_direction = 1;
							_buttonId = 0;
						}
					break;

				case 7:
						// The exit button has no affordability check. When its animation ends, the
						// camera object is told to leave this screen.
						_but7XY = _buttonXY;
						if(_buttonXY == 0)
							camera.SendMessage("_SetDiamondBack", 1);
					break;	
			}


			// Catches the end of the animation for any button that did not reset itself, which
			// means id 7, so new presses are accepted again.
			if(_direction == -1 && _buttonXY == 0)
			{
				_direction = 1;
				_buttonId = 0;
			}
		}
	}

	
	public virtual void OnGUI()
	{
		if(_drawState >=0)
		{
			// Clearing the button backgrounds makes every GUI.Button an invisible hit area over
			// the drawn icons.
			GUI.skin.button.normal.background = null;
			GUI.skin.button.active.background = null;
			GUI.skin.button.hover.background = null;
		
			GUI.color = new Color32(255,255,255,255);
			GUI.DrawTexture(new Rect(-8,-8,Screen.width + 16, Screen.height + 16),_background);

			// The second background is drawn at about 40% alpha over the first to tint it.
			GUI.color = new Color32(255,255,255,100);
			GUI.DrawTexture(new Rect(-8,-8,Screen.width + 16, Screen.height + 16),_background2);

			GUI.color = new Color32(255,255,255,255);

			// Icons sit in three columns (width/32*4, width/64*25, width/32*21), one row above and
			// one below the vertical centre. The negative offset shrinks the icon by up to 6 px
			// and shifts it by half that, so it stays centred.
			GUI.DrawTexture(new Rect(Screen.width/32*4 - _but1XY/2 ,Screen.height/2-Screen.width/4+Screen.height/32 - _but1XY/2, mull + _but1XY, mull + _but1XY),_but1Tex);
			// The hit area is width/4 square, slightly larger than the icon's width/64*14, and it
			// is placed at a different vertical offset. A press waits until the last one's
			// animation is over.
			if(GUI.Button(new Rect(Screen.width/32*4 ,Screen.height/2-Screen.width/4-Screen.height/64, Screen.width/4, Screen.width/4), string.Empty) && _buttonId == 0) _buttonId = 1; 
		
			GUI.DrawTexture(new Rect(Screen.width/64*25 - _but2XY/2 ,Screen.height/2-Screen.width/4+Screen.height/32 - _but2XY/2, mull + _but2XY, mull + _but2XY),_but2Tex);
			if(GUI.Button(new Rect(Screen.width/64*25 ,Screen.height/2-Screen.width/4-Screen.height/64, Screen.width/4, Screen.width/4), string.Empty) && _buttonId == 0) _buttonId = 2;

			GUI.DrawTexture(new Rect(Screen.width/32*21 - _but3XY/2 ,Screen.height/2-Screen.width/4+Screen.height/32 - _but3XY/2, mull + _but3XY, mull + _but3XY),_but3Tex);
			if(GUI.Button(new Rect(Screen.width/32*21 ,Screen.height/2-Screen.width/4-Screen.height/64, Screen.width/4, Screen.width/4), string.Empty) && _buttonId == 0) _buttonId = 3;

			GUI.DrawTexture(new Rect(Screen.width/32*4 - _but4XY/2, Screen.height/2+Screen.height/64 - _but4XY/2 ,mull + _but4XY, mull + _but4XY),_but4Tex);
			if(GUI.Button(new Rect(Screen.width/32*4 ,Screen.height/2+Screen.height/64, Screen.width/4, Screen.width/4), string.Empty) && _buttonId == 0) _buttonId = 4; 

			GUI.DrawTexture(new Rect(Screen.width/64*25 - _but5XY/2 ,Screen.height/2+Screen.height/64 - _but5XY/2, mull + _but5XY, mull + _but5XY),_but5Tex);
			if(GUI.Button(new Rect(Screen.width/64*25,Screen.height/2+Screen.height/64, Screen.width/4, Screen.width/4), string.Empty) && _buttonId == 0) _buttonId = 5;

			GUI.DrawTexture(new Rect(Screen.width/32*21 - _but6XY/2 ,Screen.height/2+Screen.height/64 - _but6XY/2, mull + _but6XY, mull + _but6XY),_but6Tex);
			if(GUI.Button(new Rect(Screen.width/32*21 ,Screen.height/2+Screen.height/64, Screen.width/4, Screen.width/4), string.Empty) && _buttonId == 0) _buttonId = 6;

			GUI.DrawTexture(new Rect(Screen.width/16*5,-8,Screen.width/16*6, Screen.width/20),_caption);

			GUI.DrawTexture(new Rect(Screen.width/4,Screen.height - Screen.width/20 + 4, Screen.width/2, Screen.width/18),_downbar);
			GUI.DrawTexture(new Rect(Screen.width - Screen.width/14 - _but7XY/2, Screen.height - Screen.width/14 - _but7XY/2, Screen.width/16 + _but7XY, Screen.width/16 + _but7XY), _exitTexture);
			// This press is not gated on _buttonId, and it plays the click sound at once.
			if(GUI.Button(new Rect(Screen.width - Screen.width/14, Screen.height - Screen.width/14 , Screen.width/16, Screen.width/16), string.Empty)) 
			{
				_buttonId = 7;
				SendMessage("_PlayButtonSound");
			}

			GUI.skin.label.font = jungle40;
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.skin.label.normal.textColor = new Color(1,0.4f,0);

			// Diamond, gold and ixir counts are placed around the screen centre in multiples of
			// factor, each followed by its icon.
			GUI.Label(new Rect(Screen.width/2 - factor*28,Screen.height - Screen.width/24, Screen.width/10 , Screen.width/20),_diamondCount);
			GUI.DrawTexture(new Rect(Screen.width/2 - factor*15,Screen.height - Screen.width/30, Screen.width/32 , Screen.width/32),_diaTex);

			GUI.Label(new Rect(Screen.width/2 - factor*13,Screen.height - Screen.width/24, Screen.width/8 , Screen.width/20),_goldCount);
			GUI.DrawTexture(new Rect(Screen.width/2 + factor*3,Screen.height - Screen.width/30, Screen.width/32 , Screen.width/32),_goldTex);

			GUI.Label(new Rect(Screen.width/2 + factor*4,Screen.height - Screen.width/24, Screen.width/8 , Screen.width/20),_iksirCount);
			GUI.DrawTexture(new Rect(Screen.width/2 + factor*20,Screen.height - Screen.width/28, Screen.width/32 , Screen.width/32),_iksirTex);

			// Everything in the notice group, including its background, uses the fading alpha.
			if(infoState == 1)
			{	
					GUI.color = new Color32(255,255,255,(byte)guiop);
					GUI.BeginGroup(new Rect(Screen.width/16*5,Screen.height/2-Screen.width/16, Screen.width/16*6, Screen.width/16*2));
						GUI.DrawTexture(new Rect(0,0, Screen.width/16*6, Screen.width/16*2), textarea);

						GUI.skin.label.font = fntInfo;
						GUI.skin.label.alignment = TextAnchor.MiddleCenter;
						GUI.skin.label.normal.textColor = Color.black;
						// The black copy is offset by 2 px and sits under the coloured copy to act
						// as a shadow.
						GUI.Label(new Rect(2,2, Screen.width/16*6, Screen.width/16*2), text.ToUpper());
						
						if(type==1)
							GUI.skin.label.normal.textColor = new Color(0.1f, 0.55f, 0);
						else
							GUI.skin.label.normal.textColor = new Color(0.85f, 0, 0);

						GUI.Label(new Rect(0,0, Screen.width/16*6, Screen.width/16*2), text.ToUpper());
					GUI.EndGroup();
			}
		}
	}


	/// <summary>
	/// Groups the digits in threes with spaces: 1234567 gives _d=1 and _s=2, so "1" + " 234" + "
	/// 567" = "1 234 567". For 123456, _d=0, so the result starts with a space, which TrimStart
	/// removes.
	/// </summary>
	private string _IntStringFormat(int _number)
	{
		string _tmp = string.Empty;
		string _number2 = string.Empty + _number;
				
		int _d = _number2.Length%3;
		int _s = _number2.Length/3;
		
		_tmp = string.Empty + _number2.Substring(0,_d);
		
		for(int i=0; i<_s; i++)
			_tmp = _tmp + " " + _number2.Substring(+_d + (i*3),3);
		
		return _tmp.TrimStart();
	}


	/// <summary>
	/// Type 1 shows green text and every other type red. Any type other than 1 or 2 keeps the
	/// previous text. The notice stays opaque-rising for about two whole seconds before it fades.
	/// </summary>
	public virtual void SetText(int _type)
	{
		type = _type;

		if(type == 1)
			text = " Taken";
		else if(type == 2)
			text = "Not enough diamonds.";

		infoState = 1;
		// The deadline is rounded to whole seconds, in the same way Update rounds the current
		// time, so both sides compare like values.
		curtime = (int)(Mathf.Round(Time.realtimeSinceStartup)+2);
		guiop = 100;
	}


	/// <summary>
	/// Applies the pack chosen in Update without checking the balance again. It debits the
	/// diamonds, credits gold (packs 1 to 3) or ixir (packs 4 to 6), and saves both changed values.
	/// If selectedid is 0 or unknown, nothing changes.
	/// </summary>
	public virtual void SetAccepted()
	{
		switch(selectedid)
		{
			case 1:
				// 19, 99 and 199 diamonds buy 10000, 75000 and 200000 gold. The matching ixir
				// packs below give 1000, 7500 and 20000.
				_ScreenMenu.diamondCount -= 19;
				_ScreenMenu.goldCount += 10000;
				
				// Saving right away keeps the stored balances matching the shared counts that
				// Update shows.
				PlayerPrefs.SetInt("Golds",_ScreenMenu.goldCount);
				PlayerPrefs.SetInt("Diamonds",_ScreenMenu.diamondCount);
				SendMessage("PlayMoveSound",3);
			break;

			case 2:
				_ScreenMenu.diamondCount -= 99;
				_ScreenMenu.goldCount += 75000;
				
				PlayerPrefs.SetInt("Golds",_ScreenMenu.goldCount);
				PlayerPrefs.SetInt("Diamonds",_ScreenMenu.diamondCount);
				SendMessage("PlayMoveSound",3);
			break;

			case 3:
				_ScreenMenu.diamondCount -= 199;
				_ScreenMenu.goldCount += 200000;
				
				PlayerPrefs.SetInt("Golds",_ScreenMenu.goldCount);
				PlayerPrefs.SetInt("Diamonds",_ScreenMenu.diamondCount);
				SendMessage("PlayMoveSound",3);
			break;

			case 4:
				_ScreenMenu.diamondCount -= 19;
				_ScreenMenu.ixirCount += 1000;

				PlayerPrefs.SetInt("ixir",_ScreenMenu.ixirCount);
				PlayerPrefs.SetInt("Diamonds",_ScreenMenu.diamondCount);
				SendMessage("PlayMoveSound",3);
			break;

			case 5:
				_ScreenMenu.diamondCount -= 99;
				_ScreenMenu.ixirCount += 7500;
				
				PlayerPrefs.SetInt("ixir",_ScreenMenu.ixirCount);
				PlayerPrefs.SetInt("Diamonds",_ScreenMenu.diamondCount);
				SendMessage("PlayMoveSound",3);
			break;

			case 6:
				_ScreenMenu.diamondCount -= 199;
				_ScreenMenu.ixirCount += 20000;
				
				PlayerPrefs.SetInt("ixir",_ScreenMenu.ixirCount);
				PlayerPrefs.SetInt("Diamonds",_ScreenMenu.diamondCount);
				SendMessage("PlayMoveSound",3);
			break;
		}
	}
}
