using UnityEngine;

public class FPS : MonoBehaviour {
	float timeA;
	public int fps=0;
	public int lastFPS;
	public GUIStyle textStyle;
	// Use this for initialization
	void Start () {
	timeA = Time.timeSinceLevelLoad;}
							
	// Update is called once per frame
	void Update () {
		if(Time.timeSinceLevelLoad - timeA <= 1)
			fps++;
		else{
			// Counts the frame that ends the window, so lastFPS is frames since timeA plus one.
			lastFPS = fps+1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}
void OnGUI() {
// Font size is set every GUI call.
textStyle.fontSize = 32;
		GUI.Label(new Rect(300, 30, 30, 30), string.Empty+lastFPS, textStyle);
}
}
