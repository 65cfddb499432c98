/*
 * Places a building on an isometric grid, keeps where it stands in PlayerPrefs, and tells the main
 * camera which cells it takes. _SetStartPosition either creates a default record and turns its row
 * and column into a local position, or restores the saved position; _ParseInfos then fills
 * _description and _owngrid from the stored record. During a move, _GetDescription keeps the
 * current cell in _gridBack, _SetNewGrid steps the cell and asks the camera to check it, and
 * _SetGridStatus shows green or red. _SetPosition or SetAvaliablePosition saves the result, while
 * _GetOldPosition rolls back to the saved one.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MineZone : MonoBehaviour
{
    public virtual void _SetStartPosition(int[] _idCode)
    {
        // The save key is the key letter ("M") followed by the zone id; the same key gets the suffixes "X" and "Z"
        // for the position and the prefix "IX" for the timestamp.
        var _key = _letter + _idCode[0];
        var _data = String.Empty;
        // PlayerPrefs.GetString returns an empty string for a missing key, so a new zone, or any
        // record under 8 characters, gets the default record.
        if (PlayerPrefs.GetString(_key).Length < 8)
        {
            // Semicolon-terminated fields: [0] type, [1] key, [2] level "1", [3] and [4] "3", [5]
            // row, [6] column, [7] "4", [8] the grid code joined with the id (id 7 gives "47").
            // _ParseInfos reads fields by these indexes.
            _data = _title + ";" + _key + ";" + "1;" + "3;3;" + _idCode[1] + ";" + _idCode[2] + ";" + "4;" + _code + _idCode[0] + ";";
            PlayerPrefs.SetString(_key, _data);
            // Row and column map to an isometric offset: x moves by (column - row) * 2.32 and z by
            // -(row + column) * 1.45, so row 2, column 3 gives x + 2.32 and z - 7.25.
            var x = (transform.localPosition.x + ((-(_idCode[1] * 2.32f)) + (_idCode[2] * 2.32f)));
            var _v = transform.localPosition;
            _v.x = x;
            transform.localPosition = _v;
            var z = (transform.localPosition.z + ((-(_idCode[1] * 1.45f)) - (_idCode[2] * 1.45f)));
            var _v2 = transform.localPosition;
            _v2.z = z;
            transform.localPosition = _v2;

            // The offset position is saved so that later loads take the else branch and skip the
            // offset.
            PlayerPrefs.SetFloat(_key + "X", transform.localPosition.x);
            PlayerPrefs.SetFloat(_key + "Z", transform.localPosition.z);
            var now = DateTime.Now;
            var _ix = now.Year + ";" + now.Month + ";" + now.Day + ";" + now.Hour + ";" + now.Minute + ";" + now.Second + ";";
            // The timestamp under "IX" + key is written only when the record is created, each part
            // ending in ';'.
            PlayerPrefs.SetString("IX" + _key, _ix);
        }
        else
        {
            var x = PlayerPrefs.GetFloat(_key + "X");
            var _v = transform.localPosition;
            _v.x = x;
            transform.localPosition = _v;
            var z = PlayerPrefs.GetFloat(_key + "Z");
            var _v2 = transform.localPosition;
            _v2.z = z;
            transform.localPosition = _v2;
        }
        // Both branches read the record back from PlayerPrefs, so parsing always works on the
        // stored text.
        _data = PlayerPrefs.GetString(_key);
        _ParseInfos(_data);
        // _child must be found before SetLevelTextures, which writes its material.
        _child = transform.FindChild("own");
        // The mover child is put at z = -4, as _SetPosition also does.
        var z2 = -4f;
        var _v3 = transform.Find("_collider").transform.FindChild("mover").localPosition;
        _v3.z = z2;
        transform.Find("_collider").transform.FindChild("mover").localPosition = _v3;
        SetLevelTextures(int.Parse((string)_description[2]));
    }

    /// <summary>
    /// _avaliables holds a target row and column; a negative row cancels the move and restores the
    /// saved position.
    /// </summary>
    public virtual void SetAvaliablePosition(int[] _avaliables)
    {
        print((" X = " + _avaliables[0]));
        print((" Y = " + _avaliables[1]));
        if (_avaliables[0] < 0)
        {
            _GetOldPosition();
            return;
        }

        // The shift uses the difference from the current cell: going from row 2 to row 3 in the
        // same column adds -2.32 to x and -1.45 to z.
        var x = (transform.localPosition.x + ((-((_avaliables[0] - _owngrid[0]) * 2.32f)) + ((_avaliables[1] - _owngrid[1]) * 2.32f)));
        var _v = transform.localPosition;
        _v.x = x;
        transform.localPosition = _v;
        var z = (transform.localPosition.z + ((-((_avaliables[0] - _owngrid[0]) * 1.45f)) - ((_avaliables[1] - _owngrid[1]) * 1.45f)));
        var _v2 = transform.localPosition;
        _v2.z = z;
        transform.localPosition = _v2;

        // Only now does _owngrid take the new cell; _gridBack still holds the cell recorded by
        // _GetDescription.
        _owngrid[0] = _avaliables[0];
        _owngrid[1] = _avaliables[1];
        PlayerPrefs.SetFloat((_description[1] + "X"), transform.localPosition.x);
        PlayerPrefs.SetFloat((_description[1] + "Z"), transform.localPosition.z);
        var _grid = new int[7];
        var i = 0;
        _description[5] = _owngrid[0];
        _description[6] = _owngrid[1];
        var _data = String.Empty;
        i = 0;
        // All ten slots are written, each followed by ';'; a slot that was never filled is null
        // and adds an empty field.
        while (i < _description.length)
        {
            _data = (_data + (_description[i] + ";"));
            i++;
        }

        PlayerPrefs.SetString((_description[1] as String), _data);
        // The array sent to the camera is [old row, old column, row, column, size, size, code]:
        // the cell from _gridBack followed by the five _owngrid values.
        _grid[0] = _gridBack[0];
        _grid[1] = _gridBack[1];
        i = 2;
        while (i < _grid.Length)
        {
            _grid[i] = _owngrid[i - 2];
            i++;
        }

        Camera.mainCamera.SendMessage("SetNewGrids", _grid);
    }

    /// <summary>
    /// Sends type, level and key in that order, and copies the current cell into _gridBack, which
    /// _GetOldPosition and SetNewGrids use later, so it has to run before the cell changes.
    /// </summary>
    public virtual void _GetDescription()
    {
        var _array = new Array(3);
        _array[0] = _description[0];
        _array[1] = _description[2];
        _array[2] = _description[1];
        _gridBack[0] = _owngrid[0];
        _gridBack[1] = _owngrid[1];
        Camera.main.SendMessage("_SetDescription", _array);
    }

    /// <summary>
    /// Restores the last saved X and Z and the cell kept in _gridBack, undoing any unsaved move.
    /// </summary>
    public virtual void _GetOldPosition()
    {
        var x = PlayerPrefs.GetFloat((_description[1] + "X"));
        var _v = transform.localPosition;
        _v.x = x;
        transform.localPosition = _v;
        var z = PlayerPrefs.GetFloat((_description[1] + "Z"));
        var _v2 = transform.localPosition;
        _v2.z = z;
        transform.localPosition = _v2;

        _owngrid[0] = _gridBack[0];
        _owngrid[1] = _gridBack[1];
    }

    public virtual void _AvaliablePosition()
    {
        // Sends the footprint size _owngrid[2] with the current row and column.
        var _array = new int[3];
        _array[0] = _owngrid[2];
        _array[1] = _owngrid[0];
        _array[2] = _owngrid[1];

        Camera.main.SendMessage("ControllNearstGrids", _array);
    }

    public virtual void _SetPosition()
    {
        var z = -4f;
        var _v = transform.Find("_collider").transform.FindChild("mover").localPosition;
        _v.z = z;
        transform.Find("_collider").transform.FindChild("mover").localPosition = _v;
        // A red texture marks a blocked cell, so the move is undone instead of saved.
        if (_child.transform.renderer.material.mainTexture == _red)
        {
            _GetOldPosition();
            return;
        }

        // Otherwise the position, cell and record are saved as in SetAvaliablePosition, without
        // moving.
        PlayerPrefs.SetFloat((_description[1] + "X"), transform.localPosition.x);
        PlayerPrefs.SetFloat((_description[1] + "Z"), transform.localPosition.z);
        var _grid = new int[7];
        var i = 0;
        _description[5] = _owngrid[0];
        _description[6] = _owngrid[1];
        var _data = String.Empty;
        i = 0;
        while (i < _description.length)
        {
            _data = (_data + (_description[i] + ";"));
            i++;
        }

        PlayerPrefs.SetString((_description[1] as String), _data);
        _grid[0] = _gridBack[0];
        _grid[1] = _gridBack[1];
        i = 2;
        while (i < _grid.Length)
        {
            _grid[i] = _owngrid[i - 2];
            i++;
        }

        Camera.mainCamera.SendMessage("SetNewGrids", _grid);
    }

    public virtual void _ParseInfos(string _data)
    {
        // _field counts parsed fields. Text after the last ';' is dropped, so every field needs its
        // terminator.
        var _field = 0;
        // On an empty string _description keeps its earlier values, and the parses below read
        // those.
        if (!_data.Equals(String.Empty))
        {
            var _length = 0;
            var _start = 0;
            var _parsed = String.Empty;
            var i = 0;
            while (i < _data.Length)
            {
                var _char = _data.Substring(i, 1);
                _length++;
                if (_char.Equals(";"))
                {
                    // _length counts the characters since the last separator, including the ';', so
                    // _length - 1 is the field length.
                    _parsed = _data.Substring(_start, _length - 1);
                    _description[_field] = _parsed;
                    _start = i + 1;
                    _field++;
                    _length = 0;
                }

                i++;
            }
        }

        transform.name = (_description[1] as String);
        // _owngrid becomes [row, column, size, size, code]; the default record for id 7 at row 2,
        // column 3 gives [2, 3, 3, 3, 47].
        _owngrid[0] = int.Parse((_description[5] as String));
        _owngrid[1] = int.Parse((_description[6] as String));
        _owngrid[2] = int.Parse((_description[3] as String));
        _owngrid[3] = int.Parse((_description[4] as String));
        _owngrid[4] = int.Parse((_description[8] as String));
        Camera.mainCamera.SendMessage("SetObjectGrids", _owngrid);
        transform.Find("_iksir").SendMessage("_SetTimeLoop", int.Parse((_description[7] as String)));
    }

    public virtual void _SetNewGrid(int _direct)
    {
        // Directions 1 and 2 step the row up and down, 3 and 4 the column; any other value leaves
        // the cell alone and sets _out to false.
        var _grid = -1;
        var _out = false;
        switch(_direct)
        {
            case 1:
                // The far edge is checked past the footprint: row 27 with size 3 gives 27 + 3 + 1
                // = 31 > 30, so the step is refused, while row 26 gives 30 and moves to 27.
                _grid = _owngrid[0] + _owngrid[2] + 1;
                if (_grid > 30)
                    _out = true;
                else
                    _owngrid[0] = _owngrid[0] + 1;
                break;
            case 2:
                _grid = _owngrid[0] - 1;
                if (_grid < 0)
                    _out = true;
                else
                    _owngrid[0] = _owngrid[0] - 1;
                break;
            case 3:
                _grid = _owngrid[1] + _owngrid[3] + 1;
                if (_grid > 30)
                    _out = true;
                else
                    _owngrid[1] = _owngrid[1] + 1;
                break;
            case 4:
                _grid = _owngrid[1] - 1;
                if (_grid < 0)
                    _out = true;
                else
                    _owngrid[1] = _owngrid[1] - 1;
                break;
        }

        // _OutArea goes to this object only when the out state changes; ControllGrids is sent only
        // while inside with no change, so the step that comes back inside sends none.
        if (_out != isOut)
        {
            isOut = _out;
            SendMessage("_OutArea", isOut);
        }
        else if (!isOut)
            Camera.mainCamera.SendMessage("ControllGrids", _owngrid);
    }

    public virtual void _SetOwn()
    {
        // The texture changes only when it differs; own starts the child's loop and green stops
        // it, while red leaves the loop as it is.
        if (_child.transform.renderer.material.mainTexture != _own)
        {
            _child.SendMessage("_SetLoop", true);
            _child.transform.renderer.material.mainTexture = _own;
        }
    }

    public virtual void _SetGreen()
    {
        if (_child.transform.renderer.material.mainTexture != _green)
        {
            _child.SendMessage("_SetLoop", false);
            _child.transform.renderer.material.mainTexture = _green;
        }
    }

    public virtual void _SetRed()
    {
        if (_child.transform.renderer.material.mainTexture != _red)
            _child.transform.renderer.material.mainTexture = _red;
    }

    public virtual void _SetGridStatus(int _gridStatus)
    {
        // -1 shows green and 1 shows red; any other status leaves the texture unchanged.
        switch(_gridStatus)
        {
            case -1:
                _SetGreen();
                break;
            case 1:
                _SetRed();
                break;
        }
    }

    public virtual void SetSourceLevel()
    {
        // Only level 1 is raised, to 2; a record already at level 2 is saved again unchanged.
        if (int.Parse((_description[2] as String)) == 1)
            _description[2] = string.Empty + 2;
        var _v = String.Empty;
        // This loop stops one short of the slot count, so nine fields are written.
        for (var i = 0; i < (_description.length - 1); i++)
            _v = (_v + (_description[i] + ";"));
        PlayerPrefs.SetString((_description[1] as String), _v);
        SetLevelTextures(int.Parse((_description[2] as String)));
        // Green replaces the own texture that SetLevelTextures has just set.
        _child.transform.renderer.material.mainTexture = _green;
    }

    public virtual void SetLevelTextures(int level)
    {
        // Paths are sources/<folder>/<level>/ with the files green, red and 0; levels other than 1
        // and 2 load nothing and keep the current textures.
        switch(level)
        {
            case 1:
                _green = (Resources.Load("sources/" + _folder + "/1/green") as Texture2D);
                _red = (Resources.Load("sources/" + _folder + "/1/red") as Texture2D);
                _own = (Resources.Load("sources/" + _folder + "/1/0") as Texture2D);
                break;
            case 2:
                _green = (Resources.Load("sources/" + _folder + "/2/green") as Texture2D);
                _red = (Resources.Load("sources/" + _folder + "/2/red") as Texture2D);
                _own = (Resources.Load("sources/" + _folder + "/2/0") as Texture2D);
                break;
        }

        _child.transform.renderer.material.mainTexture = _own;
        _child.SendMessage("SetSequences", level);
    }

    public virtual void Main()
    {
    }

    public MineZone()
    {
        // Ten record slots, five grid values and a two-value backup cell.
        _description = new Array(10);
        _owngrid = new int[5];
        _gridBack = new int[2];
    }
    // The key letter, the name, the texture folder and the grid code: the windmill shares this
    // class with its own.
    protected string _letter = "M";
    protected string _code = "4";
    protected string _title = "Mine Zone";
    protected string _folder = "mine";
    public Texture2D _own;
    public Texture2D _green;
    public Texture2D _red;
    private Array _description;
    private int[] _owngrid;
    private int[] _gridBack;
    private Transform _child;
    /// <summary>
    /// The out-of-area state last sent with _OutArea; it starts false.
    /// </summary>
    private bool isOut;
}
