/*
 * Runs the start screen. On the first load it adds a CyvonixVideo component and shows the bgm
 * backdrop. Once SetIntroMove is called, or on any later load, it draws a scripted loading bar and
 * opens MainScreen when the bar is nearly full. The static menuState outlives scene loads and
 * picks the path: -1 plays the video, 0 goes straight to the bar, and 1 loads MainScreen at once.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LoginScreen : MonoBehaviour
{
	[NonSerialized]
	public static int menuState = -1;

	public Texture2D bgm;

	public Texture2D _bar;

	public Texture2D _barin;

	public Camera _otherCam;

	private int _barInIndex;

	private int userState;

	private int _currentTime;

	private int videotime = -1;

	private int owidth = -1;

	private int drawState = -1;

	public Font _fnt28;

	private int _timer;

	public virtual void Start()
	{
		if (LoginScreen.menuState == -1)
		{
			base.gameObject.AddComponent("CyvonixVideo");
		}
		else
		{
			this.drawState = 1;
		}
		if (LoginScreen.menuState == 1)
		{
			GL.Clear(true, true, Color.white);
			Application.LoadLevel("MainScreen");
		}
		// Layout unit: a 1920 px wide screen gives 60 px, and the bar is ten units wide.
		this.owidth = Screen.width / 32;
		// Screens narrower than 1500 px get the smaller font.
		if (Screen.width < 1500)
		{
			this._fnt28 = (Resources.Load("fonts/jungle22") as Font);
		}
		else
		{
			this._fnt28 = (Resources.Load("fonts/jungle40") as Font);
		}
	}

	public virtual void Awake()
	{
		Application.targetFrameRate = 60;
	}

	public virtual void Update()
	{
		if (this.drawState == 1)
		{
			this._LoadBarFilling();
		}
	}

	public virtual void OnGUI()
	{
		// Moves the object down 0.005 on every OnGUI call, and OnGUI can run more than once per
		// frame.
		float y = base.transform.position.y - 0.005f;
		Vector3 position = base.transform.position;
		position.y = y;
		base.transform.position = position;
		if (this.drawState == 1)
		{
			// The group clips the inner texture to _barInIndex pixels, so that value is the fill
			// width.
			GUI.BeginGroup(new Rect(Screen.width / 2 - this.owidth * 5 + Screen.width / 96, Screen.height - this.owidth * 2 + Screen.width / 256, this.owidth * 10 - Screen.width / 32, this.owidth));
			GUI.DrawTexture(new Rect(0f, 0f, this._barInIndex, this.owidth), this._barin);
			GUI.EndGroup();
			GUI.DrawTexture(new Rect(Screen.width / 2 - this.owidth * 5, Screen.height - this.owidth * 5 / 2 + Screen.width / 64, this.owidth * 10, this.owidth * 3 / 2), this._bar);
			GUI.skin.label.font = this._fnt28;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.normal.textColor = Color.black;
			GUI.Label(new Rect(Screen.width / 2 - this.owidth * 4 + Screen.width / 128 + 2, Screen.height - this.owidth * 4 + Screen.width / 64 + 2, this.owidth * 8, this.owidth * 2), "loading...");
		}
		else
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.bgm);
		}
	}

	public virtual void SetIntroMove()
	{
		this.drawState = 1;
		LoginScreen.menuState = 0;
		this.videotime = (int)(Mathf.Round(Time.timeSinceLevelLoad) + 6f);
		// Removing the component ends the video; menuState 0 skips the video on the next load.
		UnityEngine.Object.Destroy(this.GetComponent("CyvonixVideo"));
	}

	private void _LoadBarFilling()
	{
		// The timer rises by 2 per Update, so the fill grows one pixel per frame up to timer 98,
		// then jumps at fixed timer values.
		this._timer += 2;
		if (this._timer < 100)
		{
			this._barInIndex++;
		}
		else if (this._timer == 120)
		{
			this._barInIndex = this.owidth * 4;
		}
		else if (this._timer == 160)
		{
			this._barInIndex += 30;
		}
		else if (this._timer == 200)
		{
			this._barInIndex += 120;
		}
		else if (this._timer == 260)
		{
			this._barInIndex += 40;
		}
		else if (this._timer == 220)
		{
			this._barInIndex += 10;
		}
		else if (this._timer == 255)
		{
			this._barInIndex += 150;
		}
		else if (this._timer == 280)
		{
			this._barInIndex += 20;
		}
		else if (this._timer > 300 && this._barInIndex != this.owidth * 10)
		{
			this._barInIndex = this.owidth * 10;
		}
		// Traced with owidth 60: the fill reaches 49 by timer 98, then 240, 270, 390, 400, 440 and
		// 460. At timer 302 it is set to 600, past the 540 threshold, so MainScreen loads. With
		// owidth 40, the 360 threshold is already reached at timer 260.
		if (this._barInIndex >= this.owidth * 9)
		{
			Application.LoadLevel("MainScreen");
		}
	}
}
