/*
 * Spawns building prefabs from objects/ as children of this object. Start rebuilds every saved
 * count for the four types read there. _CreateObject and _CreateGarden store the chosen type in
 * _currentType and send ControllFirstGrids to the main camera. _ObjectCreatable raises the saved
 * count for that type, spawns one more instance and passes it to the camera's _ChooseObject.
 * _ObjectNotCreatable clears the type.
 */
using System;
using System.Text;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class d : MonoBehaviour
{
	private string _currentType;
	public d()
	{
		this._currentType = "";
	}

	public virtual void Start()
	{
		int _count;
		_count = PlayerPrefs.GetInt("windmell");
		if (_count > 0)
		{
			this._SetObject("windmell", _count);
		}

		_count = PlayerPrefs.GetInt("minezone");
		if (_count > 0)
		{
			this._SetObject("minezone", _count);
		}

		_count = PlayerPrefs.GetInt("drawwells");
		if (_count > 0)
		{
			this._SetObject("drawwells", _count);
		}

		_count = PlayerPrefs.GetInt("plant");
		if (_count > 0)
		{
			this._SetObject("plant", _count);
		}

	}

	/// <summary>
	/// Numbers instances 1 to _count through one reused array; SendMessage runs each receiver
	/// before the loop overwrites the number.
	/// </summary>
	public virtual void _SetObject(string _type, int _count)
	{
		int[] arr;
		arr = new int[1];
		for (int i = 0;
		i < _count; i++)
		{
			arr[0] = i + 1;
			GameObject g;
			g = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("objects/" + _type, typeof(GameObject)));
			g.transform.parent = this.transform;
			g.transform.localPosition = new Vector3(-4.64f, 0, 37.9f);
			g.transform.localRotation = Quaternion.Euler(0, 0, 0);
			g.SendMessage("_SetStartPosition", arr);
		}
	}

	/// <summary>
	/// Respawns one garden and every saved plant, but only when at least one plant is saved.
	/// </summary>
	public virtual void _SetGarden()
	{
		int _count;
		_count = PlayerPrefs.GetInt("plant");
		if (_count > 0)
		{
			this._SetObject("garden", 1);
			this._SetObject("plant", _count);
		}
	}

	public virtual void _CreateObject(string _type)
	{
		if (_type.Equals("plant"))
		{
			this._CreateGarden(_type);
		}

		else
		{
			this._currentType = _type;
			int[] gridsize;
			gridsize = new int[3];
			gridsize[0] = 3;
			gridsize[1] = 15;
			gridsize[2] = 15;
			Camera.mainCamera.SendMessage("ControllFirstGrids", gridsize);
			// An unset edu also reads as 0, so placing a building marks tutorial step 0 on the
			// camera and sends _CamMoveLock 1.
			if (PlayerPrefs.GetInt("edu") == 0)
			{
				Camera.mainCamera.SendMessage("SetCodes", 0);
				Camera.mainCamera.SendMessage("_CamMoveLock", 1);
			}

		}
	}

	public virtual void _CreateGarden(string _type)
	{
		int _count;
		_count = PlayerPrefs.GetInt("plant");
		// The plant count itself goes up in _ObjectCreatable once a place is found; this is the
		// number the new plant will take.
		_count++;
		this._currentType = _type;
		string _str;
		// Reads saved info for the next plant number, e.g. with 2 plants saved it reads PS3; under
		// 4 characters sends a zero grid pair.
		_str = PlayerPrefs.GetString("PS" + (_count));
		int[] gridsize;
		gridsize = new int[3];
		if (_str.Length < 4)
		{
			gridsize[0] = 2;
			gridsize[1] = 0;
			gridsize[2] = 0;
		}

		else
		{
			int[] grids;
			grids = this._ParseInfos(_str);
			gridsize[0] = 2;
			gridsize[1] = grids[0];
			gridsize[2] = grids[1];
		}

		Camera.mainCamera.SendMessage("ControllFirstGrids", gridsize);
	}

	public virtual void _ObjectCreatable(int[] _grids)
	{
		int[] arr;
		arr = new int[3];
		int _count;
		// An unset count reads as 0, so the first object of a type gets number 1.
		_count = PlayerPrefs.GetInt(this._currentType) + 1;
		PlayerPrefs.SetInt(this._currentType, _count);
		arr[0] = _count;
		arr[1] = _grids[0];
		arr[2] = _grids[1];
		GameObject g;
		g = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("objects/" + this._currentType, typeof(GameObject)));
		g.transform.parent = this.transform;
		g.transform.localPosition = new Vector3(-4.64f, 0, 37.9f);
		g.transform.localRotation = Quaternion.Euler(0, 0, 0);
		g.SendMessage("_SetStartPosition", arr);
		Camera.mainCamera.SendMessage("_ChooseObject", g.transform);
	}

	public virtual void _ObjectNotCreatable()
	{
		this._currentType = "";
	}

	/// <summary>
	/// Splits on ';' and keeps only text ended by one, dropping any trailing part. It returns
	/// fields 5, 6, 3, 4 and 7 in that order, e.g. "a;b;c;1;2;3;4;5;" gives {3,4,1,2,5}.
	/// </summary>
	public virtual int[] _ParseInfos(string _data)
	{
		int _field = 0;
		UnityScript.Lang.Array _arr;
		_arr = new UnityScript.Lang.Array(10);
		int[] _xyz = new int[5];
		if (!_data.Equals(""))
		{
			int _length = 0;
			int _start = 0;
			string _value = "";
			for (int _i = 0;
			_i < _data.Length; _i++)
			{
				string _str = _data.Substring(_i, 1);
				_length++;
				if (_str.Equals(";"))
				{
					// _length includes the ';', hence minus one, e.g. "12;" yields "12".
					_value = _data.Substring(_start, _length - 1);
					_arr[_field] = _value;
					_start = _i + 1;
					_field++;
					_length = 0;
				}
			}
		}

		// Fields 3 to 7 must each hold an integer, or int.Parse throws.
		_xyz[0] = int.Parse((string)_arr[5]);
		_xyz[1] = int.Parse((string)_arr[6]);
		_xyz[2] = int.Parse((string)_arr[3]);
		_xyz[3] = int.Parse((string)_arr[4]);
		_xyz[4] = int.Parse((string)_arr[7]);
		return _xyz;
	}
}
