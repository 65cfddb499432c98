/*
 * Stays for about two seconds after a bird is shot. It then asks the camera root to create a new
 * alien, places a grave at the bird's ground position and removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class FBirdDie : MonoBehaviour
{

	private int dietime;
	public GameObject grave;
	private int graveType;

	public virtual void  Start()
	{
		// Rounded to whole seconds, so Update's equality test matches once the rounded time
		// reaches this value.
		dietime = (int)(Mathf.Round(Time.timeSinceLevelLoad) + 2);
	}

	public virtual void  Update()
	{
		if (dietime == Mathf.Round(Time.timeSinceLevelLoad))
		{
			// Moving dietime two seconds back means the test cannot match again before Destroy
			// takes effect at the end of the frame.
			dietime = (int)(Mathf.Round(Time.timeSinceLevelLoad) - 2);
			Camera.mainCamera.transform.root.SendMessage("CreateAlien", ShotContoller.alientag);
			GameObject tomb = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Aliens/grave", typeof(GameObject)));
			// Type 1 gives the grave a red texture.
			if (graveType == 1)
			{
				tomb.transform.FindChild("mat").renderer.material.mainTexture = (Texture)Resources.Load("Aliens/textures/gravered");
			}
			// Only x and z are copied, so the grave keeps the height of its prefab.
			float x = transform.position.x;
			Vector3 position = tomb.transform.position;
			position.x = x;
			tomb.transform.position = position;
			float z = transform.position.z;
			Vector3 position2 = tomb.transform.position;
			position2.z = z;
			tomb.transform.position = position2;
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void  GraveType(int type)
	{
		graveType = type;
	}
}
