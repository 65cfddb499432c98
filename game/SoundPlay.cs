/*
 * Plays the fbird clip again 5 to 11 seconds after each finish, and mutes effects or music when
 * the EFS or BGM prefs are 1.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundPlay : MonoBehaviour
{
	public AudioSource bgm;

	public AudioSource aniSound;

	public AudioSource fbird;

	private int _sPlayTime;

	public virtual void Start()
	{
		if (PlayerPrefs.GetInt("EFS") == 1)
		{
			fbird.volume = 0f;
			aniSound.volume = 0f;
		}
		if (PlayerPrefs.GetInt("BGM") == 1)
		{
			bgm.volume = 0f;
		}
		fbird.Play();
	}

	public virtual void Update()
	{
		if (!fbird.isPlaying && _sPlayTime == -1)
		{
			_sPlayTime = (int)(Mathf.Round(Time.timeSinceLevelLoad) + (float)UnityEngine.Random.Range(5, 12));
		}
		// _sPlayTime starts at 0, which matches during the first half second, so the clip restarts
		// there and -1 turns on scheduling.
		if (_sPlayTime == (float)(int)Mathf.Round(Time.timeSinceLevelLoad))
		{
			fbird.Play();
			_sPlayTime = -1;
		}
	}

	public virtual void Main()
	{
	}
}
