/*
 * Shows the fixed text "You don't have any messages." on a panel over a full-screen backdrop and a
 * blue frame, with cancel and ok buttons along the bottom. A click only records which button was
 * pressed and plays a sound. Update then runs a press animation for that button, and when it
 * finishes either button sends MessagesClosed to scripts on this GameObject. Start loads every
 * texture and the font, so it must run before OnGUI.
 */
using UnityEngine;

[System.Serializable]
public class MessageScreen : MonoBehaviour{
   
   Texture  _background;
   Texture	_buttonBackG;
   Texture  textarea;
   
   Texture _but1Tex;
   Texture _but2Tex;
   
   Font _fnt28;
   
   string  _playerName="";
  
  int _buttonId;
  int _direction  =1;
 
  int _buttonXY;
  
  int		_but1XY;
  int		_but2XY;
 
  float _touchDeltaPosX;
  int _scrollPosX;
  
   public void Start(){
      _background =Resources.Load("MenuScenes/trans") as Texture;
      
      _buttonBackG=Resources.Load("MenuScenes/settings/blueback") as Texture;
      
      textarea=Resources.Load("MenuScenes/message/textarea") as Texture;
      _but1Tex=Resources.Load("MenuScenes/message/cancel") as Texture;
      _but2Tex=Resources.Load("MenuScenes/message/ok") as Texture;
      
      if(Screen.width<1500)
      _fnt28=Resources.Load("fonts/jungle22") as Font;
      else
      _fnt28=Resources.Load("fonts/jungle40") as Font;
      _playerName=PlayerPrefs.GetString("Hunter");
      
   }
   
   public void Update(){
      float lastScrollX=0;
       if(Mathf.Abs(_touchDeltaPosX)>0){
        lastScrollX =_touchDeltaPosX/8.0f;
        _scrollPosX = (int)(_scrollPosX+lastScrollX);
        _touchDeltaPosX-=lastScrollX;
        // At or beyond -540, a remaining delta under 2 is zeroed, which ends the easing there.
        if(_scrollPosX <=-540 && _touchDeltaPosX <2.0f){_touchDeltaPosX=0;}
      }
      //---Check is outoff bounds----//
      if(_scrollPosX >0)
        _touchDeltaPosX=-_scrollPosX;
      else if(_scrollPosX <-540){
         _touchDeltaPosX=-(_scrollPosX+540);
        }
     
    if(_buttonId >0)
    {
      // A _direction of 1 shrinks the offset by 2 per frame until -8 and then flips. A _direction
      // of -1 grows it back to 0, which the cases below treat as the end of the press.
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
      
      // Only the pressed button's offset is copied, so only its texture animates while the other
      // stays at its last value.
      switch(_buttonId){
        case 1:
             
            _but1XY =_buttonXY;
             if(_buttonXY ==0){
                _direction =1;
                _buttonId=0;
                SendMessage("MessagesClosed");
             }
          
          
        break;
      case 2:
        
            _but2XY =_buttonXY;
             if(_buttonXY ==0){
                _direction =1;
                _buttonId=0;
                SendMessage("MessagesClosed");
             }
        
        break;
      }
    }
   
     
   }
   
   public void OnGUI () { 
      GUI.DrawTexture(new Rect(-60,-60,Screen.width+120, Screen.height+120), _background);
     // The blue frame and the group below share one rect, two thirds of the width wide and half
     // the width tall, centered both ways. Width 1200 gives 800 by 600 at x 200.
     GUI.DrawTexture(new Rect(Screen.width/6, Screen.height/2-(Screen.width/4), Screen.width/3*2,  Screen.width/2),_buttonBackG);
      
      GUI.skin.button.normal.background = null;
    GUI.skin.button.active.background = null;
    GUI.skin.button.hover.background = null;
    
   
    GUI.skin.label.font=_fnt28;
    GUI.skin.label.alignment=TextAnchor.MiddleCenter; 
       GUI.skin.label.normal.textColor =Color.white;
     
	GUI.BeginGroup( new Rect(Screen.width/6, Screen.height/2-(Screen.width/4), Screen.width/3*2,  Screen.width/2));
	GUI.DrawTexture(new Rect(Screen.width /96*5, Screen.width /22,Screen.width /16*9,  Screen.width /16*5),textarea);
   // Inside the group, cancel sits at x width/8 and ok at width/8*3. Both are width/6 by width/12
   // and start width/8 above the group's bottom. Each texture grows by its offset and shifts by
   // half of it, so the shrink stays centered.
   GUI.DrawTexture(new Rect(Screen.width /8-_but1XY/2,Screen.width /2- Screen.width /8-_but1XY/2,Screen.width /6+_but1XY,  Screen.width /12+_but1XY),_but1Tex);
	if ( GUI.Button(new Rect(Screen.width /8 ,Screen.width /2- Screen.width /8,Screen.width /6,  Screen.width /12),"")){
			_buttonId=1;
		
			SendMessage("_PlayButtonSound");
	}
   GUI.DrawTexture(new Rect(Screen.width /8*3-_but2XY/2,Screen.width /2- Screen.width /8-_but2XY/2,Screen.width /6+_but2XY,  Screen.width /12+_but2XY),_but2Tex);
     if ( GUI.Button(new Rect(Screen.width /8*3,Screen.width /2- Screen.width /8,Screen.width /6,  Screen.width /12),"")){
			 _buttonId=2;
		
			 SendMessage("_PlayButtonSound");
	}
//----border OutLine-------//	
       GUI.skin.label.font=_fnt28;
    GUI.skin.label.alignment=TextAnchor.MiddleCenter; 
       GUI.skin.label.normal.textColor =Color.black;
       // A black copy is drawn first, 2 pixels down and right, then the orange copy goes on top,
       // giving the text a drop shadow.
       GUI.Label(new Rect(Screen.width /96*5+2, Screen.width /32+2,Screen.width /16*9,  Screen.width /3),"You don't have any messages."); 
       
       GUI.skin.label.normal.textColor =new Color(1.0f,0.5f,0f);
       GUI.Label(new Rect(Screen.width /96*5, Screen.width /32,Screen.width /16*9,  Screen.width /3),"You don't have any messages.");
	GUI.EndGroup();
    }
   public void Main(){}
}
