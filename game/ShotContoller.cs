/*
 * Handles one player's shooting and the round timer in a timed match between sibling player
 * objects under one parent. A touch fires a raycast from the camera's eye, adds hits to
 * Creator.mydata and reports them to the other siblings through SendMessage. When the 60-second
 * round ends, the instance under a root tagged mc sends its totals to the other siblings, and
 * SendStatsOf and MatchScore receive those messages. Each place that opens MatchStatistics first
 * checks that it is absent, then saves the remaining bullets to PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class ShotContoller : MonoBehaviour
{
	public Transform mco;

	[NonSerialized]
	public static string alientag = string.Empty;

	private int shotTime;

	private int _state;

	private RaycastHit hit;

	private int myScore;

	private int killedAlien;

	private int spentBullets;

	private GameObject bhole;

	private int shooted;

	private Transform eye;

	private Transform gun;

	private Transform isc;

	private int _ctime;

	private int _time;

	private int sttime;

	private bool isSend;

	private bool isReceived;

	private int rootState;

	private int infostate;

	private int pastate;

	private int bullet;

	private int sendtime;

	public virtual void Start()
	{
		// mco is the parent, so looping over it visits every sibling player, including this one,
		// which also receives MatchName.
		mco = transform.parent.transform;
		foreach (Transform player in mco)
		{
			player.SendMessage("MatchName", PlayerPrefs.GetString("Hunter"));
		}
		bhole = (GameObject)Resources.Load("Aliens/bhole", typeof(GameObject));
		shooted = 0;
		eye = Camera.mainCamera.transform.Find("eye").transform;
		gun = Camera.mainCamera.transform.Find("gun").transform;
		isc = Camera.mainCamera.transform.Find("iscore").transform;
		_time = 60;
		// Round start in whole seconds of real time; Update counts 60 seconds from here.
		_ctime = (int)Mathf.Round(Time.realtimeSinceStartup);
		if (transform.root.tag.Equals("mc"))
		{
			rootState = 1;
		}
		sttime = -1;
		bullet = PlayerPrefs.GetInt("Bullet");
	}

	public virtual void Update()
	{
		// Whole seconds since the round began; the remaining time is _time - elapsed.
		int elapsed = (int)(Mathf.Round(Time.realtimeSinceStartup) - _ctime);
		// Three phases by remaining seconds: exactly 0 ends the round, above 0 is play, below 0 is
		// wrap-up. Time is rounded, so the 0 branch runs on every frame of that second, and isSend
		// limits the send to one.
		if (_time - elapsed == 0)
		{
			pastate = 1;
			// This is rewritten on each frame of the final second, so it lands two seconds after
			// the last of them.
			sttime = (int)(Mathf.Round(Time.realtimeSinceStartup) + 2f);
			if (!isSend && rootState == 1)
			{
				// With playerState -1 the statistics open at once and nothing is sent.
				if (Creator.playerState == -1)
				{
					if (Camera.mainCamera.gameObject.GetComponent("MatchStatistics") == null)
					{
						pastate = 1;
						Camera.mainCamera.gameObject.AddComponent("MatchStatistics");
						Camera.mainCamera.gameObject.SendMessage("SetStatisticsScene", 0);
						PlayerPrefs.SetInt("Bullet", bullet);
					}
					return;
				}
				// Setting _time to -1 drops the remaining time below 0 at once, so the next frames
				// go to the wrap-up branch.
				_time = -1;
				isSend = true;
				sendtime = (int)(Mathf.Round(Time.realtimeSinceStartup) + 3f);
				// Own totals as points;hits;shots; from mydata slots 0 to 2, which receivers store
				// in slots 3 to 5.
				string stats = Creator.mydata[0] + ";" + Creator.mydata[1] + ";" + Creator.mydata[2] + ";";
				foreach (Transform player in mco)
				{
					if (player != transform)
					{
						player.SendMessage("SendStatsOf", stats);
					}
				}
			}
		}
		else if (_time - elapsed > 0)
		{
			if (Input.touches.Length > 0)
			{
				// Only a touch that begins this frame fires, and shooted blocks further shots
				// until SetShooted clears it. A shot is counted and a bullet spent even when the
				// ray hits nothing.
				if (bullet > 0 && shooted == 0 && Input.touches[0].phase == TouchPhase.Began)
				{
					Creator.mydata[2]++;
					shooted = 1;
					gun.SendMessage("SetShot");
					bullet--;
					if (!Physics.Raycast(eye.position, eye.forward, out hit, 1000f))
					{
						return;
					}
					if (hit.transform.tag.Equals("reptile") || hit.transform.tag.Equals("rhinoceros"))
					{
						alientag = hit.transform.tag;
						killedAlien++;
						myScore += 1000;
						Creator.mydata[0] += 1000;
						Creator.mydata[1]++;
						// The new tag matches none of the scoring tags, so this object cannot
						// score again.
						hit.transform.tag = "injured";
						isc.SendMessage("WriteText", string.Empty + myScore);
						hit.transform.root.gameObject.SendMessage("Shooted", 0);
						SendScore(myScore, hit.transform.root.gameObject.name, hit.transform.root.transform.position);
					}
					else if (hit.transform.tag.Equals("fbird"))
					{
						alientag = hit.transform.tag;
						killedAlien++;
						myScore += 3000;
						Creator.mydata[0] += 3000;
						Creator.mydata[1]++;
						isc.SendMessage("WriteText", string.Empty + myScore);
						hit.transform.root.gameObject.SendMessage("Shooted", 0);
						SendScore(myScore, hit.transform.root.gameObject.name, hit.transform.root.transform.position);
					}
					else if (hit.transform.tag.Equals("grave"))
					{
						GameObject hole = (GameObject)UnityEngine.Object.Instantiate(bhole);
						hole.transform.position = hit.point;
						hole.transform.parent = hit.transform;
					}
				}
				else if (bullet <= 0 && shooted == 0 && infostate == 0)
				{
					// Shown once when out of bullets; infostate keeps later touch frames from
					// sending it again.
					infostate = 1;
					Camera.main.SendMessage("SetInfoWindow");
				}
			}
		}
		else
		{
			// Compared against real time, the clock sttime was set from.
			if (sttime == (int)Mathf.Round(Time.realtimeSinceStartup))
			{
				sttime = -1;
				if (Camera.mainCamera.gameObject.GetComponent("MatchStatistics") == null)
				{
					pastate = 1;
					Camera.mainCamera.gameObject.AddComponent("MatchStatistics");
					Camera.mainCamera.gameObject.SendMessage("SetStatisticsScene", 0);
					PlayerPrefs.SetInt("Bullet", bullet);
				}
			}
			// sendtime stays 0 unless this instance sent stats, so without a send this check
			// passes on the first wrap-up frame. After a send, it waits until 3 seconds after the
			// send.
			if ((pastate == 0 && _time - elapsed < -5) || sendtime < Mathf.Round(Time.realtimeSinceStartup))
			{
				if (Camera.mainCamera.gameObject.GetComponent("MatchStatistics") == null)
				{
					pastate = 1;
					Camera.mainCamera.gameObject.AddComponent("MatchStatistics");
					Camera.mainCamera.gameObject.SendMessage("SetStatisticsScene", 0);
					PlayerPrefs.SetInt("Bullet", bullet);
				}
			}
		}
	}

	public virtual void SetShooted()
	{
		shooted = 0;
	}

	/// <summary>
	/// The message format is score;name;x;z;tag; with x and z truncated to int. For example, 1000
	/// and alien1 at (12.7, 0, -3.2) with tag reptile give 1000;alien1;12;-3;reptile;.
	/// </summary>
	public virtual void SendScore(int scr, string eid, Vector3 pos)
	{
		string text = scr + ";" + eid + ";";
		text = text + (int)pos.x + ";";
		text = text + (int)pos.z + ";";
		text = text + alientag + ";";
		foreach (Transform player in mco)
		{
			if (player != transform)
			{
				player.SendMessage("MatchScore", text);
			}
		}
	}

	public virtual void MatchName(string info)
	{
		Camera.main.transform.Find("match").transform.SendMessage("WriteText", info);
		Camera.main.transform.Find("itext").transform.SendMessage("WriteText", PlayerPrefs.GetString("Hunter"));
	}

	public virtual void MatchScore(string info)
	{
		print("Score = " + info);
		ParseInfos(info);
	}

	public virtual void SendStatsOf(string info)
	{
		UnityScript.Lang.Array fields = new UnityScript.Lang.Array();
		// Only the first call is handled; later stats messages are dropped.
		if (!isReceived)
		{
			isReceived = true;
			print("SendStatsOf info = " + info);
			if (!info.Equals(string.Empty))
			{
				int length = 0;
				int start = 0;
				string field = string.Empty;
				// Splits on ';' and keeps each field before a separator, dropping any text after
				// the last ';'. For example, 3000;2;5; gives 3000, 2 and 5.
				for (int i = 0; i < info.Length; i++)
				{
					string character = info.Substring(i, 1);
					length++;
					if (character.Equals(";"))
					{
						field = info.Substring(start, length - 1);
						fields.Add(field);
						start = i + 1;
						length = 0;
					}
				}
			}
			if (Camera.mainCamera.gameObject.GetComponent("MatchStatistics") == null)
			{
				Creator.mydata[3] = int.Parse((string)fields[0]);
				Creator.mydata[4] = int.Parse((string)fields[1]);
				Creator.mydata[5] = int.Parse((string)fields[2]);
				pastate = 1;
				Camera.mainCamera.gameObject.AddComponent("MatchStatistics");
				Camera.mainCamera.gameObject.SendMessage("SetStatisticsScene", 0);
				PlayerPrefs.SetInt("Bullet", bullet);
			}
		}
	}

	public virtual void ParseInfos(string _data)
	{
		print("_data = " + _data);
		UnityScript.Lang.Array fields = new UnityScript.Lang.Array(4);
		int index = 0;
		if (!_data.Equals(string.Empty))
		{
			int length = 0;
			int start = 0;
			string field = string.Empty;
			for (int i = 0; i < _data.Length; i++)
			{
				string character = _data.Substring(i, 1);
				length++;
				if (character.Equals(";"))
				{
					field = _data.Substring(start, length - 1);
					fields[index] = field;
					start = i + 1;
					index++;
					length = 0;
				}
			}
		}
		alientag = (string)fields[4];
		// The sender's score goes to slot 3, slots 4 and 5 go up by one per message, and the name
		// of the object the sender hit goes to SetAlien.
		Creator.mydata[3] = int.Parse((string)fields[0]);
		Creator.mydata[4]++;
		Creator.mydata[5]++;
		Camera.main.transform.Find("mscore").transform.SendMessage("WriteText", string.Empty + fields[0]);
		Camera.main.transform.root.transform.SendMessage("SetAlien", fields[1]);
	}

	public virtual void Main()
	{
	}
}
