/*
 * Flies a bird object in a loop along the _way points and swaps it for the dying prefab when
 * Shooted is called. The static Creator.birdDir alternates between birds, so every second bird
 * flies the path in reverse.
 */
using System;
using UnityEngine;

[Serializable]
public class FBird : MonoBehaviour
{

	public Transform[] _way;
	public GameObject dying;
	private float speed;
	private int _targetId;
	private int _add;

	public FBird()
	{
		speed = 1f;
		_add = 1;
	}

	public virtual void  Start()
	{
		if (Creator.birdDir == 1)
		{
			_targetId = checked(_way.Length - 1);
			_add = -1;
			Creator.birdDir = 0;
		}
		else
		{
			Creator.birdDir = 1;
		}
		// Range with int bounds excludes 4, so the bird starts at one of the first four waypoints.
		int start = UnityEngine.Random.Range(0, 4);
		transform.position = _way[start].position;
	}

	public virtual void  Update()
	{
		float step = 1f;
		// Inside 6 units the next waypoint becomes the target, wrapping at either end. Inside 9
		// units the bird slows to 0.6 units per frame. Turning is capped at 0.1 radians per frame,
		// so the bird curves toward its target.
		if (Vector3.Distance(transform.position, _way[_targetId].position) < 6f)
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
			step = 0.6f;
		}
		Vector3 direction = _way[_targetId].position - transform.position;
		Vector3 forward = Vector3.RotateTowards(transform.forward, direction, 0.1f, 0f);
		transform.rotation = Quaternion.LookRotation(forward);
		transform.position = Vector3.MoveTowards(transform.position, _way[_targetId].position, step);
	}

	public virtual void  Shooted(int type)
	{
		GameObject body = (GameObject)UnityEngine.Object.Instantiate(dying);
		body.transform.position = transform.position;
		// Passes the grave type on to the dying object before this bird is destroyed.
		body.SendMessage("GraveType", type);
		UnityEngine.Object.Destroy(gameObject);
	}
}
