/*
 * Unity component that renders its HEBGUIButtonModel on every GUI pass, including in edit mode,
 * and exposes that model's click callback.
 */
using Boo.Lang;
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class HEBGUIButton : MonoBehaviour
{
	public HEBGUIButtonModel model;

	public virtual ICallable OnClick
	{
		get
		{
			return this.model.OnClick;
		}
		set
		{
			this.model.OnClick = value;
		}
	}

	public virtual void OnGUI()
	{
		this.model.render();
	}
}
