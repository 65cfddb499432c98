/*
 * While _isLoop is true, cycles the main texture of the material through _sequences, advancing
 * after more than _time_loop Update calls. SetSequences loads eight textures from a Resources
 * folder numbered by type.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class WindAnim : MonoBehaviour
{
	public Texture[] _sequences;
	private int _seqId;
	private int _waittime;
	public int _time_loop;
	private int _starttime;
	private bool _isLoop;
	public WindAnim()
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
			this._waittime++;
			if (this._waittime > this._time_loop)
			{
				if (this._seqId < this._sequences.Length - 1)
				{
					this._seqId++;
					this._waittime = 0;
				}

				else
				{
					this._seqId = 0;
					// Restarting at 1 holds frame 0 one Update less than the others, e.g. with
					// _time_loop 2 the other frames show for 3 updates and frame 0 for 2.
					this._waittime = 1;
				}

			}

			this.transform.renderer.material.mainTexture = this._sequences[this._seqId];
		}
	}

	public virtual void _SetLoop(bool _loop)
	{
		this._isLoop = _loop;
	}

	public virtual void SetSequences(int type)
	{
		this._sequences = new Texture[8];
		for (int i = 0;
		i < this._sequences.Length; i++)
		{
			this._sequences[i] = (Texture)Resources.Load("sources/wind/" + type + "/" + i);
		}

	}

}
