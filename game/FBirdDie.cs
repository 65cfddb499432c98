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
		// Whole-second deadline two seconds ahead, e.g. loaded 10.4s gives 12.
		dietime = (int)(Mathf.Round(Time.timeSinceLevelLoad) + 2);
	}

	public virtual void  Update()
	{
		// Equality against the rounded clock fires during the frames of that second; moving
		// dietime into the past then stops a second firing.
		if ((float)dietime == Mathf.Round(Time.timeSinceLevelLoad))
		{
			dietime = (int)checked((Mathf.Round(Time.timeSinceLevelLoad) - 2));
			// A replacement target is requested before the grave is placed.
			Camera.mainCamera.transform.root.SendMessage("CreateAlien", ShotContoller.alientag);
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Aliens/grave", typeof(GameObject)));
			// Type 1 swaps the grave texture to the red variant.
			if (graveType == 1)
			{
				((Component)((Component)gameObject.transform.FindChild("mat")).transform).renderer.material.mainTexture = (Texture)Resources.Load("Aliens/textures/gravered");
			}
			// Only x and z are copied, so the grave keeps its prefab height.
			float x = ((Component)this).transform.position.x;
			Vector3 position = gameObject.transform.position;
			position.x = x;
			gameObject.transform.position = position;
			float z = ((Component)this).transform.position.z;
			Vector3 position2 = gameObject.transform.position;
			position2.z = z;
			gameObject.transform.position = position2;
			UnityEngine.Object.Destroy(((Component)this).gameObject);
		}
	}

	public virtual void  GraveType(int type)
	{
		graveType = type;
	}
}
