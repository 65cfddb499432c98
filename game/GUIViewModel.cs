using System;
using UnityEngine;

/// <summary>
/// Base of the GUI view models: a rect, a background drawn with an opacity, and a hide flag.
/// Setting rect goes through DoSetRect and setting opacity through DoOpacity, so subclasses can
/// move or fade their parts along with it.
/// </summary>
[Serializable]
public class GUIViewModel : IView
{
	private Rect _rect;

	private float _opacity = 1f;

	public bool hide;

	public Texture background;

	public ScaleMode scaleMode;

	public GUIViewModel()
	{
	}

	public GUIViewModel(Rect rect)
	{
		// Set directly: subclasses' DoSetRect reads parts that their constructors make later.
		_rect = rect;
	}

	public virtual Rect rect
	{
		get
		{
			return _rect;
		}
		set
		{
			DoSetRect(value);
		}
	}

	public virtual float opacity
	{
		get
		{
			return _opacity;
		}
		set
		{
			_opacity = value;
			DoOpacity();
		}
	}

	protected virtual void DoSetRect(Rect value)
	{
		_rect = value;
	}

	public virtual void DoOpacity()
	{
	}

	public virtual void render()
	{
		if (!hide && background != null)
		{
			Color old = GUI.color;
			GUI.color = new Color(old.r, old.g, old.b, opacity);
			GUI.DrawTexture(rect, background, scaleMode);
			GUI.color = old;
		}
	}
}
