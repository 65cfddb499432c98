using System;
using UnityEngine;

[Serializable]
public class GameScreenMove : MonoBehaviour
{

	public AudioSource _clkSound;
	private float _acxy;
	private float _acxz;
	private int _state;

	public virtual void  Start()
	{
		// Tilt at start becomes the neutral reference; later motion is relative to it.
		_acxy = Input.acceleration.x;
		_acxz = Input.acceleration.y;
	}

	public virtual void  Awake()
	{
		Application.targetFrameRate = 60;
	}

	public virtual void  Update()
	{
		// Vertical tilt is scaled by 160 and horizontal by 200, truncated to whole degrees per
		// second.
		int num = checked((int)((_acxz - Input.acceleration.y) * 160f));
		int num2 = checked((int)((0f - (_acxy - Input.acceleration.x)) * 200f));
		if (num2 < 0)
		{
			// Yaw is limited to roughly 145..180 degrees and pitch to 330..355, the limit checked
			// before rotating, so it can overshoot by one frame.
			if ((double)((Component)Camera.mainCamera).transform.rotation.eulerAngles.y >= 145.0)
			{
				((Component)Camera.mainCamera).transform.Rotate(Vector3.up * Time.deltaTime * (float)num2);
			}
		}
		else if (num2 > 0 && (double)((Component)Camera.mainCamera).transform.rotation.eulerAngles.y <= 180.0)
		{
			((Component)Camera.mainCamera).transform.Rotate(Vector3.up * Time.deltaTime * (float)num2);
		}
		if (num < 0)
		{
			if ((double)((Component)Camera.mainCamera).transform.rotation.eulerAngles.x >= 330.0)
			{
				((Component)Camera.mainCamera).transform.Rotate(Vector3.right * Time.deltaTime * (float)num);
			}
		}
		else if (num > 0 && (double)((Component)Camera.mainCamera).transform.rotation.eulerAngles.x <= 355.0)
		{
			((Component)Camera.mainCamera).transform.Rotate(Vector3.right * Time.deltaTime * (float)num);
		}
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit = default(RaycastHit);
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out raycastHit, (float)300))
		{
			// Tapping a "cheats"-tagged object toggles between its come and go animations.
			if (_state < 1 && ((Component)raycastHit.transform).tag.Equals("cheats"))
			{
				((Component)raycastHit.transform).animation.Play("cheats_come");
				_clkSound.Play();
				_state = 1;
			}
			else if (_state == 1 && ((Component)raycastHit.transform).tag.Equals("cheats"))
			{
				((Component)raycastHit.transform).animation.Play("cheats_go");
				_clkSound.Play();
				_state = 0;
			}
		}
		// A round lasts about 60 seconds, then returns to the main screen.
		if (Mathf.Round(Time.timeSinceLevelLoad) > 59f)
		{
			Application.LoadLevel("MainScreen");
		}
	}
}
