using System;
using UnityEngine;

/// <summary>
/// A producing building's elixir, on its _iksir or _tomato child. The building saves when its
/// production started under "IX" + key and sends its time loop, the hours a round takes. When the
/// round is over the bubble (the child "bubble", whose collider is tagged elixircollect) shows; a
/// tap on it sends ElixirCollect, which adds the round's elixir and starts a new round.
/// </summary>
[Serializable]
public class _ElixirCollect : MonoBehaviour
{
	private int _time_loop;
	private DateTime _start;
	private Transform _bubble;
	private bool _ready;

	public virtual void Awake()
	{
		_bubble = transform.Find("bubble");
		_ShowBubble(false);
	}

	public virtual void Update()
	{
		if (!_ready && _time_loop > 0 && DateTime.Now >= _start.AddHours(_time_loop))
			_ShowBubble(true);
	}

	/// <summary>
	/// Sent by the building once its record and start time are saved.
	/// </summary>
	public virtual void _SetTimeLoop(int _loop)
	{
		_time_loop = _loop;
		// Fields are year;month;day;hour;minute;second; as the buildings save them.
		string[] f = PlayerPrefs.GetString("IX" + transform.parent.name).Split(';');
		_start = new DateTime(int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2]), int.Parse(f[3]), int.Parse(f[4]), int.Parse(f[5]));
	}

	public virtual void ElixirCollect()
	{
		if (!_ready) return;
		_ScreenMenu.ixirCount += _PerHour() * _time_loop;
		PlayerPrefs.SetInt("ixir", _ScreenMenu.ixirCount);
		_start = DateTime.Now;
		PlayerPrefs.SetString("IX" + transform.parent.name, _start.Year + ";" + _start.Month + ";" + _start.Day + ";" + _start.Hour + ";" + _start.Minute + ";" + _start.Second + ";");
		_ShowBubble(false);
	}

	/// <summary>
	/// UpdateWindow's capacities per hour for the building's code: the first at level 1, both
	/// together once upgraded to level 2.
	/// </summary>
	private int _PerHour()
	{
		string key = transform.parent.name;
		int first = 200, second = 100;
		if (key.StartsWith("M")) { first = 400; second = 200; }
		else if (key.StartsWith("D")) { first = 800; second = 400; }
		string[] record = PlayerPrefs.GetString(key).Split(';');
		return record.Length > 2 && record[2] == "2" ? first + second : first;
	}

	private void _ShowBubble(bool show)
	{
		_ready = show;
		_bubble.renderer.enabled = show;
		_bubble.collider.enabled = show;
	}
}
