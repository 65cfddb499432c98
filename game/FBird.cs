using System;
using UnityEngine;

/// <summary>
/// Flies along _way, picking a start point and direction from Creator.birdDir so that successive
/// birds alternate direction.
/// </summary>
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
		// Flips the shared flag each time, so every other bird walks the path backwards from the
		// last waypoint.
		if (Creator.birdDir == 1)
		{
			_targetId = checked((int)((Array)_way).Length - 1);
			_add = -1;
			Creator.birdDir = (int)0;
		}
		else
		{
			Creator.birdDir = (int)1;
		}
		// Spawns at one of waypoints 0..3, so _way needs at least four entries.
		int num = UnityEngine.Random.Range(0, (int)4);
		transform.position = _way[num].position;
	}

	public virtual void  Update()
	{
		float num = 1f;
		// Within 6 units the bird retargets; the index wraps at either end so the path loops.
		if ((double)Vector3.Distance(transform.position, _way[_targetId].position) < 6f)
		{
			checked
			{
				_targetId += (int)_add;
				if (_targetId >= ((Array)_way).Length)
				{
					_targetId = (int)0;
				}
				else if (_targetId < 0)
				{
					_targetId = (int)((Array)_way).Length - 1;
				}
			}
		}
		else if ((double)Vector3.Distance(transform.position, _way[_targetId].position) < 9.0)
		{
			// Between 6 and 9 units the step shrinks from 1 to 0.6 per frame; the step is per
			// frame, not scaled by deltaTime.
			num = 0.6f;
		}
		Vector3 vector = (_way[_targetId].position - transform.position);
		Vector3 forward = Vector3.RotateTowards(((Component)this).transform.forward, vector, 0.1f, (float)0);
		transform.rotation = Quaternion.LookRotation(forward);
		transform.position = Vector3.MoveTowards(((Component)this).transform.position, _way[_targetId].position, num);
	}

	public virtual void  Shooted(int type)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(dying);
		gameObject.transform.position = transform.position;
		// The dying object receives the grave type before this bird is destroyed.
		gameObject.SendMessage("GraveType", type);
		UnityEngine.Object.Destroy(((Component)this).gameObject);
	}
}
