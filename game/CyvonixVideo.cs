/*
 * Plays an intro movie at most once per run of the program, then sends SetIntroMove to the same
 * object and removes this component. The static _islogin flag survives scene loads, so a later
 * Start skips the movie and sends SetIntroMove at once. Update acts about a second after the level
 * loads: it finishes if the movie was played, replays it once when the saved hvideo flag is 0, and
 * otherwise finishes.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class CyvonixVideo : MonoBehaviour
{
	private int videotype;
	[NonSerialized]
	public static bool _islogin;
	public CyvonixVideo()
	{
	}

	static CyvonixVideo()
	{
		_islogin = false;
	}

	public virtual void Start()
	{
		if (!CyvonixVideo._islogin)
		{
			CyvonixVideo._islogin = true;
			this.videotype = 1;
			PlayerPrefs.SetInt("hvideo", 1);
			iPhoneUtils.PlayMovie("huntervideo.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch, iPhoneMovieScalingMode.Fill);
		}

		else
		{
			this.SendMessage("SetIntroMove");
		}

	}

	public virtual void Update()
	{
		// Mathf.Round rounds halves to even, so this becomes true a little after 0.5 seconds: 0.5
		// rounds to 0, while 0.6 rounds to 1.
		if (Mathf.Round(Time.timeSinceLevelLoad) >= 1)
		{
			if (this.videotype == 1)
			{
				this.SendMessage("SetIntroMove");
				GameObject.Destroy(this.GetComponent("CyvonixVideo"));
			}

			else
			{
				if (PlayerPrefs.GetInt("hvideo") == 0)
				{
					this.videotype = 1;
					PlayerPrefs.SetInt("hvideo", 1);
					iPhoneUtils.PlayMovie("huntervideo.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch, iPhoneMovieScalingMode.Fill);
				}

				else
				{
					this.SendMessage("SetIntroMove");
					GameObject.Destroy(this.GetComponent("CyvonixVideo"));
				}

			}

		}
	}
}
