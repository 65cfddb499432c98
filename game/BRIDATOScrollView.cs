/*
 * Draws a test scroll view holding ten labelled buttons, sized from the screen at construction;
 * the buttons' clicks are not acted on.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class BRIDATOScrollView : MonoBehaviour
{
	public Vector2 scrollPosition;

	public float height;

	public float width;

	public BRIDATOScrollView()
	{
		this.scrollPosition = Vector2.zero;
		this.height = Screen.height;
		this.width = Screen.width;
	}

	public virtual void OnGUI()
	{
		// The viewport is half the screen wide and starts 50 px down; the content is twice the
		// screen height, so it scrolls vertically.
		this.scrollPosition = GUI.BeginScrollView(new Rect(0f, 50f, this.width / 2f, this.height), this.scrollPosition, new Rect(0f, 0f, this.width / 2f, this.height * 2f));
		float x = 0f;
		float y = 0f;
		float width = 50f;
		float height = 50f;
		for (int i = 0; i < 10; i++)
		{
			GUI.Button(new Rect(x, y, width, height), RuntimeServices.op_Addition("button: ", i));
			// Buttons sit 75 px apart, so the tenth starts at y 675.
			y += 75f;
		}
		GUI.EndScrollView();
	}
}
