/*
 * Runs a four-step tutorial whose progress is saved under educode as four digits, 0 for open and 1
 * for done. SetEducation reads that string and shows the first open step. SetCodes marks a step
 * done and saves the string, then either removes the balloon (step 0) or shows the next open step.
 * Each shown step replaces the balloon and eduar instances, which are parented to the main camera
 * and placed by SetPos, and writes avatCount. While a balloon exists, Update changes a camera lock
 * value of 1 to -9.
 */
using System;
using System.Text;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class Talkings : MonoBehaviour
{
	/// <summary>
	/// Holds 900 plus the step on screen, so SetTalkId ignores a request for the step already
	/// shown.
	/// </summary>
	private int balloonState;
	private GameObject balloon;
	/// <summary>
	/// Created and destroyed together with eduar; null means no balloon is up.
	/// </summary>
	private GameObject bubble;
	private GameObject eduar;
	/// <summary>
	/// One flag per tutorial step, kept in step with the educode string.
	/// </summary>
	private int[] codes;
	public Talkings()
	{
		this.codes = new int[4];
	}

	public virtual void Start()
	{
		this.balloon = (GameObject)Resources.Load("objects/balloon", typeof(GameObject));
		this.SetEducation();
	}

	public virtual void Update()
	{
		if (this.bubble != null)
		{
			// Checked every frame, so a 1 written elsewhere lasts at most one frame while the
			// bubble exists.
			if (_TouchStates._cameraLock == 1)
			{
				_TouchStates._cameraLock = -9;
			}
		}
	}

	public virtual void SetCodes(int id)
	{
		// Ids outside 0 to 3 save nothing and only re-run SetEducation.
		if (id >= 0 && id < 4)
		{
			this.codes[id] = 1;
			string _str = "";
			// Concatenates the four flags, e.g. codes {1,1,0,0} saves "1100".
			_str = "" + this.codes[0] + this.codes[1] + this.codes[2] + this.codes[3];
			PlayerPrefs.SetString("educode", _str);
	
			// Step 0 resets shopCount and returns without calling SetEducation, so no next balloon
			// appears until another call.
			if (id == 0)
			{
				PlayerPrefs.SetInt("shopCount", 0);
				this.RemoveBalloon();
				return;
			}
		}
		
		this.SetEducation();
	}

	public virtual void SetEducation()
	{
		// An unset or shorter key counts as no step done; a non-digit makes Parse throw.
		string _educode = PlayerPrefs.GetString("educode");
		if (_educode.Length < 4) _educode = "0000";
		for (int i = 0;
		i < 4; i++)
		{
			this.codes[i] = System.Int32.Parse(_educode.Substring(i, 1));
		}

		// Shows the lowest-numbered open step, e.g. "1011" shows step 1; "1111" shows nothing and
		// leaves any current balloon.
		if (this.codes[0] == 0)
		{
			this.SetTalkId(0);
		}

		else if (this.codes[1] == 0)
		{
			this.SetTalkId(1);
		}

		else if (this.codes[2] == 0)
		{
			this.SetTalkId(2);
		}

		else if (this.codes[3] == 0)
		{
			this.SetTalkId(3);
		}
	}

	public virtual void SetTalkId(int type)
	{
		// Each branch destroys the old bubble and eduar before making new ones, so at most one
		// pair exists; types other than 0 to 3 do nothing.
		if (type == 0)
		{
			if (this.balloonState != 900)
			{
				this.balloonState = 900;
				if (this.bubble != null)
				{
					GameObject.Destroy(this.bubble.gameObject);
				}
	
				this.bubble = (GameObject)GameObject.Instantiate(this.balloon);
				this.bubble.transform.parent = Camera.mainCamera.transform;
				// The balloon prefab must contain talking/text, or Find returns null and this call
				// throws.
				this.bubble.transform.Find("talking").Find("text").SendMessage("_SetText", type);
				if (this.eduar != null)
				{
					GameObject.Destroy(this.eduar.gameObject);
				}

				this.eduar = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("objects/eduar", typeof(GameObject)));
				this.eduar.transform.parent = Camera.mainCamera.transform;
				// Step 0 writes avatCount 3 and, unlike steps 1 to 3, sends no SetAvaMesCount.
				PlayerPrefs.SetInt("avatCount", 3);
	
				this.SetPos(0);
			}
		}

		else if (type == 1)
		{
			if (this.balloonState != 901)
			{
				this.balloonState = 901;
				if (this.bubble != null)
				{
					GameObject.Destroy(this.bubble.gameObject);
				}

				this.bubble = (GameObject)GameObject.Instantiate(this.balloon);
				this.bubble.transform.parent = Camera.mainCamera.transform;
				this.bubble.transform.Find("talking").Find("text").SendMessage("_SetText", type);
				if (this.eduar != null)
				{
					GameObject.Destroy(this.eduar.gameObject);
				}
	
				this.eduar = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("objects/eduar", typeof(GameObject)));
				// Steps 1 to 3 set the figure's z angle to 180 degrees and keep its other Euler
				// angles, before parenting it to the camera.
				Quaternion _quat;
				_quat = this.eduar.transform.rotation;
				Vector3 angs = _quat.eulerAngles;
				angs.z = 180;
				_quat.eulerAngles = angs;
				this.eduar.transform.rotation = _quat;
				this.eduar.transform.parent = Camera.mainCamera.transform;
				this.SetPos(1);
				// SendMessage runs the receiver at once, so SetAvaMesCount runs after the new
				// count of 2 is saved.
				PlayerPrefs.SetInt("avatCount", 2);
				this.SendMessage("SetAvaMesCount");
			}
		}

		else if (type == 2)
		{
			if (this.balloonState != 902)
			{
				this.balloonState = 902;
				if (this.bubble != null)
				{
					GameObject.Destroy(this.bubble.gameObject);
				}

				this.bubble = (GameObject)GameObject.Instantiate(this.balloon);
				this.bubble.transform.parent = Camera.mainCamera.transform;
				this.bubble.transform.Find("talking").Find("text").SendMessage("_SetText", type);
				if (this.eduar != null)
				{
					GameObject.Destroy(this.eduar.gameObject);
				}
	
				this.eduar = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("objects/eduar", typeof(GameObject)));
				Quaternion _quat;
				_quat = this.eduar.transform.rotation;
				Vector3 angs = _quat.eulerAngles;
				angs.z = 180;
				_quat.eulerAngles = angs;
				this.eduar.transform.rotation = _quat;
				this.eduar.transform.parent = Camera.mainCamera.transform;
				this.SetPos(2);
				PlayerPrefs.SetInt("avatCount", 1);
				this.SendMessage("SetAvaMesCount");
			}
		}

		else
		{
			if (type == 3)
			{
				if (this.balloonState != 903)
				{
					this.balloonState = 903;
					if (this.bubble != null)
					{
						GameObject.Destroy(this.bubble.gameObject);
					}
	
					this.bubble = (GameObject)GameObject.Instantiate(this.balloon);
					this.bubble.transform.parent = Camera.mainCamera.transform;
					this.bubble.transform.Find("talking").Find("text").SendMessage("_SetText", type);
					if (this.eduar != null)
					{
						GameObject.Destroy(this.eduar.gameObject);
					}
	
					this.eduar = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("objects/eduar", typeof(GameObject)));
					Quaternion _quat;
					_quat = this.eduar.transform.rotation;
					Vector3 angs = _quat.eulerAngles;
					angs.z = 180;
					_quat.eulerAngles = angs;
					this.eduar.transform.rotation = _quat;
					this.eduar.transform.parent = Camera.mainCamera.transform;
					this.SetPos(3);
					PlayerPrefs.SetInt("avatCount", 0);
					this.SendMessage("SetAvaMesCount");
				}
			}
		}
	}

	public virtual void RemoveBalloon()
	{
		// SetTalkId sets bubble and eduar together, so checking bubble covers both.
		if (this.bubble != null)
		{
			GameObject.Destroy(this.bubble.gameObject);
			GameObject.Destroy(this.eduar.gameObject);
			this.bubble = null;
			this.eduar = null;
		}
	}

	/// <summary>
	/// Saves the tutorial as finished, clears the balloon, sends SetAvaMesCount after avatCount is
	/// 0, then removes this component so Update stops.
	/// </summary>
	public virtual void FinishEducation()
	{
		PlayerPrefs.SetInt("avatCount", 0);
		PlayerPrefs.SetInt("education", 1);
		if (this.bubble != null)
		{
			GameObject.Destroy(this.bubble.gameObject);
			GameObject.Destroy(this.eduar.gameObject);
			this.bubble = null;
			this.eduar = null;
		}
	
		this.SendMessage("SetAvaMesCount");
		GameObject.Destroy(this.gameObject.GetComponent("Talkings"));
	}

	/// <summary>
	/// Also resets the Camera on this object: fixed orthographic size and position, and a
	/// _CamMoveLock of -9.
	/// </summary>
	public virtual void SetPos(int tid)
	{
		this.camera.orthographicSize = 40;
		this.transform.position = new Vector3(-16, 100, -16);
		this.camera.SendMessage("_CamMoveLock", -9);
		// Width over height as a float, e.g. 1920x1080 gives 1.78 and uses the wide layout, while
		// 1024x768 gives 1.33 and uses the other.
		float _screenRatio = (Screen.width * 1f) / (Screen.height * 1f);
		if (_screenRatio >= 1.7f)
		{
			if (tid == 0)
			{
				this.bubble.transform.localPosition = new Vector3(-32, 12, 32);
				this.eduar.transform.localPosition = new Vector3(-48, -31, 32);
			}

			else if (tid == 1)
			{
				this.bubble.transform.localPosition = new Vector3(-32, 12, 32);
				this.eduar.transform.localPosition = new Vector3(50, -9, 36);
			}

			else if (tid == 2)
			{
				this.bubble.transform.localPosition = new Vector3(-32, 12, 32);
				this.eduar.transform.localPosition = new Vector3(41, 17.7f, 36);
			}

			else if (tid == 3)
			{
				this.bubble.transform.localPosition = new Vector3(-32, 12, 32);
				this.eduar.transform.localPosition = new Vector3(48, -31, 36);
				// The last step saves the same education and avatCount values that FinishEducation
				// writes.
				PlayerPrefs.SetInt("education", 1);
				PlayerPrefs.SetInt("avatCount", 0);
			}

		}

		else
		{
			if (tid == 0)
			{
				this.bubble.transform.localPosition = new Vector3(-27, 15, 32);
				this.eduar.transform.localPosition = new Vector3(-44, -31, 32);
			}

			else if (tid == 1)
			{
				this.bubble.transform.localPosition = new Vector3(-27, 15, 32);
				this.eduar.transform.localPosition = new Vector3(45, -12, 36);
			}

			else if (tid == 2)
			{
				this.bubble.transform.localPosition = new Vector3(-27, 15, 32);
				this.eduar.transform.localPosition = new Vector3(36, 19.5f, 36);
			}

			else if (tid == 3)
			{
				this.bubble.transform.localPosition = new Vector3(-27, 15, 32);
				this.eduar.transform.localPosition = new Vector3(44, -31, 36);
				PlayerPrefs.SetInt("education", 1);
				PlayerPrefs.SetInt("avatCount", 0);
			}

		}
	}
}
