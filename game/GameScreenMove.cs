/*
 * Tilts the main camera by the device accelerometer, measured against the reading taken in Start.
 * The angles are held inside fixed limits. Tapping an object tagged "cheats" opens or closes its
 * panel, and the scene returns to MainScreen after about a minute.
 */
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
		_acxy = Input.acceleration.x;
		_acxz = Input.acceleration.y;
	}

	public virtual void  Awake()
	{
		Application.targetFrameRate = 60;
	}

	public virtual void  Update()
	{
		// Tilt differences become degrees per second, cut to whole numbers. Example: if
		// acceleration.x rises by 0.1 from the start reading, yaw is 20. Changes under 0.005
		// become 0.
		int pitch = checked((int)((_acxz - Input.acceleration.y) * 160f));
		int yaw = checked((int)((0f - (_acxy - Input.acceleration.x)) * 200f));
		if (yaw < 0)
		{
			// Yaw is kept between 145 and 180 degrees, and pitch between 330 and 355. Each limit
			// is checked before rotating, so one frame can pass it slightly.
			if (Camera.mainCamera.transform.rotation.eulerAngles.y >= 145.0)
			{
				Camera.mainCamera.transform.Rotate(Vector3.up * Time.deltaTime * yaw);
			}
		}
		else if (yaw > 0 && Camera.mainCamera.transform.rotation.eulerAngles.y <= 180.0)
		{
			Camera.mainCamera.transform.Rotate(Vector3.up * Time.deltaTime * yaw);
		}
		if (pitch < 0)
		{
			if (Camera.mainCamera.transform.rotation.eulerAngles.x >= 330.0)
			{
				Camera.mainCamera.transform.Rotate(Vector3.right * Time.deltaTime * pitch);
			}
		}
		else if (pitch > 0 && Camera.mainCamera.transform.rotation.eulerAngles.x <= 355.0)
		{
			Camera.mainCamera.transform.Rotate(Vector3.right * Time.deltaTime * pitch);
		}
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit = default(RaycastHit);
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out raycastHit, 300))
		{
			// _state records whether the cheats panel is open, so taps alternate between the come
			// and go animations.
			if (_state < 1 && raycastHit.transform.tag.Equals("cheats"))
			{
				raycastHit.transform.animation.Play("cheats_come");
				_clkSound.Play();
				_state = 1;
			}
			else if (_state == 1 && raycastHit.transform.tag.Equals("cheats"))
			{
				raycastHit.transform.animation.Play("cheats_go");
				_clkSound.Play();
				_state = 0;
			}
		}
		// Rounding means this fires once timeSinceLevelLoad reaches 59.5 seconds.
		if (Mathf.Round(Time.timeSinceLevelLoad) > 59f)
		{
			Application.LoadLevel("MainScreen");
		}
	}
}
