/*
 * Draws a yellow sphere of radius 2 at this object while it is selected in the editor.
 */
using UnityEngine;

public class DrawSphere : MonoBehaviour {
	public void OnDrawGizmosSelected () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere (this.transform.position, 2);
	}
}
