/*
 * Checks the GUI view models by putting each one in a fresh scene and drawing it for one frame
 * through the engine's GUI. Draw registers a scene with a single View object, loads it, attaches
 * an optional click to the coming frame, runs that frame and returns a copy of the draw calls.
 * Rects keeps the calls of one kind and joins their rectangles into a string that can be compared
 * exactly. A Recorder keeps the first argument of each call, so a test sees both whether a handler
 * fired and what it was handed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The GUI view models, drawn through the stand-in's GUI as scripts draw them.</summary>
public class GuiViewModelTests
{
	/// <summary>
	/// Each GUI pass renders the attached model, so its drawing and click handling happen inside
	/// the frame that Draw runs.
	/// </summary>
	sealed class View : MonoBehaviour
	{
		public IView model;
		void OnGUI() => model.render();
	}

	sealed class Recorder : ICallable
	{
		public readonly List<object> calls = new List<object>();
		/// <summary>
		/// Only the first argument is kept, and the tests expect it to be the sender; a call with
		/// an empty array throws.
		/// </summary>
		public object Call(object[] args) { calls.Add(args[0]); return null; }
	}

	static List<DrawCall> Draw(IView model, Vector2? click = null)
	{
		// The key is registered again on every call, which replaces the earlier factory, so each
		// Draw mounts the model it was given.
		Engine.scenes["view"] = () => new GameObject("view").AddComponent<View>().model = model;
		Engine.LoadLevel("view");
		// The click is set before Frame runs so that this frame's GUI pass sees it; null gives a
		// frame with no click.
		Engine.Next(0).guiClick = click;
		Engine.Frame();
		// ToList takes a snapshot, so the list a test holds does not change when later frames
		// draw.
		return GUI.drawn.ToList();
	}

	static string Rects(IEnumerable<DrawCall> calls, string kind) => string.Join(" ", calls.Where(c => c.kind == kind).Select(c => c.rect.ToString()));

	[Fact]
	public void ButtonClickReachesOnClickOnlyWhileActivated()
	{
		var button = new GUIButtonModel(new Rect(10, 10, 100, 40));
		var handler = new Recorder();
		button.OnClick = handler;
		// Before activated is set to true, a click at (20, 20) inside the rect (10..110, 10..50)
		// fires nothing. The next two draws add a deactivated button and an activated one clicked
		// outside at (200, 200).
		Draw(button, new Vector2(20, 20));
		button.activated = false;
		Draw(button, new Vector2(20, 20));
		button.activated = true;
		Draw(button, new Vector2(200, 200));
		Assert.Empty(handler.calls);
		Draw(button, new Vector2(20, 20));
		// Only the fourth draw, activated with the click inside, reaches the handler, and the
		// handler receives the button itself.
		Assert.Equal(new object[] { button }, handler.calls);
	}

	[Fact]
	public void HebButtonHandsTheClickOnWithItself()
	{
		var heb = new HEBGUIButtonModel(new Rect(0, 0, 100, 100));
		heb.button.activated = true;
		// No OnClick is assigned yet, so this click has no handler to reach.
		Draw(heb, new Vector2(50, 50));
		var handler = new Recorder();
		heb.OnClick = handler;
		// Moving the outer rect moves the inner button with it: (50, 50) no longer hits, and (250,
		// 250) in the new rect does.
		heb.rect = new Rect(200, 200, 100, 100);
		Draw(heb, new Vector2(50, 50));
		Assert.Empty(handler.calls);
		Draw(heb, new Vector2(250, 250));
		// The handler is given the outer model, not the inner button.
		Assert.Equal(new object[] { heb }, handler.calls);
	}

	[Fact]
	public void LabelDrawsItsShadowCopyUnlessTurnedOff()
	{
		var label = new GUILabelModel(new Rect(100, 100, 200, 50)) { text = "Hi" };
		// With shadow on, the label is drawn twice: first at its rect, then a copy shifted by (-2,
		// -2).
		Assert.Equal("(100, 100, 200, 50) (98, 98, 200, 50)", Rects(Draw(label), "label"));
		label.shadow = false;
		Assert.Equal("(100, 100, 200, 50)", Rects(Draw(label), "label"));
		label.hide = true;
		// hide removes every draw call, not only the label ones.
		Assert.Empty(Draw(label));
	}

	[Fact]
	public void ProgressBarFillsByValFromEitherSide()
	{
		var bar = new GUIProgressBarModel(new Rect(0, 0, 200, 20));
		bar.percentage.background = (Texture)Resources.Load("fill");
		bar.bar.rect = new Rect(0, 0, 200, 20);
		bar.val = 25;
		// Fill width is (val - min) / (max - min) of the bar: 25 in 0..100 gives 50 of 200 pixels,
		// drawn from the left edge.
		Assert.Equal("(0, 0, 50, 20)", Rects(Draw(bar), "texture"));
		bar.direction = ProgressDisplay.pRight;
		bar.max = 50;
		// pRight anchors the fill on the right: 25 of 50 fills 100 pixels, starting at x 200 - 100
		// = 100.
		Assert.Equal("(100, 0, 100, 20)", Rects(Draw(bar), "texture"));
		bar.direction = ProgressDisplay.pLeft;
		bar.max = 100;
		bar.min = 50;
		bar.val = 75;
		// With min 50, val 75 counts as 25 of a 50-wide range, so the fill is half the bar.
		Assert.Equal("(0, 0, 100, 20)", Rects(Draw(bar), "texture"));
		bar.max = 50;
		// When val 75 is above max 50, no texture call is made at all.
		Assert.Equal("", Rects(Draw(bar), "texture"));
	}

	[Fact]
	public void BadgeSitsAtItsAnchorAndFollowsTheRect()
	{
		var info = new HEBGUIButtonInfoModel(new Rect(100, 100, 200, 50));
		// The 32 by 32 badge is centred on the anchor corner: the upper-left corner (100, 100)
		// gives (84, 84).
		Assert.Equal("(84, 84, 32, 32)", Rects(Draw(info), "button"));
		info.alignment = TextAnchor.UpperRight;
		// The upper-right corner sits at x 300, which gives 300 - 16 = 284.
		Assert.Equal("(284, 84, 32, 32)", Rects(Draw(info), "button"));
		info.rect = new Rect(0, 0, 100, 100);
		info.inset = new Vector2(-16, 16);
		// inset moves the anchor: the corner (100, 0) plus (-16, 16) is (84, 16), and centring the
		// badge gives (68, 0).
		Assert.Equal("(68, 0, 32, 32)", Rects(Draw(info), "button"));
	}

	[Fact]
	public void ScrollViewOffsetsAndClipsItsButtons()
	{
		// After scrolling 600 down, only buttons 8 and 9 are drawn, with the rest clipped, and
		// button 8 lands at y 50.
		Engine.scenes["scroll"] = () => new GameObject("scroll").AddComponent<BRIDATOScrollView>().scrollPosition = new Vector2(0, 600);
		Engine.LoadLevel("scroll");
		Engine.Frame();
		List<DrawCall> buttons = GUI.drawn.Where(c => c.kind == "button").ToList();
		Assert.Equal(new[] { "button: 8", "button: 9" }, buttons.Select(b => b.text));
		Assert.Equal("(0, 50, 50, 50)", buttons[0].rect.ToString());
	}
}
