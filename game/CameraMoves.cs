/*
 * Steers this object by device tilt each frame: sideways tilt yaws it within a 280..90 degree arc
 * and passes the step to _platform via SetMoves. Forward or back tilt pitches it within 280..360,
 * measured against the oldest of 32 stored y readings. It also adds Tutorial on first run and adds
 * MatchStatistics when OtherPlayerDisConnect is called, and draws a timed NO BULLET box.
 */
using UnityEngine;

public class CameraMoves : MonoBehaviour {
	
	public GameObject _platform;
	private float _horAcc;
	private float	_verAcc;
	private int		_state;
	public Font _fnt;
	Font fntInfo;
	Texture textarea;
	private float _touchDeltaPosX;
	private float _touchDeltaPosY;
	public void Start () {
		textarea=(Texture)Resources.Load("shop/textbg");
		if(Screen.width<1500)fntInfo=(Font)Resources.Load("fonts/jungle40");else fntInfo=(Font)Resources.Load("fonts/jungle64");
		SetAccParameters();
		_state=0;
		// A missing key reads 0, so Tutorial is added on the first run only.
		if(PlayerPrefs.GetInt("tutorial")==0){
			PlayerPrefs.SetInt("tutorial",9);
			Camera.mainCamera.gameObject.AddComponent("Tutorial");
		}
	}
	public void Awake(){
		Application.targetFrameRate= 30;
	}
	float[] _accys=new float[32];
	public void SetAccParameters () {
		_horAcc=0;
		_verAcc=Input.acceleration.y;
		for(int _acci=0;_acci<_accys.Length;_acci++)_accys[_acci]=_verAcc;
	}
	int pausestate;
	public void Update () {
		if(pausestate==1){
			Application.LoadLevel("LoginScene");
		}
		if(_state==0){
		var _dirFac=Mathf.Abs(Input.acceleration.x*64);
		if(Mathf.Abs(_horAcc-Input.acceleration.x)>=0.1f)_dirFac=Mathf.Abs(Input.acceleration.x*128);
		// _horAcc stays 0 after SetAccParameters, so this is x times a gain of |x|*64, doubled
		// once |x| reaches 0.1: x = 0.05 gives 0.16 degrees, and x = 0.2 gives 5.12 degrees per
		// frame.
		var _horird=-(_horAcc-Input.acceleration.x)*_dirFac;
		// The pitch step is the drop in y from the oldest stored reading, times 5: a baseline of
		// -0.5 and a y of -0.6 give 0.5 degrees.
		var _verird=(_verAcc-Input.acceleration.y)*5;
		if(Mathf.Abs(_horird)>0.02f&&_horird<0){
			// A step either way is taken only when the yaw after it stays inside the 280..360..90
			// arc.
			if(_InArc(Camera.mainCamera.transform.rotation.eulerAngles.y+_horird,280,90)){
				Quaternion _rot=this.transform.localRotation;
				Vector3 _euler=_rot.eulerAngles;
				_euler.y=_euler.y+_horird;
				_rot.eulerAngles=_euler;
				this.transform.localRotation=_rot;
				 _platform.SendMessage("SetMoves",-_horird);
			}}
		if(Mathf.Abs(_horird)>0.02f&&_horird>0){
			if(_InArc(Camera.mainCamera.transform.rotation.eulerAngles.y+_horird,280,90)){
				Quaternion _rot=this.transform.localRotation;
				Vector3 _euler=_rot.eulerAngles;
				_euler.y=_euler.y+_horird;
				_rot.eulerAngles=_euler;
				this.transform.localRotation=_rot;
				 _platform.SendMessage("SetMoves",-_horird);
			}}
		if(Mathf.Abs(_verird)>0.005f&&_verird<0){
			// Pitch is kept within 280..360 degrees (level reads 0); euler angles wrap, so the
			// checks use the angle after the step, wrapped.
			if(_InArc(Camera.mainCamera.transform.rotation.eulerAngles.x+_verird,280,0)){
				Quaternion _rot=this.transform.localRotation;
				Vector3 _euler=_rot.eulerAngles;
				_euler.x=_euler.x+_verird;
				_rot.eulerAngles=_euler;
				this.transform.localRotation=_rot;
			}
			_SetAccArray(Input.acceleration.y);
		}
		if(Mathf.Abs(_verird)>0.005f&&_verird>0){
			if(_InArc(Camera.mainCamera.transform.rotation.eulerAngles.x+_verird,280,0)){
				Quaternion _rot=this.transform.localRotation;
				Vector3 _euler=_rot.eulerAngles;
				_euler.x=_euler.x+_verird;
				_rot.eulerAngles=_euler;
				this.transform.localRotation=_rot;
			}
		}

		// A y reading more than 0.001 from the newest stored one is shifted in, so the baseline
		// catches up with a held tilt after 32 changes.
		if(Mathf.Abs(Input.acceleration.y-_accys[_accys.Length-1])>0.001f)_SetAccArray(Input.acceleration.y);
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			return;
		}
		if(Input.GetKeyDown(KeyCode.Home))pausestate=1;
		
	}
	/// <summary>
	/// True when the angle, wrapped through 0/360, lies on the arc from 'from' up through 360 to 'to'.
	/// </summary>
	bool _InArc(float angle,float from,float to){
		// 365 wraps to 5 and lies inside 280..90; 275 lies outside.
		angle=(angle+360)%360;
		return angle>=from||angle<=to;
	}
	public void _SetAccArray(float _variable)
	{
	for(int _acci=1;_acci<_accys.Length;_acci++)_accys[_acci-1]=_accys[_acci];
	_accys[_accys.Length-1]=_variable;
	_verAcc=_accys[0];
	}
	public void OtherPlayerDisConnect(int state)
	{	
		// The component check makes repeat calls do nothing.
		if(Camera.mainCamera.gameObject.GetComponent("MatchStatistics")==null){
		Creator.mydata[3]=0;
		Creator.mydata[4]=0;
		Creator.mydata[5]=0;
		Camera.mainCamera.gameObject.AddComponent("MatchStatistics");
		Camera.mainCamera.gameObject.SendMessage("SetStatisticsScene",state);
		}
	}
	int infoState=0;
	int infotime;
	public void OnGUI () {
		// Called at 10.4 s, infotime is 12, so the box hides from 11.5 s, when the rounded time
		// first equals it.
		if(infoState==9&&infotime==Mathf.Round(Time.timeSinceLevelLoad))infoState=-1;
		if(infoState==9){
			// At 1280 wide, integer division gives a 400 by 160 box with its left edge at 440 and
			// its bottom 80 pixels above the screen bottom.
			GUI.BeginGroup (new Rect (Screen.width/2-Screen.width/32*5,Screen.height-(Screen.width/16*3), Screen.width/16*5,Screen.width/16*2));
			GUI.DrawTexture(new Rect (0,0, Screen.width/16*5,Screen.width/16*2),textarea);
	   		GUI.skin.label.font=fntInfo;
	   		GUI.skin.label.alignment=TextAnchor.MiddleCenter;
	   		GUI.skin.label.normal.textColor=Color.black;
	   		GUI.Label(new Rect(2,2,Screen.width/16*5,Screen.width/16*2),"NO BULLET".ToUpper());		
			GUI.skin.label.normal.textColor=new Color(0.85f,0,0);			
			GUI.Label(new Rect(0,0,Screen.width/16*5,Screen.width/16*2),"NO BULLET".ToUpper());
			GUI.EndGroup();
		}
	}
	public void SetInfoWindow(){
		infoState=9;
		infotime=(int)(Mathf.Round(Time.timeSinceLevelLoad)+2);
	}
	
}
