/*
 * Shows a notice panel over a full-screen backdrop, with the message chosen by SetText and a close
 * button in the panel's lower-right corner. A click in OnGUI only records _buttonId and plays a
 * sound. Update then animates the press over several frames and, when it ends, sends InfoClosed or
 * UInfoClosed to scripts on this GameObject. Start loads the textures and font that OnGUI draws
 * with, so it must run first.
 */
using UnityEngine;

[System.Serializable]
public class InfoScreen : MonoBehaviour{
   
   Texture  _background;
   Texture  textarea;
   
   Texture _but1Tex;
   
   Font _fnt28;
   
   int mull;
   
   string  _playerName="";
  
  int _buttonId;
  int _direction  =1;
 
  int _buttonXY;
  
  int		_but1XY;
  int		_but2XY;
 
  float _touchDeltaPosX;
  int _scrollPosX;
  string text ="";
  int tcode;
   public void Start(){
      _background =Resources.Load("MenuScenes/trans") as Texture;
      
      
      textarea=Resources.Load("MenuScenes/message/textarea") as Texture;
      _but1Tex=Resources.Load("exit") as Texture;
      
      if(Screen.width<1500)
      _fnt28=Resources.Load("fonts/jungle40") as Font;
      else
      _fnt28=Resources.Load("fonts/jungle64") as Font;
      _playerName=PlayerPrefs.GetString("Hunter");
      mull =Screen.width /16; 
   }
   
   public void Update(){
      float lastScrollX=0;
       // Each frame moves one eighth of the remaining delta: a delta of 80 moves _scrollPosX by 10
       // and leaves 70. The int cast drops fractions.
       if(Mathf.Abs(_touchDeltaPosX)>0){
        lastScrollX =_touchDeltaPosX/8.0f;
        _scrollPosX = (int)(_scrollPosX+lastScrollX);
        _touchDeltaPosX-=lastScrollX;
        if(_scrollPosX <=-540 && _touchDeltaPosX <2.0f){_touchDeltaPosX=0;}
      }
      //---Check is outoff bounds----//
      if(_scrollPosX >0)
        _touchDeltaPosX=-_scrollPosX;
      else if(_scrollPosX <-540){
         // Past -540 the delta is set to pull back, so a position of -600 gives a delta of 60.
         // Above 0 the delta is minus the position.
         _touchDeltaPosX=-(_scrollPosX+540);
        }
     
    // During the press animation _buttonXY steps 0, -2, -4, -6, -8, flips direction in the frame
    // it reaches -8, then climbs back to 0, eight frames in all.
    if(_buttonId >0)
    {
      switch(_direction){
      case 1: 
        if(_buttonXY >-8)
        _buttonXY -=2;
        if(_buttonXY ==-8)
        _direction =-1;
      break;
      case -1:
        if(_buttonXY <0)
        _buttonXY +=2;
             
      break;
      }
      
      switch(_buttonId){
        case 1:
             
            _but1XY =_buttonXY;
             if(_buttonXY ==0){
                _direction =1;
                _buttonId=0;
                // Codes below 10, including -99, report InfoClosed; codes of 10 and above report
                // UInfoClosed.
                if(tcode<10)
                 SendMessage("InfoClosed");
                else
                 SendMessage("UInfoClosed");
             }
          
          
        break;
      }
    }
   
     
   }
   
   public void OnGUI () { 
      GUI.DrawTexture(new Rect(-60,-60,Screen.width+120, Screen.height+120), _background);
     
      // With no backgrounds GUI.Button draws nothing, so the texture drawn just before it is what
      // shows. These skin changes persist for later GUI code.
      GUI.skin.button.normal.background = null;
    GUI.skin.button.active.background = null;
    GUI.skin.button.hover.background = null;
    
   
    GUI.skin.label.font=_fnt28;
    GUI.skin.label.alignment=TextAnchor.MiddleCenter; 
       GUI.skin.label.normal.textColor =Color.white;
     
	// The panel is centered and nine sixteenths of the width wide, so width 1600 gives 900 by 500
	// at x 350. Each Screen.width /16 truncates before it is multiplied.
	GUI.BeginGroup( new Rect(Screen.width /32* 7,Screen.height /2-(Screen.width/16*5)/2,  Screen.width /16* 9, Screen.width /16*5));
	GUI.DrawTexture(new Rect(0, 0,Screen.width /16* 9, (Screen.width /16*5)),textarea);
    
   
   
	GUI.DrawTexture(new Rect(0, 0,Screen.width /16* 9, (Screen.width /16*5)),textarea);
    // The texture shrinks by the press offset and shifts half of it inward to stay centered on the
    // fixed button rect. At -8 it is 8 pixels smaller and moved 4 pixels.
    GUI.DrawTexture(new Rect(Screen.width /16*9-Screen.width /16-(Screen.width /64)-_but1XY/2,(Screen.width /16*5)-Screen.width /16-(Screen.width /64)-_but1XY/2, Screen.width /16+_but1XY,  Screen.width /16+_but1XY),_but1Tex);
    
	if ( GUI.Button(new Rect(Screen.width /16*9-Screen.width /16-Screen.width /64,(Screen.width /16*5)-Screen.width /16-Screen.width /64, Screen.width /16,  Screen.width /16),"")){
			_buttonId=1;
		
			SendMessage("_PlayButtonSound");
	}
//----border OutLine-------//	
       GUI.skin.label.font=_fnt28;
    GUI.skin.label.alignment=TextAnchor.MiddleCenter; 
       GUI.skin.label.normal.textColor =Color.black;
       // This black copy sits 2 pixels down and right and is drawn first, so the red copy lands on
       // a shadow.
       GUI.Label(new Rect((Screen.width /32)+2, Screen.width /32+2,Screen.width /16*8,  Screen.width /16*4),text); 
       
       GUI.skin.label.normal.textColor =new Color(1.0f,0.1f,0f);
       GUI.Label(new Rect(Screen.width /32,Screen.width /32, Screen.width /16*8,  Screen.width /16*4),text);
	GUI.EndGroup();
    }
   /// <summary>
   /// Unlisted codes still set tcode but keep the previous text.
   /// </summary>
   public void  SetText(int type){
     tcode=type;
     switch(type){
        case 1:
         text=" You don't have enough elixir.";
            break;
        case 2:
         text=" You don't have a gun. You should buy gun in the shop.";
            break;
        case 3:
         text=" You don't have enough bullet. You should buy bullets in the shop.";
            break;
       case 10:
         text=" Your level is must be min. 4.";
            break;
       case 11:
         text=" Your level is must be min. 10.";
            break;
       case 20:
         text=" Huntershack's level is must be min. 2.";
            break;
       case 21:
         text=" Huntershack's level is must be min. 3.";
            break;
       case -99:
         text=" no internet connection.";
            break;
     }
   }
   
   public void Main(){}
}
