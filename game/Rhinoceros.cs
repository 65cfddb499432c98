/*
 * Runs a creature along the _way points in a random direction. At each waypoint it randomly moves
 * on by one or two waypoints. When Shooted is called it stops, and two seconds later it asks the
 * camera root for a new alien, leaves a grave where its pivot child stands and destroys itself.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Rhinoceros : MonoBehaviour
{

	public Transform[] _way;
	private float speed;
	private int _targetId;
	private int _add;
	private int dietime;
	public Animator _anim;
	private bool die;
	private int graveType;

	public Rhinoceros()
	{
		speed = 1f;
		_add = 1;
	}

	public virtual void  Start()
	{
		if (UnityEngine.Random.Range(0, 2).Equals(1))
		{
			_targetId = checked(_way.Length - 1);
			_add = -1;
		}
		else
		{
			_targetId = 0;
		}
		// Unlike the reptile, the body starts at whichever end its first target is.
		transform.position = _way[_targetId].position;
	}

	public virtual void  Update()
	{
		if (!die)
		{
			// 0.8 units per frame in open ground and 0.5 once within 9 units of the target.
			float step = 0.8f;
			if (Vector3.Distance(transform.position, _way[_targetId].position) < 6.0)
			{
				// A coin flip of 0 skips a waypoint. Going past either end resets to the first or
				// last waypoint rather than wrapping by the overshoot. Example with five
				// waypoints: target 4 plus 2 gives 6, which becomes 0. Going backward, 1 minus 2
				// gives -1, which becomes 4.
				int coin = UnityEngine.Random.Range(0, 2);
				checked
				{
					if (coin == 0)
					{
						_targetId += _add * 2;
					}
					else
					{
						_targetId += _add;
					}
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
				step = 0.5f;
			}
			Vector3 direction = _way[_targetId].position - transform.position;
			// Turns up to 0.5 radians per frame, far sharper than the other walkers, which suits
			// the sudden waypoint skips.
			Vector3 forward = Vector3.RotateTowards(transform.forward, direction, 0.5f, 0f);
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

	public virtual void  Shooted(int type)
	{
		// Only the first hit starts the countdown and stops the animations; later hits just change
		// the grave colour.
		graveType = type;
		if (!die)
		{
			die = true;
			dietime = (int)(Mathf.Round(Time.timeSinceLevelLoad) + 2);
			_anim.SetBool("DoRun", false);
			_anim.SetBool("DoDie", false);
		}
		// Clears the tag of each direct child so this body is no longer matched by tag while it
		// dies.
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
