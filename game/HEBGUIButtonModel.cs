/*
 * Combines a main button that covers the whole rect with a HEBGUIButtonInfoModel overlay. A click
 * on the main button calls the optional OnClick callable, passing this model as the only argument.
 * Rect changes are passed on to both parts.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class HEBGUIButtonModel : GUIViewModel
{
	public HEBGUIButtonViewProperty Properties;

	private GUIButtonModel _button;

	private HEBGUIButtonInfoModel _info;

	private ICallable _OnClick;

	/// <summary>
	/// The default rect is the full screen, sized as it is at construction.
	/// </summary>
	public HEBGUIButtonModel() : base(new Rect(0f, 0f, Screen.width, Screen.height))
	{
		this._button = new GUIButtonModel(base.rect);
		this._info = new HEBGUIButtonInfoModel(base.rect);
		// The overlay's button is made inactive, with no background and a 32 px size.
		this._info.button.activated = false;
		this._info.button.background = null;
		this._info.size = 32f;
		this._button.OnClick = new ActionCallable(this._OnButtonClick);
	}

	public HEBGUIButtonModel(Rect rect) : base(rect)
	{
		this._button = new GUIButtonModel(rect);
		this._info = new HEBGUIButtonInfoModel(rect);
		this._info.button.activated = false;
		this._info.button.background = null;
		this._info.size = 32f;
		this._button.OnClick = new ActionCallable(this._OnButtonClick);
	}

	public virtual GUIButtonModel button
	{
		get
		{
			return this._button;
		}
	}

	public virtual HEBGUIButtonInfoModel info
	{
		get
		{
			return this._info;
		}
	}

	public virtual void _OnButtonClick()
	{
		if (this.OnClick != null)
		{
			this.OnClick.Call(new object[]
			{
				this
			});
		}
	}

	public override void render()
	{
		base.render();
		this._button.render();
		// The overlay is drawn after the main button, so it appears on top.
		this._info.render();
	}

	protected override void DoSetRect(Rect value)
	{
		base.DoSetRect(value);
		this._button.rect = value;
		this._info.rect = value;
	}

	public virtual ICallable OnClick
	{
		get
		{
			return this._OnClick;
		}
		set
		{
			this._OnClick = value;
		}
	}
}
