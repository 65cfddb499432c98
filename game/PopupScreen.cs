/*
 * Runs a confirmation dialog. SetPopupWindow records the request code, sets the question text and
 * calls SetWindow, which loads textures and fonts and sets drawState to 9; Update and OnGUI do
 * nothing in any other state. A click records the button and plays a sound, and Update animates
 * the press. At the end of the press SetActivite hides the dialog and acts on activeType: code 0
 * resets _ScreenMenu.activeState and quits on ok, while codes 20 to 70 send SetAccepted on ok.
 */
using UnityEngine;

[System.Serializable]
public class PopupScreen : MonoBehaviour{
   
   Texture  _background;
   Texture	_buttonBackG;
   Texture  textarea;
   
   Texture _but1Tex;
   Texture _but2Tex;
   
   Texture[] flags;
   
   Font jungle28;
   
   Font doctor32;
   
   int mull;
   
   
   
   string text ="";
  
   int drawState ;
    int _buttonId;
    int _direction  =1;
 
    int _buttonXY;
	int		_but1XY;
	int		_but2XY;
 
   float _touchDeltaPosX;
   int _scrollPosX;
   int activeType;
   
   public PopupScreen(){
     
     _direction  =1;
     
   }
   
   /// <summary>
   /// This also arms drawing, because Update and OnGUI wait for drawState 9, and SetActivite sets
   /// it to -1 to hide the dialog again.
   /// </summary>
   public void  SetWindow(){
      _background =Resources.Load("MenuScenes/trans") as Texture;
     
      _buttonBackG=Resources.Load("MenuScenes/settings/blueback") as Texture;
     
      textarea=Resources.Load("MenuScenes/message/textarea") as Texture;
      _but1Tex=Resources.Load("MenuScenes/message/ok") as Texture;
      _but2Tex=Resources.Load("MenuScenes/message/cancel") as Texture;
        
      if(Screen.width<1500){
      jungle28=Resources.Load("fonts/jungle28") as Font;
      doctor32=Resources.Load("fonts/doctor32") as Font;
      }
      else{
        jungle28=Resources.Load("fonts/jungle40") as Font;
	    doctor32=Resources.Load("fonts/Doctor40") as Font;
      }
     
      drawState=9;
      
    
      
      
   }
   
   
   
   
   
  public void Update(){
        if(drawState==9)
          { 
          
             
             // The offset steps down by 2 to -8 and back to 0. Reaching 0 resets the state for the
             // next click and passes the pressed button's id to SetActivite.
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
                        SetActivite(1);
                     }
                 break;
                case 2:
                    _but2XY =_buttonXY;
                    if(_buttonXY ==0){
                        _direction =1;
                        _buttonId=0;
                        SetActivite(2);
                     }
                 break;
                }
              }
          
         
        }
  }
   
  public void  OnGUI () {
        if(drawState==9) 
	    { 
                GUI.DrawTexture(new Rect(-60,-60,Screen.width+120, Screen.height+120), _background);
	       
           
            GUI.skin.button.normal.background = null;
            GUI.skin.button.active.background = null;
            GUI.skin.button.hover.background = null;
     
            GUI.skin.textField.font=doctor32;
            GUI.skin.label.font=jungle28;
            GUI.skin.label.alignment=TextAnchor.MiddleCenter; 
            GUI.skin.label.normal.textColor =Color.white;
            // The group is centered and seven sixteenths of the width wide by a quarter tall.
            // Width 1600 gives 700 by 400 at x 450, y height/2-200.
            GUI.BeginGroup( new Rect(Screen.width/2-Screen.width /32* 7,Screen.height/2-(Screen.width /8),  Screen.width/16* 7, Screen.width/4));
//-------------------//
	        GUI.DrawTexture(new Rect(0, 0,Screen.width/16* 7, Screen.width/4),textarea);
    	    GUI.DrawTexture(new Rect(0, 0,Screen.width/16* 7, Screen.width/4),textarea);
   
   
        
           
        
            // Ok, the first button, lands right of cancel, the second. At width 1600 both are 200
            // by 100 at y 240, with ok at x 375 and cancel at x 125.
            GUI.DrawTexture(new Rect(Screen.width /32*9+Screen.width/64-Screen.width /16-_but1XY/2,(Screen.width /4)-Screen.width/10-_but1XY/2,Screen.width /8+_but1XY,  Screen.width /16+_but1XY),_but1Tex);
	        if ( GUI.Button(new Rect(Screen.width /32*9+Screen.width/64-Screen.width /16,(Screen.width /4)-Screen.width/10,Screen.width /8,  Screen.width /16),"")){
		            _buttonId=1;
		
			        SendMessage("_PlayButtonSound");
	        }
            GUI.DrawTexture(new Rect(Screen.width /32*5-Screen.width/64-Screen.width /16-_but2XY/2,(Screen.width /4)-Screen.width/10-_but2XY/2,Screen.width /8+_but2XY,  Screen.width /16+_but2XY),_but2Tex);
            if ( GUI.Button(new Rect(Screen.width /32*5-Screen.width/64-Screen.width /16,(Screen.width /4)-Screen.width/10,Screen.width /8,  Screen.width /16),"")){
		           _buttonId=2;
		
			       SendMessage("_PlayButtonSound");
	        }
	    
       
    
        // The black copy is offset 2 pixels so the orange copy drawn after it shows a shadow.
        GUI.skin.label.normal.textColor =Color.black;
        GUI.Label(new Rect(2, Screen.width/40+2,Screen.width/16*7,  Screen.width/8),text); 
       
       GUI.skin.label.normal.textColor =new Color(1.0f,0.5f,0f);
       GUI.Label(new Rect(0,Screen.width/40, Screen.width/16*7,  Screen.width/8),text);
	   GUI.EndGroup();
       
       
       
        } 
   }
   
  /// <summary>
  /// Codes 0 and 20 through 70 in steps of 10 share one question. Any other code keeps the old text
  /// but still stores activeType and opens the window.
  /// </summary>
  public void  SetPopupWindow(int type){
      
        activeType=type;
      switch(type){
         case 0: //ARE YOU SURE?
         case 20: //ARE YOU SURE?
         case 30: //ARE YOU SURE?
         case 40: //ARE YOU SURE?
         case 50: //ARE YOU SURE?
         case 60: //ARE YOU SURE?
         case 70: //ARE YOU SURE?
          text="ARE YOU SURE?";
          break;
       
        
        }
     
     SetWindow();
  }
  
  public void  SetActivite(int type){
     // Hiding happens first, so the dialog closes even when activeType or the button id matches no
     // case below.
     drawState=-1;
     
      switch(activeType){
        case 0: //ARE YOU SURE?
           switch(type){
            case 1:
             _ScreenMenu.activeState=0;
             Application.Quit();
            break;
            
            case 2:
             _ScreenMenu.activeState=0;
            break;
           } 
          break;
         case 20: //ARE YOU SURE?
         case 30: //ARE YOU SURE?
         case 40: //ARE YOU SURE?
         case 50: //ARE YOU SURE?
         case 60: //ARE YOU SURE?
         case 70: //ARE YOU SURE?
          switch(type){
            case 1:
               
              
              // On ok for codes 20 to 70, SetAccepted goes to every script on this GameObject.
              // Cancel only closes the dialog.
              gameObject.SendMessage("SetAccepted");
               
            break;
            
            case 2:
               
                
            break;
           } 
          break;
      }
     
  }
   
   
   
   public void Main(){}
}
