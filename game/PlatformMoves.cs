/*
 * Rotates four named child layers about the vertical axis by falling shares of one angle: for 60
 * degrees, 30, 20, 15 and 12.
 */
using System;
using UnityEngine;

[Serializable]
public class PlatformMoves : MonoBehaviour
{
	public PlatformMoves()
	{
	}
	
	public virtual void SetMoves(float _angle)
	{
		float angle = _angle / 2;
		transform.FindChild("katman1").Rotate(Vector3.up * angle);
		angle = _angle / 3;
		transform.FindChild("katman2").Rotate(Vector3.up * angle);
		angle = _angle / 4;
		transform.FindChild("katman3").Rotate(Vector3.up * angle);
		angle = _angle / 5;
		transform.FindChild("katman4").Rotate(Vector3.up * angle);
	}
}
