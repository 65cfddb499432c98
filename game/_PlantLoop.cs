/*
 * Flip-book animation of the renderer's main texture: after _starttime counts below zero, it
 * advances through _sequences every _time_loop + 1 frames and wraps to the first. _SetLoop pauses
 * or resumes it.
 */
using UnityEngine;

[System.Serializable]
public class _PlantLoop : MonoBehaviour {
	
	
	public Texture[] 	_sequences;
	private int 				_seqId;
	private int 				_waittime;
	public int					_time_loop;
	private int					_starttime;
	private bool				_isLoop;
	
	public virtual void Start () {
		_isLoop = true;
	}
	
	public virtual void Update () {
		if (_isLoop)	{
			if ( _starttime<0 )	{
				_waittime ++;
				if (_waittime > _time_loop) {
					if (_seqId < _sequences.Length - 1 ) 
						_seqId += 1;
					else 
						_seqId  = 0;
					_waittime = 0;
				}
				transform.renderer.material.mainTexture = _sequences[_seqId];
			}
			else _starttime -- ;
		}
	}
	public virtual void _SetLoop (bool _loop) {
		_isLoop = _loop;
	}
}
