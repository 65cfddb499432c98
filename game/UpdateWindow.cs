/*
 * Shows a confirmation panel for upgrading a building and charges gold when the player confirms.
 * SetUpgInfo must be called first with a building code, which picks the picture, the price text
 * and the capacity figures; OnGUI draws the panel from those fields every frame. A tap only
 * records which button was hit. Update then plays a short shrink-and-restore animation and, once
 * it ends, either reports 0 through SendMessage("SetUpdateWindow") for cancel or runs SetPrices,
 * which spends the gold and reports the outcome the same way.
 */
using UnityEngine;

[System.Serializable]

public class UpdateWindow : MonoBehaviour
{
	private Texture _background; 
	private Texture _buttonBackG;
	private Texture textarea;
	private Texture _goldTex;
	private Texture _ixirTex;
	private Texture downbar;
	private Texture upbar;
	private Texture plus;
	
	private Texture _but1Tex;
	private Texture _but2Tex;
	private Texture ques;
	private Texture source;//associated bilding to upgrade
	
	private Font _fnt28;
	private Font _fnt40;
	
	/// <summary>
	/// _buttonId is 0 when idle, 1 for cancel and 2 for upgrade. _buttonXY is the animation offset,
	/// copied into _but1XY or _but2XY for the pressed button, and _direction is 1 while it shrinks
	/// and -1 while it grows back.
	/// </summary>
	private int _buttonId = 0;
	private int _direction = 1;
	private int _buttonXY = 0;
	private int _but1XY = 0;
	private int _but2XY = 0;
	
	/// <summary>
	/// Pending horizontal scroll distance; Update moves an eighth of it into _scrollPosX each frame
	/// and pulls _scrollPosX back into the range -540 to 0.
	/// </summary>
	private float _touchDeltaPosX = 0;
	private int _scrollPosX = 0;
	
	private string price = "";
	private string capacity1 = "";
	private string capacity2 = "";
	/// <summary>
	/// Building code from SetUpgInfo; SetPrices charges by it, and OnGUI hides the capacity line
	/// for values under 30.
	/// </summary>
	private int souid = 0;
	// Use this for initialization
	public void Start ()
	{
		_background = (Texture)Resources.Load("MenuScenes/trans");
		_buttonBackG = (Texture)Resources.Load("upgrade/upgrade");
		textarea = (Texture)Resources.Load("MenuScenes/message/textarea");
		
		_goldTex = (Texture)Resources.Load("shop/gold");
		_ixirTex = (Texture)Resources.Load("upgrade/ixir");
		_but1Tex = (Texture)Resources.Load("upgrade/cancel");
		_but2Tex = (Texture)Resources.Load("upgrade/update");
		
		ques = (Texture)Resources.Load("upgrade/ques");
		downbar = (Texture)Resources.Load("upgrade/downbar");
		upbar = (Texture)Resources.Load("upgrade/upbar");
		plus = (Texture)Resources.Load("upgrade/plus");
		
		if(Screen.width < 1500)
		{
			_fnt28 = (Font)Resources.Load("fonts/jungle22");
			_fnt40 = (Font)Resources.Load("fonts/jungle40");
		}
		else
			_fnt28 = (Font)Resources.Load("fonts/jungle40");
	}
	
	// Update is called once per frame
	public void Update ()
	{
		float _amount = 0;
		if(Mathf.Abs(_touchDeltaPosX) > 0)
		{
			// With a pending delta of 80 the view moves 10 this frame and 70 remain, so each frame
			// covers an eighth of what is left. At or past the left limit, a remainder under 2 is
			// dropped so the motion settles.
			_amount = _touchDeltaPosX/8;
			_scrollPosX = (int)(_scrollPosX + _amount);
			_touchDeltaPosX -= _amount;
			if(_scrollPosX <= -540)
				if(_touchDeltaPosX < 2)
					_touchDeltaPosX = 0;
		}
		
		// An overshoot becomes the distance back to the limit: a _scrollPosX of 30 sets the delta
		// to -30, which the easing above then works off.
		if(_scrollPosX > 0) _touchDeltaPosX = -_scrollPosX;
		else if(_scrollPosX < -540) _touchDeltaPosX = -(_scrollPosX+540);
		
		if(_buttonId > 0)
		{
			// The offset steps 0, -2, -4, -6, -8 and back to 0, so the action fires about eight
			// frames after the tap. The first step always leaves 0, so the action cannot fire on
			// the frame of the tap.
			switch(_direction)
			{
			case 1:
				if(_buttonXY > -8)
					_buttonXY -= 2;			
				if(_buttonXY == -8)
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
					// SendMessage calls SetUpdateWindow on the components of this GameObject.
					SendMessage("SetUpdateWindow", 0);
				}
				break;
			case 2: 
				_but2XY = _buttonXY;
				if(_buttonXY == 0)
				{
					_direction = 1;
					_buttonId = 0;
					SetPrices();
				}
				break;
			}	
		}
		
	}
	
	public void OnGUI()
	{
		//----------------------BACK-------------------------
		GUI.DrawTexture(new Rect(-60, -60, Screen.width+120, Screen.height+120), _background);
		
		// The panel is sized from Screen.width only, two thirds wide and half the screen width
		// tall. Positions inside the group below are relative to its corner and scale with the
		// width.
		GUI.DrawTexture(new Rect(Screen.width/6, Screen.height/2-Screen.width/4, Screen.width/3*2, Screen.width/2), _buttonBackG); 
	
		// GUI.skin is shared by all OnGUI code, so these settings carry over to later GUI calls.
		// Empty backgrounds make the buttons invisible hit areas over the drawn textures.
		GUI.skin.button.normal.background = null;
		GUI.skin.button.active.background = null;
		GUI.skin.button.hover.background = null;
		
		GUI.skin.label.font = _fnt28;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.white;
		
		GUI.BeginGroup(new Rect(Screen.width/6, Screen.height/2-Screen.width/4, Screen.width/3*2, Screen.width/2));
		
		// A negative offset shrinks the texture around its centre: at -8 it moves 4 pixels right
		// and down and loses 8 pixels in width and height, while the button rect under it stays
		// fixed.
		GUI.DrawTexture(new Rect(Screen.width/8-_but1XY/2, Screen.width/2-Screen.width/8+Screen.width/64-_but1XY/2, Screen.width/6+_but1XY, Screen.width/12+_but1XY), _but1Tex); 
		if(GUI.Button(new Rect(Screen.width/8, Screen.width/2-Screen.width/8+Screen.width/64, Screen.width/6, Screen.width/12), ""))
		{
			_buttonId = 1;
			SendMessage("_PlayButtonSound");
		}
		
		GUI.DrawTexture(new Rect(Screen.width/8*3-_but2XY/2, Screen.width/2-Screen.width/8+Screen.width/64-_but2XY/2, Screen.width/6+_but2XY, Screen.width/12+_but2XY), _but2Tex); 
		if(GUI.Button(new Rect(Screen.width/8*3, Screen.width/2-Screen.width/8+Screen.width/64, Screen.width/6, Screen.width/12), ""))
		{
			_buttonId = 2;
			SendMessage("_PlayButtonSound");
		}
	
		GUI.DrawTexture(new Rect(Screen.width/3-Screen.width/16*2, Screen.width/16*2-Screen.width/64, Screen.width/16*4, Screen.width/16*4), source);
		
		//------------------PRICE
		GUI.DrawTexture(new Rect(Screen.width/3-Screen.width/64*7, Screen.width/16*5+Screen.width/64, Screen.width/32*7, Screen.width/64*4), downbar);
		
		GUI.skin.label.font = _fnt28;
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
		GUI.skin.label.normal.textColor = Color.white;
		
		if(souid<30)
		{
			GUI.Label(new Rect(Screen.width/32*8, Screen.width/16*5+Screen.width/64, Screen.width/16*2, Screen.width/16), ""+price);
			GUI.DrawTexture(new Rect(Screen.width/32*12, Screen.width/16*5+Screen.width/64+Screen.width/160, Screen.width/20, Screen.width/20), _goldTex);
		}
		else
		{
			// Price and gold icon shift right by 4 pixels per character, so "20 000" (6
			// characters) moves them 24 pixels.
			GUI.Label(new Rect(Screen.width/32*7+(price.Length)*4, Screen.width/16*5+Screen.width/64, Screen.width/16*2, Screen.width/16), ""+price);
			GUI.DrawTexture(new Rect(Screen.width/32*11+(price.Length)*4, Screen.width/16*5+Screen.width/64+Screen.width/160, Screen.width/20, Screen.width/20), _goldTex);
			
			//-----------------CAPACITY--------------
			GUI.DrawTexture(new Rect(Screen.width/3-Screen.width/64*9, Screen.width/16, Screen.width/32*9, Screen.width/64*4), upbar);
			
			// capacity1 is drawn blue and capacity2 green, with a plus sign between them.
			GUI.skin.label.normal.textColor = new Color32(26, 122, 213, 255);
			GUI.Label(new Rect(Screen.width/16*3, Screen.width/16, Screen.width/16, Screen.width/16), ""+capacity1);
			GUI.DrawTexture(new Rect(Screen.width/16*4+Screen.width/512, Screen.width/16+Screen.width/64+Screen.width/128, Screen.width/80, Screen.width/80), plus);
			GUI.skin.label.normal.textColor = new Color32(28, 206, 2, 255);
			GUI.Label(new Rect(Screen.width/16*4, Screen.width/16, Screen.width/16, Screen.width/16), ""+capacity2);
			GUI.DrawTexture(new Rect(Screen.width/16*5+2, Screen.width/16+Screen.width/64, Screen.width/32, Screen.width/32), _ixirTex);
		
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			
			GUI.skin.label.normal.textColor = new Color32(26, 122, 213, 255);
			GUI.Label(new Rect(Screen.width/16*5+Screen.width/32, Screen.width/16, Screen.width/8, Screen.width/16), "per hour");
		//----------------------------------------------------------
		}
		
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(Screen.width/96*5-Screen.width/12, Screen.width/64, Screen.width/16*9, Screen.width/16), "Do you want to upgrade Level 2");
		GUI.DrawTexture(new Rect(Screen.width/96*5-Screen.width/12+Screen.width/16*9, Screen.width/32+Screen.width/256, Screen.width/48, Screen.width/48), ques);
		GUI.EndGroup();	
	}
	
	/// <summary>
	/// A code other than the six listed changes souid but keeps the previous picture and texts.
	/// Codes 10 and 20 leave the capacity strings as they were, and OnGUI does not draw those below
	/// 30.
	/// </summary>
	public void SetUpgInfo(int code)
	{
		souid = code;
		switch(code)
		{
		case 10:
			source = (Texture)Resources.Load("upgrade/shack");
			price = "20 000";
			break;
		case 20:
			source = (Texture)Resources.Load("upgrade/armory");
			price = "10 000";
			break;
		case 30:
			source = (Texture)Resources.Load("upgrade/wind");
			price = "5 000";
			capacity1 = "200";
			capacity2 = "100";
			break;
		case 40:
			source = (Texture)Resources.Load("upgrade/well");
			price = "10 000";
			capacity1 = "400";
			capacity2 = "200";
			break;
		case 50:
			source = (Texture)Resources.Load("upgrade/water");
			price = "20 000";
			capacity1 = "800";
			capacity2 = "400";
			break;
		case 60:
			source = (Texture)Resources.Load("upgrade/plant");
			price = "5 000";
			capacity1 = "200";
			capacity2 = "100";
			break;
		}
	}
	
	/// <summary>
	/// Deducts the cost for souid only when the gold total covers it. With 12 000 gold, code 40
	/// leaves 2 000 and reports 1, while code 50 reports 0 and changes nothing. These costs mirror
	/// the price strings in SetUpgInfo.
	/// </summary>
	public void SetPrices()
	{
		int res = 0;
		switch(souid)
		{
		case 10:
			if(_ScreenMenu.goldCount >= 20000)
			{
				_ScreenMenu.goldCount -=20000;
				res = 1;
			}
			break;
		case 20:
			if(_ScreenMenu.goldCount >= 10000)
			{
				_ScreenMenu.goldCount -=10000;
				res = 1;
			}
			break;
		case 30:
			if(_ScreenMenu.goldCount >= 5000)
			{
				_ScreenMenu.goldCount -=5000;
				res = 1;
				capacity1 = "200";
				capacity2 = "100";
			}
			break;
		case 40:
			if(_ScreenMenu.goldCount >= 10000)
			{
				_ScreenMenu.goldCount -=10000;
				res = 1;
				capacity1 = "400";
				capacity2 = "200";
			}
			break;
		case 50:
			if(_ScreenMenu.goldCount >= 20000)
			{
				_ScreenMenu.goldCount -=20000;
				res = 1;
				capacity1 = "800";
				capacity2 = "400";
			}
			break;
		case 60:
			if(_ScreenMenu.goldCount >= 5000)
			{
				_ScreenMenu.goldCount -=5000;
				res = 1;
				capacity1 = "200";
				capacity2 = "100";
			}
			break;
		}
		// The total is saved under "Golds" only after a purchase; the result (1 bought, 0 not) is
		// reported in both cases.
		if (res == 1) PlayerPrefs.SetInt("Golds", _ScreenMenu.goldCount);
		SendMessage("SetUpdateWindow", res);
	}
	
}
