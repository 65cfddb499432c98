/*
 * Persists one placeable armory's grid cell and level in PlayerPrefs under key "A1", stored as a
 * semicolon-separated record, along with its local x and z as floats. Start restores or seeds that
 * record, then _ParseInfos splits it into _description and copies its numeric fields into
 * _owngrid. The grid methods move the object and report to the main camera through SendMessage.
 * _GetDescription snapshots the current cell into _gridBack, which later saves and _GetOldPosition
 * treat as the previous cell, so it should run before a move. The marker child "own" shows one of
 * three textures, and _SetPosition treats the red one as a refused spot.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Armory : MonoBehaviour
{
	/// <summary>
	/// Parsed record fields as strings: indexes 5 and 6 hold the grid cell, 3, 4 and 7 feed
	/// _owngrid[2..4], and 2 holds the level.
	/// </summary>
	private Array _description = new Array(10);

	/// <summary>
	/// Working copy of record fields 5, 6, 3, 4 and 7, in that order; indexes 0 and 1 are the
	/// current cell.
	/// </summary>
	private int[] _owngrid = new int[5];

	/// <summary>
	/// Cell saved by _GetDescription; it is restored when a move is refused and sent as the old
	/// cell with SetNewGrids.
	/// </summary>
	private int[] _gridBack = new int[2];

	private Transform _child;

	/// <summary>
	/// Last outside state reported through _OutArea, so that message goes out only when the state
	/// changes.
	/// </summary>
	private bool isOut;

	public Texture2D _own;

	public Texture2D _green;

	public Texture2D _red;

	public virtual void Start()
	{
		string text = null;
		// First run: seed the default record and keep the scene's own position as the saved one.
		if (PlayerPrefs.GetString("A1").Equals(string.Empty))
		{
			// The default parses to fields Armory, A1, level 1, 4, 4, cell (18,13) and 2.
			text = "Armory;" + "A1;" + "1;" + "4;4;" + "18;13;" + "2;";
			PlayerPrefs.SetString("A1", text);
			PlayerPrefs.SetFloat("A1X", base.transform.localPosition.x);
			PlayerPrefs.SetFloat("A1Z", base.transform.localPosition.z);
		}
		else
		{
			Vector3 position = base.transform.localPosition;
			position.x = PlayerPrefs.GetFloat("A1X");
			base.transform.localPosition = position;
			position = base.transform.localPosition;
			position.z = PlayerPrefs.GetFloat("A1Z");
			base.transform.localPosition = position;
		}
		text = PlayerPrefs.GetString("A1");
		this._ParseInfos(text);
		this._child = base.transform.Find("own");
		// The mover child is reset to local z -4 here and again in _SetPosition.
		Transform mover = base.transform.Find("_collider").transform.FindChild("mover");
		Vector3 moverPosition = mover.localPosition;
		moverPosition.z = -4f;
		mover.localPosition = moverPosition;
		object level = this._description[2];
		if (!(level is string))
		{
			level = RuntimeServices.Coerce(level, typeof(string));
		}
		// Loads the textures for the stored level and puts the own texture on the marker.
		this.SetLevelTextures(int.Parse((string)level));
	}

	public virtual void SetAvaliablePosition(int[] _avaliables)
	{
		// A negative first coordinate means no cell is available, so the last saved position and
		// cell come back.
		if (_avaliables[0] < 0)
		{
			this._GetOldPosition();
		}
		else
		{
			Vector3 position = base.transform.localPosition;
			// Each cell step moves the object diagonally: the first axis by (-2.32, -1.45) in x
			// and z, the second by (+2.32, -1.45); going from (18,13) to (19,13) shifts x by -2.32
			// and z by -1.45.
			position.x = base.transform.localPosition.x + (-((_avaliables[0] - this._owngrid[0]) * 2.32f) + (_avaliables[1] - this._owngrid[1]) * 2.32f);
			base.transform.localPosition = position;
			position = base.transform.localPosition;
			position.z = base.transform.localPosition.z + (-((_avaliables[0] - this._owngrid[0]) * 1.45f) - (_avaliables[1] - this._owngrid[1]) * 1.45f);
			base.transform.localPosition = position;
			this._owngrid[0] = _avaliables[0];
			this._owngrid[1] = _avaliables[1];
			PlayerPrefs.SetFloat("A1X", base.transform.localPosition.x);
			PlayerPrefs.SetFloat("A1Z", base.transform.localPosition.z);
			// Message layout: the previous cell from _gridBack, then all five _owngrid values.
			int[] grids = new int[7];
			this._description[5] = this._owngrid[0];
			this._description[6] = this._owngrid[1];
			string text = string.Empty;
			for (int i = 0; i < this._description.length; i++)
			{
				// Each entry gets a trailing semicolon so _ParseInfos can split it back.
				text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(this._description[i], ";"));
			}
			PlayerPrefs.SetString("A1", text);
			grids[0] = this._gridBack[0];
			grids[1] = this._gridBack[1];
			for (int i = 2; i < grids.Length; i++)
			{
				grids[i] = this._owngrid[i - 2];
			}
			Camera.mainCamera.SendMessage("SetNewGrids", grids);
		}
	}

	public virtual void _GetDescription()
	{
		// Sends fields 0, 2 and 1 in that order, and records the current cell as the one to fall
		// back to.
		Array description = new Array(3);
		description[0] = this._description[0];
		description[1] = this._description[2];
		description[2] = this._description[1];
		this._gridBack[0] = this._owngrid[0];
		this._gridBack[1] = this._owngrid[1];
		Camera.main.SendMessage("_SetDescription", description);
	}

	public virtual void _GetOldPosition()
	{
		Vector3 position = base.transform.localPosition;
		position.x = PlayerPrefs.GetFloat("A1X");
		base.transform.localPosition = position;
		position = base.transform.localPosition;
		position.z = PlayerPrefs.GetFloat("A1Z");
		base.transform.localPosition = position;
		this._owngrid[0] = this._gridBack[0];
		this._owngrid[1] = this._gridBack[1];
	}

	public virtual void _AvaliablePosition()
	{
		// Sends the record field 3 value followed by the current cell.
		int[] array = new int[3];
		array[0] = this._owngrid[2];
		array[1] = this._owngrid[0];
		array[2] = this._owngrid[1];
		Camera.main.SendMessage("ControllNearstGrids", array);
	}

	public virtual void _SetPosition()
	{
		Transform mover = base.transform.Find("_collider").transform.FindChild("mover");
		Vector3 moverPosition = mover.localPosition;
		moverPosition.z = -4f;
		mover.localPosition = moverPosition;
		// The red marker, set by _SetGridStatus(1), means the spot is refused, so the object
		// returns to its saved cell; otherwise the current cell is saved without moving the
		// transform.
		if (this._child.transform.renderer.material.mainTexture == this._red)
		{
			this._GetOldPosition();
		}
		else
		{
			PlayerPrefs.SetFloat("A1X", base.transform.localPosition.x);
			PlayerPrefs.SetFloat("A1Z", base.transform.localPosition.z);
			int[] grids = new int[7];
			this._description[5] = this._owngrid[0];
			this._description[6] = this._owngrid[1];
			string text = string.Empty;
			for (int i = 0; i < this._description.length; i++)
			{
				text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(this._description[i], ";"));
			}
			PlayerPrefs.SetString("A1", text);
			grids[0] = this._gridBack[0];
			grids[1] = this._gridBack[1];
			for (int i = 2; i < grids.Length; i++)
			{
				grids[i] = this._owngrid[i - 2];
			}
			Camera.mainCamera.SendMessage("SetNewGrids", grids);
		}
	}

	public virtual void _ParseInfos(string _data)
	{
		int index = 0;
		if (!_data.Equals(string.Empty))
		{
			int length = 0;
			int start = 0;
			string value = string.Empty;
			// Scans one character at a time; each ';' closes a field, and trailing text with no
			// ';' after it is not stored.
			for (int i = 0; i < _data.Length; i++)
			{
				string character = _data.Substring(i, 1);
				length++;
				if (character.Equals(";"))
				{
					value = _data.Substring(start, length - 1);
					this._description[index] = value;
					start = i + 1;
					index++;
					length = 0;
				}
			}
		}
		// Each field is coerced to a string and parsed as an integer, so a non-numeric field makes
		// int.Parse throw.
		object entry = this._description[5];
		if (!(entry is string))
		{
			entry = RuntimeServices.Coerce(entry, typeof(string));
		}
		this._owngrid[0] = int.Parse((string)entry);
		entry = this._description[6];
		if (!(entry is string))
		{
			entry = RuntimeServices.Coerce(entry, typeof(string));
		}
		this._owngrid[1] = int.Parse((string)entry);
		entry = this._description[3];
		if (!(entry is string))
		{
			entry = RuntimeServices.Coerce(entry, typeof(string));
		}
		this._owngrid[2] = int.Parse((string)entry);
		entry = this._description[4];
		if (!(entry is string))
		{
			entry = RuntimeServices.Coerce(entry, typeof(string));
		}
		this._owngrid[3] = int.Parse((string)entry);
		entry = this._description[7];
		if (!(entry is string))
		{
			entry = RuntimeServices.Coerce(entry, typeof(string));
		}
		this._owngrid[4] = int.Parse((string)entry);
		Camera.mainCamera.SendMessage("SetObjectGrids", this._owngrid);
	}

	public virtual void _SetNewGrid(int _direct)
	{
		// Directions 1 and 2 step the first grid axis up or down, and 3 and 4 step the second; any
		// other value moves nothing and counts as inside.
		int next = -1;
		bool outside = false;
		if (_direct == 1)
		{
			// The far edge must stay within 30: with cell 26 and a field-3 value of 4, next is 31,
			// so the step is refused and flagged outside.
			next = this._owngrid[0] + this._owngrid[2] + 1;
			if (next <= 30)
			{
				this._owngrid[0] = this._owngrid[0] + 1;
			}
			else
			{
				outside = true;
			}
		}
		else if (_direct == 2)
		{
			next = this._owngrid[0] - 1;
			if (next >= 0)
			{
				this._owngrid[0] = this._owngrid[0] - 1;
			}
			else
			{
				outside = true;
			}
		}
		else if (_direct == 3)
		{
			next = this._owngrid[1] + this._owngrid[3] + 1;
			if (next <= 30)
			{
				this._owngrid[1] = this._owngrid[1] + 1;
			}
			else
			{
				outside = true;
			}
		}
		else if (_direct == 4)
		{
			next = this._owngrid[1] - 1;
			if (next >= 0)
			{
				this._owngrid[1] = this._owngrid[1] - 1;
			}
			else
			{
				outside = true;
			}
		}
		// When the outside state changes, only _OutArea is sent, to this object; the camera gets
		// the new cell only while the object stays inside.
		if (outside != this.isOut)
		{
			this.isOut = outside;
			base.SendMessage("_OutArea", this.isOut);
		}
		else if (!this.isOut)
		{
			Camera.mainCamera.SendMessage("ControllGrids", this._owngrid);
		}
	}

	public virtual void _SetOwn()
	{
		// Assigns only when the texture differs.
		if (this._child.transform.renderer.material.mainTexture != this._own)
		{
			this._child.transform.renderer.material.mainTexture = this._own;
		}
	}

	public virtual void _SetGreen()
	{
		if (this._child.transform.renderer.material.mainTexture != this._green)
		{
			this._child.transform.renderer.material.mainTexture = this._green;
		}
	}

	public virtual void _SetRed()
	{
		if (this._child.transform.renderer.material.mainTexture != this._red)
		{
			this._child.transform.renderer.material.mainTexture = this._red;
		}
	}

	public virtual void _SetGridStatus(int _gridStatus)
	{
		// -1 shows green, 1 shows red, and any other status leaves the texture unchanged.
		if (_gridStatus == -1)
		{
			this._SetGreen();
		}
		else if (_gridStatus == 1)
		{
			this._SetRed();
		}
	}

	public virtual void SetSourceLevel()
	{
		object level = this._description[2];
		if (!(level is string))
		{
			level = RuntimeServices.Coerce(level, typeof(string));
		}
		// Level 1 is raised to 2; level 2 stays 2.
		if (int.Parse((string)level) == 1)
		{
			this._description[2] = RuntimeServices.op_Addition(string.Empty, 2);
		}
		string text = string.Empty;
		// Unlike the other saves, this one leaves the last _description entry out of the record.
		for (int i = 0; i < this._description.length - 1; i++)
		{
			text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(this._description[i], ";"));
		}
		PlayerPrefs.SetString("A1", text);
		level = this._description[2];
		if (!(level is string))
		{
			level = RuntimeServices.Coerce(level, typeof(string));
		}
		this.SetLevelTextures(int.Parse((string)level));
		// Replaces the own texture that SetLevelTextures just applied with green.
		this._child.transform.renderer.material.mainTexture = this._green;
	}

	public virtual void SetLevelTextures(int level)
	{
		// Levels other than 1 and 2 keep the current textures but still reapply _own.
		if (level == 1)
		{
			this._green = (Resources.Load("sources/armory/1/green") as Texture2D);
			this._red = (Resources.Load("sources/armory/1/red") as Texture2D);
			this._own = (Resources.Load("sources/armory/1/1") as Texture2D);
		}
		else if (level == 2)
		{
			this._green = (Resources.Load("sources/armory/2/green") as Texture2D);
			this._red = (Resources.Load("sources/armory/2/red") as Texture2D);
			this._own = (Resources.Load("sources/armory/2/2") as Texture2D);
		}
		this._child.transform.renderer.material.mainTexture = this._own;
	}
}
