/*
 * Clears the TextMesh on its object in Awake; WriteText then replaces its text.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class c : MonoBehaviour
{
	private TextMesh myTextMesh;
	public c()
	{
	}

	public virtual void Awake()
	{
		this.myTextMesh = (TextMesh)this.GetComponent(typeof(TextMesh));
		this.myTextMesh.text = "";
	}

	public virtual void WriteText(string text)
	{
		this.myTextMesh.text = text;
	}
}
