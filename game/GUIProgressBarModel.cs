/*
 * Progress bar made of a background bar image, a fill image sized to val within min..max, and a
 * text label. Setting min, max or val recomputes the fill rect from the bar's current rect, so the
 * bar must be placed before val is set. Render draws the fill, then the bar over it, then the base
 * view and the label last.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIProgressBarModel : GUIViewModel
{
	public Vector2 offsetXY;

	public Vector2 size;

	public GUIImageModel percentage;

	public GUIImageModel bar;

	public GUILabelModel label;

	public ProgressDisplay direction;

	private float _min;

	private float _max;

	private float _val;

	private bool initialized;

	public virtual float min
	{
		get
		{
			return _min;
		}
		set
		{
			_min = value;
			val = _val;
		}
	}

	public virtual float max
	{
		get
		{
			return _max;
		}
		set
		{
			_max = value;
			val = _val;
		}
	}

	public virtual float val
	{
		get
		{
			return _val;
		}
		set
		{
			_val = value;
			// The fraction of min..max: with min 0 and max 100, val 25 fills a quarter; with min 50,
			// val 75 fills a half. If min equals max the bar is empty.
			float fraction = max == min ? 0f : (_val - min) / (max - min);
			switch (direction)
			{
			case ProgressDisplay.pLeft:
				percentage.rect = new Rect(bar.rect.x, bar.rect.y, bar.rect.width * fraction, bar.rect.height);
				break;
			// pRight anchors the fill at the right end: with bar x 100 and width 200, fraction
			// 0.25 gives a fill at x 250 with width 50.
			case ProgressDisplay.pRight:
				percentage.rect = new Rect(bar.rect.x + bar.rect.width * (1f - fraction), bar.rect.y, bar.rect.width * fraction, bar.rect.height);
				break;
			}
		}
	}

	public GUIProgressBarModel()
	{
		// initialized is false in every new instance, so these defaults are always applied.
		if (!initialized)
		{
			offsetXY = new Vector2(0f, 0f);
			direction = ProgressDisplay.pLeft;
			_max = 100f;
			initialized = true;
		}
		percentage = new GUIImageModel(rect);
		bar = new GUIImageModel(rect);
		label = new GUILabelModel(rect);
	}

	public GUIProgressBarModel(Rect rect) : base(rect)
	{
		if (!initialized)
		{
			offsetXY = new Vector2(0f, 0f);
			direction = ProgressDisplay.pLeft;
			_max = 100f;
			initialized = true;
		}
		percentage = new GUIImageModel(rect);
		bar = new GUIImageModel(rect);
		label = new GUILabelModel(rect);
	}

	public override void render()
	{
		if (!hide)
		{
			percentage.scaleMode = ScaleMode.StretchToFill;
			percentage.render();
			bar.render();
			base.render();
			label.render();
		}
	}
}
