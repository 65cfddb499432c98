/*
 * Shows the end-of-match result screen. SetStatisticsScene reads both players' match figures from
 * Creator.mydata and decides win or loss. It also sets the gold change and saves totals, cups,
 * victories and level to PlayerPrefs. Update then counts the shown gold toward that change frame
 * by frame, banks it and animates the cup frames. After the OK press bounce it loads the main
 * screen. OnGUI draws the result text, cups, counted gold, both players' figures, the OK button
 * and any connection message. SetStatisticsScene must run first, since won stays 0 until it does
 * and nothing is counted or banked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class MatchStatistics : MonoBehaviour
{
	private Font _fnt;
	
	private Font _fnt32;
	
	private int time;
	
	private int cid;
	
	private int addx;
	
	private int goldCount;
	
	private int cCount;
	
	private int countDif;
	
	private int buttonState;
	
	private Texture2D gold;
	
	private Texture2D button;
	
	private Texture textarea;
	
	/// <summary>
	/// Six cup animation frames, loaded in Start from indexes 0 to 5; cupid holds the current frame
	/// of each of up to three drawn cups.
	/// </summary>
	private Texture2D[] cup = new Texture2D[6];
	
	private int _but1XY;
	
	private int _buttonId;
	
	/// <summary>
	/// _buttonXY is the press offset animated by Update and copied into _but1XY for OnGUI;
	/// _direction is 1 while it shrinks and -1 while it grows back.
	/// </summary>
	private int _direction = 1;
	
	private int _buttonXY;
	
	/// <summary>
	/// 1 for a win, -1 for a loss, 0 until SetStatisticsScene has run.
	/// </summary>
	private int won;
	
	private UnityScript.Lang.Array stats = new UnityScript.Lang.Array();
	
	/// <summary>
	/// 1 when our connection dropped, -1 when the opponent's did, as passed to SetStatisticsScene.
	/// </summary>
	private int connState;
	
	private int cupcount;
	
	private int[] cupid = new int[]{0, 0, 0};
	
	private int cupidtime;
	
	public MatchStatistics()
	{
	}
	
	public virtual void Start()
	{
		textarea = (Texture)Resources.Load("DuelloSceneTextures/final");
		gold = (Texture2D)Resources.Load("DuelloSceneTextures/gold");
		button = (Texture2D)Resources.Load("DuelloSceneTextures/ok");
		_fnt = (Font)Resources.Load("fonts/soup52", typeof(Font));
		_fnt32 = (Font)Resources.Load("fonts/soup32", typeof(Font));
		// The second font, used for the statistic lines, is chosen by screen width; both loads
		// replace the soup fonts loaded just above.
		if (Screen.width < 1500)
		{
			_fnt = (Font)Resources.Load("fonts/jungle60");
			_fnt32 = (Font)Resources.Load("fonts/jungle22");
		}
		else
		{
			_fnt = (Font)Resources.Load("fonts/jungle60");
			_fnt32 = (Font)Resources.Load("fonts/jungle40");
		}
		Transform killtransform;
		// Destroys every child of this object; Object.Destroy is deferred to the end of the frame,
		// so the children stay in the hierarchy while the loop walks them.
		System.Collections.IEnumerator iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.transform);
		while ( iterator.MoveNext() )
		{
			killtransform = (Transform)iterator.Current;
			UnityEngine.Object.Destroy(killtransform.gameObject);
			UnityScript.Lang.UnityRuntimeServices.Update(iterator, killtransform);
		}
		// Removes the CameraMoves component by name from this object.
		UnityEngine.Object.Destroy(this.gameObject.GetComponent("CameraMoves"));
		for (int i = 0; i < cup.Length; i++)
		{
			cup[i] = (Texture2D)Resources.Load("DuelloSceneTextures/cups/" + i);
		}
	}
	
	public virtual void Update()
	{
		// Counts the shown gold toward goldCount by countDif per frame. Gold is banked once the
		// count stops moving or OK is pressed, and buttonState then becomes 1, so it is banked
		// once per screen.
		if (won == 1 && cCount < goldCount && _buttonId == 0)
		{
			// countDif is goldCount/50, at least 1, and the count stops at the target. With 131
			// gold, countDif is 2 and the display ends at 131. With 30 gold, countDif is 1.
			cCount = Mathf.Min(cCount + countDif, goldCount);
		}
		else if (won == -1 && cCount > goldCount && _buttonId == 0)
		{
			cCount = Mathf.Max(cCount - countDif, goldCount);
		}
		else if (won != 0 && buttonState == 0)
		{
			PlayerPrefs.SetInt("Golds", (PlayerPrefs.GetInt("Golds") + goldCount));
			buttonState = 1;
		}
		// Press bounce after OK: _buttonXY steps 0, -2, -4, -6, -8 and back to 0, eight frames in
		// all, and the main screen loads when it returns to 0. It cannot load on the first frame
		// because the first step leaves it at -2.
		if (_buttonId > 0)
		{
			switch (_direction)
			{
				case 1:
				{
					if (_buttonXY > -8)
					{
						_buttonXY -= 2;
					}
					if (_buttonXY == -8)
					{
						_direction = -1;
					}
					break;
				}
				case -1:
				{
					if (_buttonXY < 0)
					{
						_buttonXY += 2;
					}
					if (_buttonXY == 0)
					{
						_direction = 1;
					}
					break;
				}
				case 0:
				{
					break;
				}
			}
			_but1XY = _buttonXY;
			if (_buttonXY == 0)
			{
				Application.LoadLevel("MainScreen");
			}
		}
		// Staggers the cup animations: the first cup starts on the first frame, the second after 8
		// frames and the third after 16, each stopping on the last frame, index 5.
		cupidtime++;
		if (cupidtime > 0 && cupid[0] < cup.Length - 1)
		{
			cupid[0]++;
		}
		if (cupidtime > 8 && cupid[1] < cup.Length - 1)
		{
			cupid[1]++;
		}
		if (cupidtime > 16 && cupid[2] < cup.Length - 1)
		{
			cupid[2]++;
		}
	}
	
	public virtual void OnGUI()
	{
		// A screen-sized outer group, then an inner group offset by width/8 and height/8 in which
		// all later rectangles are measured. Integer division rounds each fraction down, so at
		// 1280 wide width/16*2 is 160.
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), String.Empty);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textarea);
		GUI.BeginGroup(new Rect(Screen.width / 16 * 2, Screen.height / 8, Screen.width / 16 * 12, Screen.width / 16 * 10));
		GUI.skin.label.font = _fnt;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// zeroX is where the right-aligned gold count ends and the gold icon begins; at 1280 wide
		// a win puts it at 360 and a loss at 520.
		int zeroX = Screen.width / 32 * 9;
		if (won == 1)
		{
			zeroX = Screen.width / 32 * 9;
			// Each text is drawn twice, first black two pixels down and right and then white, to
			// give a shadow. GUI.skin is shared, so the color is set before each label.
			GUI.skin.label.normal.textColor = Color.black;
			GUI.Label(new Rect(2, Screen.width / 16 + 2, Screen.width / 16 * 12, Screen.width / 20), "You won.");
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(new Rect(0, Screen.width / 16, Screen.width / 16 * 12, Screen.width / 20), "You won.");
			// One, two or three cups, per the cupcount set in CalculateParams, each drawn at its
			// own current animation frame.
			if (cupcount == 1)
			{
				GUI.DrawTexture(new Rect(Screen.width / 16 * 6, Screen.width / 32 * 2, Screen.width / 6, Screen.width / 6), cup[cupid[0]]);
			}
			else if (cupcount == 2)
			{
				GUI.DrawTexture(new Rect(Screen.width / 16 * 6, Screen.width / 32 * 2, Screen.width / 6, Screen.width / 6), cup[cupid[0]]);
				GUI.DrawTexture(new Rect(Screen.width / 16 * 7, Screen.width / 32 * 2, Screen.width / 6, Screen.width / 6), cup[cupid[1]]);
			}
			else if (cupcount == 3)
			{
				GUI.DrawTexture(new Rect(Screen.width / 16 * 5, Screen.width / 32 * 2, Screen.width / 6, Screen.width / 6), cup[cupid[0]]);
				GUI.DrawTexture(new Rect(Screen.width / 16 * 6, Screen.width / 32 * 2, Screen.width / 6, Screen.width / 6), cup[cupid[1]]);
				GUI.DrawTexture(new Rect(Screen.width / 16 * 7, Screen.width / 32 * 2, Screen.width / 6, Screen.width / 6), cup[cupid[2]]);
			}
		}
		else if (won == -1)
		{
			zeroX = Screen.width / 32 * 13;
			GUI.skin.label.normal.textColor = Color.black;
			GUI.Label(new Rect(2, Screen.width / 16 + 2, Screen.width / 16 * 12, Screen.width / 20), "You lost.");
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(new Rect(0, Screen.width / 16, Screen.width / 16 * 12, Screen.width / 20), "You lost.");
		}
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(new Rect(zeroX - Screen.width / 5 + 2, Screen.width / 32 * 5 - Screen.width / 32 + 2, Screen.width / 5, Screen.width / 20), String.Empty + cCount);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(zeroX - Screen.width / 5, Screen.width / 32 * 5 - Screen.width / 32, Screen.width / 5, Screen.width / 20), String.Empty + cCount);
		GUI.DrawTexture(new Rect(zeroX + Screen.width / 256, Screen.width / 32 * 5 - Screen.width / 32 - 8, Screen.width / 18, Screen.width / 18), gold);
		GUI.skin.label.font = _fnt32;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.label.normal.textColor = Color.black;
		// Creator.mydata holds our point, kills and bullets at 0 to 2 and the opponent's at 3 to
		// 5, the same order SetStatisticsScene scores them in.
		GUI.Label(new Rect(Screen.width / 16 + Screen.width / 32 + 2, Screen.width / 32 * 6 + 2, Screen.width / 16 * 6, Screen.width / 24), "your point : " + Creator.mydata[0]);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(Screen.width / 16 + Screen.width / 32, Screen.width / 32 * 6, Screen.width / 16 * 6, Screen.width / 24), "your point : " + Creator.mydata[0]);
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(new Rect(Screen.width / 16 + Screen.width / 32 + 2, Screen.width / 32 * 7 + 2, Screen.width / 16 * 6, Screen.width / 24), "killed alien : " + Creator.mydata[1]);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(Screen.width / 16 + Screen.width / 32, Screen.width / 32 * 7, Screen.width / 16 * 6, Screen.width / 24), "killed alien : " + Creator.mydata[1]);
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(new Rect(Screen.width / 16 + Screen.width / 32 + 2, Screen.width / 32 * 8 + 2, Screen.width / 16 * 6, Screen.width / 24), "spent bullets : " + Creator.mydata[2]);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(Screen.width / 16 + Screen.width / 32, Screen.width / 32 * 8, Screen.width / 16 * 6, Screen.width / 24), "spent bullets : " + Creator.mydata[2]);
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(new Rect(Screen.width / 16 * 6 + 2 + Screen.width / 32, Screen.width / 32 * 6 + 2, Screen.width / 16 * 6, Screen.width / 24), "op. point : " + Creator.mydata[3]);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(Screen.width / 16 * 6 + Screen.width / 32, Screen.width / 32 * 6, Screen.width / 16 * 6, Screen.width / 24), "op. point : " + Creator.mydata[3]);
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(new Rect(Screen.width / 16 * 6 + 2 + Screen.width / 32, Screen.width / 32 * 7 + 2, Screen.width / 16 * 6, Screen.width / 24), "op. killed alien : " + Creator.mydata[4]);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(Screen.width / 16 * 6 + Screen.width / 32, Screen.width / 32 * 7, Screen.width / 16 * 6, Screen.width / 24), "op. killed alien : " + Creator.mydata[4]);
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(new Rect(Screen.width / 16 * 6 + Screen.width / 32 + 2, Screen.width / 32 * 8 + 2, Screen.width / 16 * 6, Screen.width / 24), "op. spent bullets : " + Creator.mydata[5]);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(new Rect(Screen.width / 16 * 6 + Screen.width / 32, Screen.width / 32 * 8, Screen.width / 16 * 6, Screen.width / 24), "op. spent bullets : " + Creator.mydata[5]);
		if (buttonState > -1)
		{
			// Clearing the button backgrounds leaves the GUI.Button invisible. The OK image is
			// drawn under it, shrunk by _but1XY and shifted by half of that so it stays centred,
			// while the clickable rectangle keeps its full size.
			GUI.skin.button.normal.background = null;
			GUI.skin.button.hover.background = null;
			GUI.skin.button.active.background = null;
			GUI.DrawTexture(new Rect(Screen.width / 32 * 12 - (Screen.width / 64 * 7) - _but1XY / 2, Screen.height / 8 * 5 - Screen.width / 16 + Screen.width / 256 - _but1XY / 2, Screen.width / 32 * 7 + _but1XY, Screen.width / 12 + _but1XY), button);
			if (GUI.Button(new Rect(Screen.width / 32 * 12 - (Screen.width / 64 * 7), Screen.height / 8 * 5 - Screen.width / 16 + Screen.width / 256, Screen.width / 32 * 7, Screen.width / 12), String.Empty))
			{
				// Starts the bounce in Update, which also stops the gold count and banks the gold
				// if that has not happened yet.
				_direction = 1;
				_buttonId = 1;
			}
		}
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.red;
		if (connState == 1)
		{
			GUI.Label(new Rect(0, Screen.height / 8 * 5 - Screen.height / 16, Screen.width / 4 * 3, Screen.width / 16), "Your connection was interrupted.");
		}
		else if (connState == -1)
		{
			GUI.Label(new Rect(0, Screen.height / 8 * 5 - Screen.height / 16, Screen.width / 4 * 3, Screen.width / 16), "Opponent connection was interrupted.");
		}
		GUI.EndGroup();
		GUI.EndGroup();
	}

	public virtual void SetStatisticsScene(int state)
	{
		connState = state;
		// Copies the six match figures from Creator.mydata into stats; a later call would add six
		// more.
		for (int i = 0; i < 6; i++)
		{
			stats.Add(Creator.mydata[i]);
		}
		if (stats != null && stats.length > 2)
		{
			// Score is point/20 + kills*20 - bullets*5. With 4000, 5 and 10 that is 250; an
			// opponent with 3000, 3 and 20 gets 110, so we win 250 gold.
			goldCount = Creator.mydata[0] / 20 + Creator.mydata[1] * 20 - Creator.mydata[2] * 5;
			int point = Creator.mydata[3] / 20 + Creator.mydata[4] * 20 - Creator.mydata[5] * 5;
			// mtPoint keeps our raw score for CalculateParams before goldCount is changed below.
			int mtPoint = goldCount;
			if (goldCount > point)
			{
				won = 1;
				// A win with a negative score pays a flat 100, as with -20 against -50.
				if (goldCount < 0)
				{
					goldCount = 100;
				}
			}
			else
			{
				// A tie counts as a loss with 0 gold. Otherwise goldCount becomes minus the score
				// gap, so 110 against 250 gives -140.
				goldCount = point - goldCount;
				won = -1;
				goldCount = -goldCount;
			}
			// A dropped connection overrides the result: a loss for us that pays no gain and costs
			// 100 more, or a win if the opponent dropped that loses nothing and pays 100 more.
			if (connState == 1)
			{
				won = -1;
				goldCount = Mathf.Min(goldCount, 0) - 100;
			}
			else if (connState == -1)
			{
				won = 1;
				goldCount = Mathf.Max(goldCount, 0) + 100;
			}
			countDif = Mathf.Max(1, Mathf.Abs(goldCount) / 50);
			// Kill and bullet totals add up in PlayerPrefs after every result, win or loss; GetInt
			// yields 0 for a key not yet saved.
			int total = PlayerPrefs.GetInt("kill");
			total += Creator.mydata[1];
			PlayerPrefs.SetInt("kill", total);
			total = PlayerPrefs.GetInt("spent");
			total += Creator.mydata[2];
			PlayerPrefs.SetInt("spent", total);
			CalculateParams(mtPoint, point);
		}
	}
	
	/// <summary>
	/// Awards cups on a win and stores the win, loss, cup and level counters. myp and opp are the
	/// two raw scores, taken before any connection override.
	/// </summary>
	private void CalculateParams(int myp, int opp)
	{
		if (won == 1)
		{
			// Three cups need over twice the opponent's score and more than 8000 points; two need
			// over 1.5 times and more than 3000. opp*3/2 rounds down, so 250 against 110 compares
			// with 165 and, with 4000 points, earns two. A connection-forced win still gets one.
			if (myp > opp * 2 && Creator.mydata[0] > 8000)
			{
				cupcount = 3;
			}
			else if (myp > opp * 3 / 2 && Creator.mydata[0] > 3000)
			{
				cupcount = 2;
			}
			else
			{
				cupcount = 1;
			}
		}
		// This local cup is the saved cup total and hides the cup texture array inside this
		// method.
		int cup = PlayerPrefs.GetInt("Cups");
		int vict = PlayerPrefs.GetInt("victory");
		switch (won)
		{
			case -1:
			{
				int defeat = PlayerPrefs.GetInt("defeat");
				defeat++;
				PlayerPrefs.SetInt("defeat", defeat);
				break;
			}
			case 1:
			{
				cup += cupcount;
				vict++;
				PlayerPrefs.SetInt("Cups", cup);
				PlayerPrefs.SetInt("victory", vict);
				// Level follows the new cup total, from 2 above 5 cups up to 9 above 35; 5 cups or
				// fewer leaves the saved Ulevel unchanged. excelable is that level plus the total,
				// so 12 cups gives level 5 and 17.
				if (cup > 35)
				{
					PlayerPrefs.SetInt("Ulevel", 9);
				}
				else if (cup > 31)
				{
					PlayerPrefs.SetInt("Ulevel", 8);
				}
				else if (cup > 25)
				{
					PlayerPrefs.SetInt("Ulevel", 7);
				}
				else if (cup > 17)
				{
					PlayerPrefs.SetInt("Ulevel", 6);
				}
				else if (cup > 11)
				{
					PlayerPrefs.SetInt("Ulevel", 5);
				}
				else if (cup > 9)
				{
					PlayerPrefs.SetInt("Ulevel", 4);
				}
				else if (cup > 7)
				{
					PlayerPrefs.SetInt("Ulevel", 3);
				}
				else if (cup > 5)
				{
					PlayerPrefs.SetInt("Ulevel", 2);
				}
				int excel = PlayerPrefs.GetInt("Ulevel") + cup;
				PlayerPrefs.SetInt("excelable", excel);
				break;
			}
		}
	}
}
