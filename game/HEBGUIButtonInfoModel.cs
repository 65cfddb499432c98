/*
 * Places a small square button on one of nine anchor points of its own rect, centred on that point
 * and shifted by inset. Changing the alignment, inset, size or rect recomputes the button's rect,
 * because each of these setters runs the alignment setter again. render draws only that button and
 * skips it when hidden.
 */
using UnityEngine;

[System.Serializable]
public class HEBGUIButtonInfoModel : GUIViewModel
{
	private GUIButtonModel _button;

	private TextAnchor _alignment;

	private Vector2 _inset;

	private float _size;

	public HEBGUIButtonInfoModel(Rect aRect) : base(aRect)
	{
		// Inset and size go straight into the fields first because the alignment setter reads
		// them. The default alignment is UpperLeft, so the button starts centred on the rect's
		// top-left corner.
		this._inset = new Vector2(0f, 0f);
		this._size = 32f;
		this._button = new GUIButtonModel(new Rect(0f, 0f, 64f, 64f));
		this.alignment = this._alignment;
	}

	public virtual GUIButtonModel button
	{
		get
		{
			return this._button;
		}
	}

	public virtual TextAnchor alignment
	{
		get
		{
			return this._alignment;
		}
		set
		{
			TextAnchor anchor = value;
			if (anchor == TextAnchor.UpperLeft)
			{
				// With rect (0,0,200,100), size 32 and no inset, this gives a 32x32 button at
				// (-16,-16).
				this._button.rect = new Rect(base.rect.x + this.inset.x - this.size / 2f, base.rect.y + this.inset.y - this.size / 2f, this.size, this.size);
			}
			else if (anchor == TextAnchor.UpperRight)
			{
				this._button.rect = new Rect(base.rect.x + base.rect.width + this.inset.x - this.size / 2f, base.rect.y + this.inset.y - this.size / 2f, this.size, this.size);
			}
			else if (anchor == TextAnchor.LowerLeft)
			{
				this._button.rect = new Rect(base.rect.x + this.inset.x - this.size / 2f, base.rect.y + base.rect.height + this.inset.y - this.size / 2f, this.size, this.size);
			}
			else if (anchor == TextAnchor.LowerRight)
			{
				this._button.rect = new Rect(base.rect.x + base.rect.width + this.inset.x - this.size / 2f, base.rect.y + base.rect.height + this.inset.y - this.size / 2f, this.size, this.size);
			}
			else if (anchor == TextAnchor.UpperCenter)
			{
				this._button.rect = new Rect(base.rect.x + base.rect.width / 2f + this.inset.x - this.size / 2f, base.rect.y + this.inset.y - this.size / 2f, this.size, this.size);
			}
			else if (anchor == TextAnchor.LowerCenter)
			{
				this._button.rect = new Rect(base.rect.x + base.rect.width / 2f + this.inset.x - this.size / 2f, base.rect.y + base.rect.height + this.inset.y - this.size / 2f, this.size, this.size);
			}
			else if (anchor == TextAnchor.MiddleLeft)
			{
				this._button.rect = new Rect(base.rect.x + this.inset.x - this.size / 2f, base.rect.y + base.rect.height / 2f + this.inset.y - this.size / 2f, this.size, this.size);
			}
			else if (anchor == TextAnchor.MiddleRight)
			{
				// For the same rect, MiddleRight places the button at (184,34).
				this._button.rect = new Rect(base.rect.x + base.rect.width + this.inset.x - this.size / 2f, base.rect.y + base.rect.height / 2f + this.inset.y - this.size / 2f, this.size, this.size);
			}
			else if (anchor == TextAnchor.MiddleCenter)
			{
				this._button.rect = new Rect(base.rect.x + base.rect.width / 2f + this.inset.x - this.size / 2f, base.rect.y + base.rect.height / 2f + this.inset.y - this.size / 2f, this.size, this.size);
			}
			this._alignment = value;
		}
	}

	protected override void DoSetRect(Rect value)
	{
		base.DoSetRect(value);
		// Reassigning size runs the alignment setter, so the button follows the new rect.
		this.size = this._size;
	}

	public virtual Vector2 inset
	{
		get
		{
			return this._inset;
		}
		set
		{
			this._inset = value;
			this.alignment = this._alignment;
		}
	}

	public virtual float size
	{
		get
		{
			return this._size;
		}
		set
		{
			this._size = value;
			this.alignment = this._alignment;
		}
	}

	public override void render()
	{
		if (base.hide)
		{
			return;
		}
		this._button.render();
	}
}
