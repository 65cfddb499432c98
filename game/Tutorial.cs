/*
 * Shows two tutorial images in turn, about 5 seconds each after a 1-second delay, then removes
 * itself.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour
{
	private Texture2D[] tutorial;

	private int time;

	private int sid;

	private int tid;

	public Tutorial()
	{
		tutorial = new Texture2D[2];
	}

	public virtual void Start()
	{
		tutorial[0] = (Texture2D)Resources.Load("DuelloSceneTextures/tutorial");
		tutorial[1] = (Texture2D)Resources.Load("DuelloSceneTextures/tutorial2");
		time = (int)(Mathf.Round(Time.realtimeSinceStartup) + 1f);
	}

	public virtual void Update()
	{
		// sid is the stage: 0 waits, 1 shows the first image and 2 the second; each stage ends
		// once the rounded real time passes time.
		if (sid == 0 && time < Mathf.Round(Time.realtimeSinceStartup))
		{
			sid = 1;
			time = (int)(Mathf.Round(Time.realtimeSinceStartup) + 5f);
		}
		else if (sid == 1 && time < Mathf.Round(Time.realtimeSinceStartup))
		{
			tid = 1;
			sid = 2;
			time = (int)(Mathf.Round(Time.realtimeSinceStartup) + 5f);
		}
		else if (sid == 2 && time < Mathf.Round(Time.realtimeSinceStartup))
		{
			UnityEngine.Object.Destroy(gameObject.GetComponent("Tutorial"));
		}
	}

	public virtual void OnGUI()
	{
		if (sid >= 1)
		{
			// Integer math on a 1280x720 screen gives a 640x400 image at x 320, y 160, centered on
			// the screen.
			GUI.DrawTexture(new Rect(Screen.width / 16 * 4, Screen.height / 2 - Screen.width / 32 * 5, Screen.width / 16 * 8, Screen.width / 16 * 5), (Texture)tutorial[tid]);
		}
	}

	public virtual void Main()
	{
	}
}
