/*
 * Scrolls the child bg sideways every frame. After SetZoomParams picks a target near the parent,
 * offset by -4.0 to 3.9 in x and z, it moves there 0.5 units a frame and lifts bg, then destroys
 * the whole root once local z drops below 3.
 */
using UnityEngine;

public class ForestZoom : MonoBehaviour {
	Vector3 _target=new Vector3(0,0,0);
	public void SetZoomParams(){
		_target=transform.parent.position;
		int rnd=Random.Range(-40,40);
		_target.x+=rnd*0.1f;
		rnd=Random.Range(-40,40);
		_target.z+=rnd*0.1f;
		goTarget=true;
	}
	bool goTarget;
	public void Update () {
		Vector3 _bgPos=transform.FindChild("bg").transform.localPosition;
		_bgPos.x+=0.01f;
		transform.FindChild("bg").transform.localPosition=_bgPos;
		if(goTarget){
		transform.position=Vector3.MoveTowards(transform.position,_target,0.5f);	
		_bgPos=transform.FindChild("bg").transform.localPosition;
		_bgPos.y+=0.2f;
		transform.FindChild("bg").transform.localPosition=_bgPos;
		if(transform.localPosition.z<3)Destroy(transform.root.gameObject);
		}
	}
}
