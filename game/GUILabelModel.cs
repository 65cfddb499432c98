/*
 * Text view that holds text, alignment, font, size, color and a shadow flag, drawn with Unity's
 * immediate GUI. Each render writes these settings into the shared GUI.skin.label style before
 * drawing, so they carry over to later labels drawn with that skin.
 */
using System;
using UnityEngine;

[Serializable]
public class GUILabelModel : GUIViewModel
{
	private string _text;

	private TextAnchor _alignment;

	private Font _font;

	private Vector2 _inset;

	private bool _shadow;

	public float fontsize;

	public Color color;

	public virtual Vector2 inset
	{
		get
		{
			return _inset;
		}
		set
		{
			// Only the change from the last inset is applied, so the rect stays inset once from
			// where it was.
			rect = new Rect(rect.x + value.x - _inset.x, rect.y + value.y - _inset.y, rect.width - value.x + _inset.x, rect.height - value.y + _inset.y);
			_inset = value;
		}
	}

	public virtual string text
	{
		get
		{
			return _text;
		}
		set
		{
			_text = value;
		}
	}

	public virtual TextAnchor alignment
	{
		get
		{
			return _alignment;
		}
		set
		{
			_alignment = value;
		}
	}

	public virtual Font font
	{
		get
		{
			return _font;
		}
		set
		{
			_font = value;
		}
	}

	public virtual bool shadow
	{
		get
		{
			return _shadow;
		}
		set
		{
			_shadow = value;
		}
	}

	/// <summary>
	/// Defaults are empty text, centered, size 18, white, shadowed and no inset.
	/// </summary>
	public GUILabelModel(Rect rect)
	{
		_text = string.Empty;
		_alignment = TextAnchor.MiddleCenter;
		_inset = new Vector2(0f, 0f);
		_shadow = true;
		fontsize = 18f;
		color = Color.white;
		this.rect = rect;
	}

	public override void render()
	{
		base.render();
		if (!hide)
		{
			GUI.skin.label.normal.background = null;
			GUI.skin.label.alignment = alignment;
			GUI.skin.label.font = font;
			GUI.skin.label.fontSize = (int)fontsize;
			// With shadow on, color is not used: black text is drawn at rect, then white text 2
			// pixels up and left, so the black copy shows below and right as a shadow.
			if (shadow)
			{
				GUI.skin.label.normal.textColor = Color.black;
				GUI.Label(rect, text);
				GUI.skin.label.normal.textColor = Color.white;
				GUI.Label(new Rect(rect.x - 2f, rect.y - 2f, rect.width, rect.height), text);
			}
			else
			{
				GUI.skin.label.normal.textColor = color;
				GUI.Label(rect, text);
			}
		}
	}
}
