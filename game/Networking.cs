/*
 * Shows a searching screen while a match is set up. Awake asks networkManager to join a game, and
 * OnGUI animates the compass and blinking text until Created is called. An exit button bounces and
 * then returns to the login scene. The counters in OnGUI move once per GUI event, and Unity can
 * send several such events per frame.
 */
using System;
using UnityEngine;

[Serializable]
public class Networking : MonoBehaviour
{
	public Font _fnt;
	
	private int time;
	
	private int cid;
	
	private int addx;
	
	private bool found;
	
	public GameObject networkManager;
	
	public Texture2D[] compass;
	
	private Texture2D button;
	
	private bool isJoined;
	
	private int _but1XY;
	
	private int _buttonId;
	
	private int _direction = 1;
	
	private int _buttonXY;
	
	public Networking()
	{
	}
	
	public virtual void Start()
	{
		// Resets the saved avatCount to 0 each time this scene starts.
		PlayerPrefs.SetInt("avatCount", 0);
		button = (Texture2D)Resources.Load("DuelloSceneTextures/exit");
		if (Screen.width < 1500)
		{
			_fnt = (Font)Resources.Load("fonts/jungle40");
		}
		else
		{
			_fnt = (Font)Resources.Load("fonts/jungle64");
		}
	}
	
	public virtual void Update()
	{
		// The same press bounce as the result screen: eight steps down to -8 and back, then the
		// login scene loads.
		if (_buttonId > 0)
		{
			switch (_direction)
			{
				case 1:
				{
					if (_buttonXY > -8)
					{
						_buttonXY -= 2;
					}
					if (_buttonXY == -8)
					{
						_direction = -1;
					}
					break;
				}
				case -1:
				{
					if (_buttonXY < 0)
					{
						_buttonXY += 2;
					}
					if (_buttonXY == 0)
					{
						_direction = 1;
					}
					break;
				}
				case 0:
				{
					break;
				}
			}
			_but1XY = _buttonXY;
			if (_buttonXY == 0)
			{
				Application.LoadLevel("LoginScene");
			}
		}
	}
	
	public virtual void OnGUI()
	{
		if (!found)
		{
			time++;
			int textHidden = 0;
			// The text shows for 30 calls and hides for 30, out of every 60.
			if (time % 60 < 30)
			{
				textHidden = 1;
			}
			addx++;
			GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 16 - compass[cid].width / 2, Screen.height / 2 - compass[cid].height / 2, compass[cid].width, compass[cid].height), compass[cid]);
			// The compass frame advances every 5 calls and wraps to 0 after the last one.
			if (time % 5 == 0)
			{
				cid++;
				if (cid == compass.Length)
				{
					cid = 0;
				}
			}
			if (textHidden == 0)
			{
				GUI.skin.label.font = _fnt;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				GUI.skin.label.normal.textColor = Color.black;
				GUI.Label(new Rect(2, Screen.height - Screen.width / 5 + 2, Screen.width, Screen.width / 16), "Searching opponent...");
				GUI.skin.label.normal.textColor = Color.white;
				GUI.Label(new Rect(0, Screen.height - Screen.width / 5, Screen.width, Screen.width / 16), "Searching opponent...");
			}
			GUI.skin.button.normal.background = null;
			GUI.skin.button.hover.background = null;
			GUI.skin.button.active.background = null;
			GUI.DrawTexture(new Rect(Screen.width - Screen.width / 16 - Screen.width / 64 - _but1XY / 2, Screen.height - Screen.width / 16 - Screen.width / 64 - _but1XY / 2, Screen.width / 16 + _but1XY, Screen.width / 16 + _but1XY), button);
			if (GUI.Button(new Rect(Screen.width - Screen.width / 16 - Screen.width / 64, Screen.height - Screen.width / 16 - Screen.width / 64, Screen.width / 16, Screen.width / 16), String.Empty))
			{
				_direction = 1;
				_buttonId = 1;
			}
		}
	}
	
	public virtual void Awake()
	{
		// Awake runs before Start, so the join request goes out before the font loads.
		networkManager.SendMessage("SetJoinGame");
	}
	
	/// <summary>
	/// Ends the search screen: OnGUI draws nothing once found is set, and the child bg gets
	/// SetZoomParams.
	/// </summary>
	public virtual void Created()
	{
		found = true;
		transform.Find("bg").SendMessage("SetZoomParams");
	}
}
