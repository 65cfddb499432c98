/*
 * Drives one piece's placement turn: Start raises and highlights it, Update pulses a dark overlay
 * and applies queued grid steps, and _FinishedMove settles it and removes this component. Moves
 * arrive through _SetMoveParameters and are applied on the next Update, while _OutArea decides
 * whether a step actually shifts the piece. The tag tracks the phase, from _isPlaying to _movable
 * to _unmovable.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

[Serializable]
public class _ObjectMover : MonoBehaviour
{
	protected int _objectState;
	protected int _waittime;
	protected int _alfaLevel;
	protected Transform _black;
	protected Transform _collider;
	protected int _direction;
	protected bool _outArea;

	public _ObjectMover() : base()
	{
	}

	public virtual void  Start()
	{
		// Lifting to y 1 marks the piece as in play, and _FinishedMove puts it back to 0; the
		// overlay starts at alpha 0.30, the floor of the pulse in Update.
		Vector3 position = this.transform.localPosition;
		position.y = 1.0f;
		this.transform.localPosition = position;
		SendMessage("_GetDescription");
		SendMessage("_SetGreen");
		if (transform.animation != null)
			transform.animation.Play();
		Camera.main.SendMessage("_PlayButtonSound");
		transform.Find("_arrows").renderer.enabled = true;
		gameObject.tag = "_isPlaying";
		_black = transform.Find("_black");
		_black.transform.renderer.enabled = true;
		Color color = _black.renderer.material.color;
		color.a = 0.30f;
		_black.renderer.material.color = color;
		transform.Find("_collider").transform.FindChild("mover").collider.enabled = true;
	}

	public virtual void  Update()
	{
		// Every third frame the pulse steps: levels 1 to 9 raise alpha by 0.02, from 0.30 toward
		// about 0.48, then later steps lower it by 0.02 until it falls below 0.30 and the level
		// resets to 0, repeating the pulse.
		_waittime += 1;
		if (_waittime > 2) {
			_alfaLevel += 1;
			if (_alfaLevel < 10) {
				Color color = _black.renderer.material.color;
				color.a += 0.02f;
				_black.renderer.material.color = color;
			} else {
				if( _black != null && _black.renderer.material.color.a >= 0.30f ) {
					Color color = _black.renderer.material.color;
					color.a -= 0.02f;
					_black.renderer.material.color = color;
				}
				else {
					_alfaLevel = 0;
				}
			}
			_waittime = 0;
		}
		
		if (_direction > 0) {
			if (_direction == 1) { // D
				// Codes 1 to 4 each shift by 2.32 on x and 1.45 on z with different signs;
				// SendMessage runs receivers synchronously, so an _OutArea call they make is seen
				// by the check below.
				SendMessage("_SetNewGrid", 1); // ponemos un nuevo grid
				if(!_outArea) {
					Vector3 position = this.transform.localPosition;
					position.x = position.x - 2.32f;
					position.z = position.z - 1.45f;
					this.transform.localPosition = position;
					Camera.main.SendMessage("PlayMoveSound", 0);
				}
			} else if (_direction == 2) { // I
				SendMessage("_SetNewGrid", 2); // ponemos un nuevo grid
				if(!_outArea) {
					Vector3 position = this.transform.localPosition;
					position.x = position.x + 2.32f;
					position.z = position.z + 1.45f;
					this.transform.localPosition = position;
					Camera.main.SendMessage("PlayMoveSound", 0);
				}
			} else if (_direction == 3) { // S
				SendMessage("_SetNewGrid", 3); // ponemos un nuevo grid
				if(!_outArea) {
					Vector3 position = this.transform.localPosition;
					position.x = position.x + 2.32f;
					position.z = position.z - 1.45f;
					this.transform.localPosition = position;
					Camera.main.SendMessage("PlayMoveSound", 0);
				}
			} else if (_direction == 4) { // N
				SendMessage("_SetNewGrid", 4); // ponemos un nuevo grid
				if(!_outArea) {
					Vector3 position = this.transform.localPosition;
					position.x = position.x - 2.32f;
					position.z = position.z + 1.45f;
					this.transform.localPosition = position;
					Camera.main.SendMessage("PlayMoveSound", 0);
				}
			}
			// Clearing the code makes each queued move apply only once.
			_direction = 0;
		} else  {
			// Only becomes movable once the placement animation has stopped (or there is none)
			// and no move is pending.
			if( gameObject.tag == "_isPlaying" && (animation == null || !animation.isPlaying) )
				gameObject.tag = "_movable";
		}
	}

	public virtual void  _SetMoveParameters( int _params )
	{
		_direction = _params;
	}

	public virtual void  _FinishedMove()
	{
		// Removing this component at the end stops the pulse and move handling, leaving the piece
		// tagged _unmovable.
		Vector3 position = this.transform.localPosition;
		position.y = 0;
		this.transform.localPosition = position;
		Camera.main.SendMessage("_SetState", -1);
		Camera.main.SendMessage("PlayMoveSound", 1);
		this.transform.SendMessage( "_SetPosition" );
		_black.transform.renderer.enabled = false;
		PlayerPrefs.SetInt("LocSaved", 1);
		gameObject.tag = "_unmovable";
		transform.Find("_arrows").renderer.enabled = false;
		SendMessage("_SetOwn");
		Destroy( gameObject.GetComponent("_ObjectMover") );
	}
	 
	public virtual void  _OutArea( bool _out ) 
	{
		_outArea = _out;
	}
	public virtual void  Main()
	{
	}
}
