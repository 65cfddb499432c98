/*
 * Clickable GUI view that draws an invisible Unity button over its rect, with a label model drawn
 * on top. The label follows the button's rect, offset by its inset, and its opacity. A press calls
 * OnClick with the button as the only argument, but only while activated converts to true.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIButtonModel : GUIViewModel
{
	private GUILabelModel _label;

	public Boo.Lang.ICallable OnClick;

	private object _activated;

	public virtual GUILabelModel label => _label;

	public virtual object activated
	{
		get
		{
			return _activated;
		}
		set
		{
			_activated = value;
		}
	}

	public GUIButtonModel() : base(new Rect())
	{
		_label = new GUILabelModel(rect);
		_label.opacity = opacity;
	}

	public GUIButtonModel(Rect rect) : base(rect)
	{
		_label = new GUILabelModel(rect);
		_label.opacity = opacity;
	}

	protected override void DoSetRect(Rect value)
	{
		base.DoSetRect(value);
		_label.rect = new Rect(value.x + _label.inset.x, value.y + _label.inset.y, value.width, value.height);
	}

	public override void render()
	{
		base.render();
		if (!hide)
		{
			// These backgrounds are cleared on the shared GUI.skin, so the button itself draws
			// nothing and only the label shows.
			GUI.skin.button.hover.background = null;
			GUI.skin.button.active.background = null;
			GUI.skin.button.normal.background = null;
			if (GUI.Button(rect, string.Empty) && Boo.Lang.Runtime.RuntimeServices.ToBool(activated))
			{
				click();
			}
			_label.render();
		}
	}

	public override void DoOpacity()
	{
		base.DoOpacity();
		_label.opacity = opacity;
	}

	protected virtual void DoClick()
	{
		if (OnClick != null)
		{
			OnClick.Call(new object[] { this });
		}
	}

	public virtual void click()
	{
		DoClick();
	}
}
