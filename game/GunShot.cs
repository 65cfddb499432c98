/*
 * Plays the gun frames one per Update after SetShot. When the sequence ends it resets to frame 0
 * and sends SetShooted to the ViewIns(Clone) child of the root.
 */
using System;
using UnityEngine;

[Serializable]
public class GunShot : MonoBehaviour
{

	public Texture2D[] gun;
	private int texid;
	private bool shot;

	public virtual void  Start()
	{
		// An EFS value of 1 mutes the shot sound.
		if (PlayerPrefs.GetInt("EFS") == 1)
		{
			audio.volume = 0f;
		}
	}

	public virtual void  Update()
	{
		if (shot)
		{
			if (texid < gun.Length - 1)
			{
				checked
				{
					texid++;
					// On reaching the last index texid goes straight back to 0, so gun[0] is the
					// texture set in that update.
					if (texid == gun.Length - 1)
					{
						shot = false;
						texid = 0;
						transform.root.FindChild("ViewIns(Clone)").SendMessage("SetShooted");
					}
				}
			}
			renderer.material.mainTexture = gun[texid];
		}
	}

	public virtual void  SetShot()
	{
		audio.Play();
		shot = true;
	}
}
