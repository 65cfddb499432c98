/*
 * Waits _starttime Update calls, then cycles the main texture of the material through _sequences.
 * It moves one frame after more than _time_loop calls and wraps to 0. _SetLoop pauses or resumes.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class _AnimLoop : MonoBehaviour
{
	public Texture[] _sequences;
	private int _seqId;
	private int _waittime;
	public int _time_loop;
	private int _starttime;
	private bool _isLoop;
	public _AnimLoop()
	{
	}

	public virtual void Start()
	{
		this._isLoop = true;
	}

	public virtual void Update()
	{
		if (this._isLoop)
		{
			// The counter must drop below zero, so a _starttime of 0 still delays the first frame
			// by one Update.
			if (this._starttime < 0)
			{
				this._waittime++;
				if (this._waittime > this._time_loop)
				{
					if (this._seqId < this._sequences.Length - 1)
						this._seqId++;
					else
						this._seqId = 0;
					this._waittime = 0;
				}

				this.transform.renderer.material.mainTexture = this._sequences[this._seqId];
			}

			else
			{
				this._starttime--;
			}

		}
	}

	public virtual void _SetLoop(bool _loop)
	{
		this._isLoop = _loop;
	}
}
