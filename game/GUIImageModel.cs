/*
 * Adds nothing to GUIViewModel; both constructors only pass through.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIImageModel : GUIViewModel
{
	public GUIImageModel()
	{
	}

	public GUIImageModel(Rect rect) : base(rect)
	{
	}
}
