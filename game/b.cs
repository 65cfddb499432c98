/*
 * Wraps the TextMesh on its object: WriteText replaces the text, and WriteScore adds to a running
 * total, shows it and sends it to the parent. Objects tagged score show 0 at start.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class b : MonoBehaviour
{
	private TextMesh myTextMesh;
	private int iscore;
	public b()
	{
		this.iscore = 0;
	}

	public virtual void Awake()
	{
		this.myTextMesh = (TextMesh)this.GetComponent(typeof(TextMesh));
		this.myTextMesh.text = "";
		if (this.tag.Equals("score"))
			this.myTextMesh.text = "" + (this.iscore);
	}

	public virtual void WriteText(string text)
	{
		print("" + " text = " + text);
		this.myTextMesh.text = text;
	}

	public virtual void WriteScore(int txt)
	{
		this.iscore += txt;
		this.myTextMesh.text = "" + (this.iscore);
		// The total goes to SendInfo as a string; SendMessage logs an error if the parent has no
		// receiver for it.
		this.transform.parent.SendMessage("SendInfo", "" + (this.iscore));
	}
}
