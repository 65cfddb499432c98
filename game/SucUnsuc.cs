/*
 * Raises guiop by 5 per frame to 255 for about three seconds of real time, then lowers it to 0 and
 * removes this component from the camera's GameObject.
 */
using UnityEngine;

public class SucUnsuc : MonoBehaviour {
	Texture textarea;
	Font _fnt28;

	int curtime;
	int guiop = 0;
	string text = string.Empty;

	int type;

	// Use this for initialization
	void Start () {
		textarea = Resources.Load ("shop/textbg") as Texture;

		if(Screen.width<1200)
			_fnt28 = Resources.Load("fonts/jungle40") as Font;
		else 
			_fnt28 = Resources.Load("fonts/jungle40") as Font;

		// The deadline is the rounded real time plus 3 seconds.
		curtime = (int)(Mathf.Round(Time.realtimeSinceStartup)+3);
		guiop = 0;
	}

	// Update is called once per frame
	void Update () {
		if(curtime <= Mathf.Round(Time.realtimeSinceStartup))
		{
			if(guiop > 0)
				guiop-=5;
			else
				Destroy(this.camera.gameObject.GetComponent("SucUnsuc"));
		}
		else
		{
			if(guiop < 255)
				guiop+=5;
		}
	}

	void OnGUI(){
	}

	/// <summary>
	/// Types other than 1, 2 and 3 leave the text unchanged.
	/// </summary>
	public void SetText(int _type)
	{
		type = _type;
		if(type == 1)
			text = " Successfull.";
		else if (type == 2)
			text = " You don't have a gun. You should buy gun in the shop.";
		else if (type == 3)
			text = " You don't have enough of the bullet. You should buy bullets in the shop.";
	}
}
