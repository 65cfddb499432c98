/*
 * Renders whatever label model is assigned through label on each OnGUI pass.
 */
using System;
using UnityEngine;

[Serializable]
public class GUILabel : MonoBehaviour
{
	private GUILabelModel _label;

	public virtual GUILabelModel label
	{
		get
		{
			return _label;
		}
		set
		{
			_label = value;
		}
	}

	public virtual void OnGUI()
	{
		label.render();
	}
}
