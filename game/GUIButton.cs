/*
 * Draws its button model in OnGUI and passes OnClick through to that model.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIButton : MonoBehaviour
{
	private GUIButtonModel model;

	public virtual Boo.Lang.ICallable OnClick
	{
		get
		{
			return model.OnClick;
		}
		set
		{
			model.OnClick = value;
		}
	}

	public virtual void OnGUI()
	{
		model.render();
	}
}
