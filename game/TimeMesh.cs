/*
 * Shows a 60-second countdown in this object's TextMesh, using whole seconds of real time since
 * startup, so time scale does not affect it; at zero it destroys the parent's child named time and
 * then its own object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class TimeMesh : MonoBehaviour
{
	private TextMesh myTextMesh;
	private int _ctime;
	private int _time;
	public TimeMesh()
	{
	}

	public virtual void Start()
	{
		this._time = 60;
		this._ctime = (int)Mathf.Round(Time.realtimeSinceStartup);
		this.myTextMesh = (TextMesh)this.GetComponent(typeof(TextMesh));
		this.myTextMesh.text = "" + (this._time);
	}

	public virtual void Update()
	{
		int _cTime;
		// e.g. a start at 12 s and a current time of 70 s leave 2 seconds; at 72 s the value
		// reaches 0 and the else branch runs.
		_cTime = (int)Mathf.Round(Time.realtimeSinceStartup) - this._ctime;
		if (this._time - _cTime > 0)
		{
			this.myTextMesh.text = "" + (this._time - _cTime);
		}

		else
		{
			Destroy(this.transform.parent.Find("time").gameObject);
			Destroy(this.gameObject);
		}

	}
}
