/*
 * Walks a creature along the _way points, choosing the direction at random. When Shooted is called
 * it stops moving and untags its children. Two seconds later it asks the camera root for a new
 * alien, leaves a grave where its pivot child stands and destroys itself.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Reptile : MonoBehaviour
{

	public Transform[] _way;
	private float speed;
	private int _targetId;
	private int _add;
	private int dietime;
	public Animator _anim;
	private bool die;
	private int graveType;

	public Reptile()
	{
		speed = 1f;
		_add = 1;
	}

	public virtual void  Start()
	{
		// On a coin flip the path runs backward, starting with the last waypoint as target. The
		// body is always placed at _way[0] first.
		if (UnityEngine.Random.Range(0, 2).Equals(1))
		{
			_targetId = checked(_way.Length - 1);
			_add = -1;
		}
		transform.position = _way[0].position;
	}

	public virtual void  Update()
	{
		if (!die)
		{
			float step = 1f;
			// Inside 6 units the next waypoint becomes the target, wrapping at either end. Inside
			// 9 units speed drops to 0.8 units per frame, and turning is capped at 0.1 radians per
			// frame.
			if (Vector3.Distance(transform.position, _way[_targetId].position) < 6.0)
			{
				checked
				{
					_targetId += _add;
					if (_targetId >= _way.Length)
					{
						_targetId = 0;
					}
					else if (_targetId < 0)
					{
						_targetId = _way.Length - 1;
					}
				}
			}
			else if (Vector3.Distance(transform.position, _way[_targetId].position) < 9.0)
			{
				step = 0.8f;
			}
			Vector3 direction = _way[_targetId].position - transform.position;
			Vector3 forward = Vector3.RotateTowards(transform.forward, direction, 0.1f, 0f);
			transform.rotation = Quaternion.LookRotation(forward);
			transform.position = Vector3.MoveTowards(transform.position, _way[_targetId].position, step);
		}
		else if (dietime == Mathf.Round(Time.timeSinceLevelLoad))
		{
			Camera.mainCamera.transform.root.SendMessage("CreateAlien", ShotContoller.alientag);
			GameObject tomb = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Aliens/grave", typeof(GameObject)));
			if (graveType == 1)
			{
				tomb.transform.FindChild("mat").renderer.material.mainTexture = (Texture)Resources.Load("Aliens/textures/gravered");
			}
			// The grave is placed under the pivot child, keeping the height of the grave prefab.
			float x = transform.FindChild("pivot").position.x;
			Vector3 position = tomb.transform.position;
			position.x = x;
			tomb.transform.position = position;
			float z = transform.FindChild("pivot").position.z;
			Vector3 position2 = tomb.transform.position;
			position2.z = z;
			tomb.transform.position = position2;
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Every hit updates graveType, but only the first starts the two-second countdown and stops
	/// the animations, so later hits do not delay the grave.
	/// </summary>
	public virtual void  Shooted(int type)
	{
		graveType = type;
		if (!die)
		{
			die = true;
			dietime = (int)(Mathf.Round(Time.timeSinceLevelLoad) + 2);
			_anim.SetBool("DoRun", false);
			_anim.SetBool("DoDie", false);
		}
		// Enumerating a Transform visits its direct children. Each one is set to "Untagged", so
		// tag checks elsewhere no longer match this body while it dies.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = (Transform)current;
			child.tag = "Untagged";
			UnityRuntimeServices.Update(enumerator, child);
		}
	}
}
