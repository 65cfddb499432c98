/*
 * Places one building on a tile grid, moves it, and stores its state in PlayerPrefs as a
 * semicolon-separated record under the key "D" plus an id. _SetStartPosition must run first. It
 * creates or reloads the record, fills _description and _owngrid through _ParseInfos, and finds
 * the "own" child that the texture methods use. While the building is dragged, _SetNewGrid steps
 * the cell and the camera is told the result. SetAvaliablePosition or _SetPosition then saves the
 * new spot. _GetOldPosition reverts to the saved spot, using the cell that _GetDescription stored
 * in _gridBack.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class DrawWells : MonoBehaviour
{
    /// <summary>
    /// Fields of the saved record, split on ';': 0 display name, 1 prefs key, 2 level, 3 and 4
    /// footprint sizes, 5 and 6 grid cell, 7 the value passed to _SetTimeLoop, 8 the field copied
    /// into _owngrid[4].
    /// </summary>
    private Array _description;

    /// <summary>
    /// Layout is cell x, cell y, size from field 3, size from field 4, field 8. The first two
    /// change on moves, and the whole array is sent to the camera.
    /// </summary>
    private int[] _owngrid;

    /// <summary>
    /// Cell held when _GetDescription last ran. _GetOldPosition returns to it, and it is sent as
    /// the old cell in SetNewGrids.
    /// </summary>
    private int[] _gridBack;

    private Transform _child;

    /// <summary>
    /// Last out-of-area state, so _OutArea is sent only when that state flips.
    /// </summary>
    private bool isOut;

    /// <summary>
    /// These three textures are replaced by SetLevelTextures for levels 1 and 2.
    /// </summary>
    public Texture2D _own;

    public Texture2D _green;

    public Texture2D _red;

    public DrawWells()
    {
        _description = new Array(10);
        _owngrid = new int[5];
        _gridBack = new int[2];
    }

    public virtual void _SetStartPosition(int[] _idCode)
    {
        var _prefKey = RuntimeServices.op_Addition("D", _idCode[0]);
        var _prefValue = string.Empty;
        // A stored string under 8 characters is treated as no record, so a fresh default one is
        // written.
        if (PlayerPrefs.GetString(_prefKey).Length < 8)
        {
            // Gives a 9-field record. For id 4 and cell 2,1 it reads "Draw
            // Wells;D4;1;3;3;2;1;8;54;": level 1, sizes 3 and 3, cell 2,1.
            _prefValue = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Draw Wells;", _prefKey), ";"), "1;"), "3;3;"), _idCode[1]), ";"), _idCode[2]), ";"), "8;"), "5"), _idCode[0]), ";");
            PlayerPrefs.SetString(_prefKey, _prefValue);
            Vector3 _position = transform.localPosition;
            // Cell to local offset: x moves by 2.32 per cell and z by 1.45. For cell 2,1, x
            // changes by -2.32 and z by -4.35.
            _position.x = transform.localPosition.x + (-(_idCode[1] * 2.32f) + _idCode[2] * 2.32f);
            transform.localPosition = _position;
            _position = transform.localPosition;
            _position.z = transform.localPosition.z + (-(_idCode[1] * 1.45f) - _idCode[2] * 1.45f);
            transform.localPosition = _position;
            PlayerPrefs.SetFloat(RuntimeServices.op_Addition(_prefKey, "X"), transform.localPosition.x);
            PlayerPrefs.SetFloat(RuntimeServices.op_Addition(_prefKey, "Z"), transform.localPosition.z);
            DateTime _now = DateTime.Now;
            // Creation time is stored under "IX" plus the key, in the form
            // year;month;day;hour;minute;second;.
            _prefValue = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(_now.Year, ";"), _now.Month), ";"), _now.Day), ";"), _now.Hour), ";"), _now.Minute), ";"), _now.Second), ";");
            PlayerPrefs.SetString(RuntimeServices.op_Addition("IX", _prefKey), _prefValue);
        }
        else
        {
            Vector3 _position = transform.localPosition;
            // Existing record: the position is restored from the floats saved under the key plus
            // "X" and "Z", not derived from the cell.
            _position.x = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(_prefKey, "X"));
            transform.localPosition = _position;
            _position = transform.localPosition;
            _position.z = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(_prefKey, "Z"));
            transform.localPosition = _position;
        }

        _prefValue = PlayerPrefs.GetString(_prefKey);
        // Reads the stored string back in both branches, so a new record and a loaded one are
        // parsed the same way.
        _ParseInfos(_prefValue);
        _child = transform.FindChild("own");
        float _moverZ = -4.0f;
        var _collider = transform.Find("_collider");
        var _mover = _collider.transform.FindChild("mover");
        Vector3 _moverPosition = _mover.localPosition;
        // Sets the mover child of "_collider" to z -4; _SetPosition does the same.
        _moverPosition.z = _moverZ;
        _mover.localPosition = _moverPosition;
        SetLevelTextures(int.Parse((string) RuntimeServices.Coerce(_description[2], typeof(string))));
    }

    public virtual void SetAvaliablePosition(int[] _avaliables)
    {
        print(RuntimeServices.op_Addition(" X = ", _avaliables[0]));
        print(RuntimeServices.op_Addition(" Y = ", _avaliables[1]));
        // A negative x means no available cell, so the building goes back to its last saved place.
        if (_avaliables[0] < 0)
        {
            _GetOldPosition();
        }
        else
        {
            // Moves by the difference from the current cell. It uses the same 2.32 and 1.45
            // factors as the start placement, so the saved floats stay consistent with the cell.
            int _deltaX = _avaliables[0] - _owngrid[0];
            int _deltaY = _avaliables[1] - _owngrid[1];
            Vector3 _position = transform.localPosition;
            _position.x = transform.localPosition.x + (-(_deltaX * 2.32f) + _deltaY * 2.32f);
            transform.localPosition = _position;
            _position = transform.localPosition;
            _position.z = transform.localPosition.z + (-(_deltaX * 1.45f) - _deltaY * 1.45f);
            transform.localPosition = _position;
            _owngrid[0] = _avaliables[0];
            _owngrid[1] = _avaliables[1];
            PlayerPrefs.SetFloat(RuntimeServices.op_Addition(_description[1], "X"), transform.localPosition.x);
            PlayerPrefs.SetFloat(RuntimeServices.op_Addition(_description[1], "Z"), transform.localPosition.z);
            // The layout is old cell from _gridBack in slots 0-1, then all five _owngrid values in
            // slots 2-6.
            int[] _newgrids = new int[7];
            int _i = 0;
            _description[5] = _owngrid[0];
            _description[6] = _owngrid[1];
            var _prefValue = string.Empty;
            // Rejoins every _description slot with ';' and overwrites the record under the key in
            // field 1.
            for (_i = 0; _i < _description.length; _i++)
            {
                _prefValue = RuntimeServices.op_Addition(_prefValue, RuntimeServices.op_Addition(_description[_i], ";"));
            }

            PlayerPrefs.SetString((string) RuntimeServices.Coerce(_description[1], typeof(string)), _prefValue);
            _newgrids[0] = _gridBack[0];
            _newgrids[1] = _gridBack[1];
            for (_i = 2; _i < _newgrids.Length; _i++)
            {
                _newgrids[_i] = _owngrid[_i - 2];
            }

            Camera.mainCamera.SendMessage("SetNewGrids", _newgrids);
        }
    }

    public virtual void _GetDescription()
    {
        // Sends name, level and key, in that order, to the main camera.
        Array _transferData = new Array(3);
        _transferData[0] = _description[0];
        _transferData[1] = _description[2];
        _transferData[2] = _description[1];
        // Snapshots the current cell. This is the origin that a later move reports and that a
        // revert returns to.
        _gridBack[0] = _owngrid[0];
        _gridBack[1] = _owngrid[1];
        Camera.main.SendMessage("_SetDescription", _transferData);
    }

    public virtual void _GetOldPosition()
    {
        var _key = _description[1];
        Vector3 _position = transform.localPosition;
        // The position comes from the saved floats, and the cell from _gridBack. Both reflect the
        // last save or snapshot, not the current drag.
        _position.x = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(_key, "X"));
        transform.localPosition = _position;
        _position = transform.localPosition;
        _position.z = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(_key, "Z"));
        transform.localPosition = _position;
        _owngrid[0] = _gridBack[0];
        _owngrid[1] = _gridBack[1];
    }

    public virtual void _AvaliablePosition()
    {
        // Sends size from field 3, then cell x and cell y, to the camera's ControllNearstGrids.
        int[] _data_coordinates = new int[3];
        _data_coordinates[0] = _owngrid[2];
        _data_coordinates[1] = _owngrid[0];
        _data_coordinates[2] = _owngrid[1];
        Camera.main.SendMessage("ControllNearstGrids", _data_coordinates);
    }

    public virtual void _SetPosition()
    {
        float _moverZ = -4.0f;
        var _collider = transform.Find("_collider");
        var _mover = _collider.transform.FindChild("mover");
        Vector3 _moverPosition = _mover.localPosition;
        _moverPosition.z = _moverZ;
        _mover.localPosition = _moverPosition;
        // A red marker means the current cell is not allowed, so the move is undone. Otherwise the
        // current place is saved as in SetAvaliablePosition, without moving.
        if (_child.transform.renderer.material.mainTexture == _red)
        {
            _GetOldPosition();
        }
        else
        {
            PlayerPrefs.SetFloat(RuntimeServices.op_Addition(_description[1], "X"), transform.localPosition.x);
            PlayerPrefs.SetFloat(RuntimeServices.op_Addition(_description[1], "Z"), transform.localPosition.z);
            int[] _newgrids = new int[7];
            int _i = 0;
            _description[5] = _owngrid[0];
            _description[6] = _owngrid[1];
            var _prefValue = string.Empty;
            for (_i = 0; _i < _description.length; _i++)
            {
                _prefValue = RuntimeServices.op_Addition(_prefValue, RuntimeServices.op_Addition(_description[_i], ";"));
            }

            PlayerPrefs.SetString((string) RuntimeServices.Coerce(_description[1], typeof(string)), _prefValue);
            _newgrids[0] = _gridBack[0];
            _newgrids[1] = _gridBack[1];
            for (_i = 2; _i < _newgrids.Length; _i++)
            {
                _newgrids[_i] = _owngrid[_i - 2];
            }

            Camera.mainCamera.SendMessage("SetNewGrids", _newgrids);
        }
    }

    public virtual void _ParseInfos(string _data)
    {
        int _i = 0;
        // An empty string skips the split but still runs the parsing below on whatever
        // _description already holds.
        if (!_data.Equals(string.Empty))
        {
            int _count = 0;
            int _old_positioned_char = 0;
            string _description_slice = string.Empty;
            for (int _char_counter = 0; _char_counter < _data.Length; _char_counter++)
            {
                string _current_char = _data.Substring(_char_counter, 1);

                _count++;
                if (_current_char.Equals(";"))
                {
                    // _count includes the ';', so the slice drops it. Text after the last ';' is
                    // never stored.
                    _description_slice = _data.Substring(_old_positioned_char, _count - 1);
                    _description[_i] = _description_slice;
                    _old_positioned_char = _char_counter + 1;
                    _i++;
                    _count = 0;
                }
            }
        }

        transform.name = (string) RuntimeServices.Coerce(_description[1], typeof(string));
        // int.Parse on fields 3-6 and 8 throws if a field is missing or not numeric.
        _owngrid[0] = int.Parse((string) RuntimeServices.Coerce(_description[5], typeof(string)));
        _owngrid[1] = int.Parse((string) RuntimeServices.Coerce(_description[6], typeof(string)));
        _owngrid[2] = int.Parse((string) RuntimeServices.Coerce(_description[3], typeof(string)));
        _owngrid[3] = int.Parse((string) RuntimeServices.Coerce(_description[4], typeof(string)));
        _owngrid[4] = int.Parse((string) RuntimeServices.Coerce(_description[8], typeof(string)));
        Camera.mainCamera.SendMessage("SetObjectGrids", _owngrid);
        var _iksir = transform.Find("_iksir");
        // Field 7 is parsed and sent to the "_iksir" child.
        _iksir.SendMessage("_SetTimeLoop", int.Parse((string) RuntimeServices.Coerce(_description[7], typeof(string))));
    }

    public virtual void _SetNewGrid(int _direct)
    {
        int _free_grid = -1;
        bool _out;
        _out = false;
        if (_direct == 1)
        {
            // Moving +x is allowed while x plus the size from field 3 plus 1 stays at most 30.
            // With x 27 and size 3 that is 31, so the area is left and the cell is unchanged.
            _free_grid = _owngrid[0] + _owngrid[2] + 1;
            if (_free_grid <= 30)
            {
                _owngrid[0] = _owngrid[0] + 1;
            }
            else
            {
                _out = true;
            }
        }
        else if (_direct == 2)
        {
            // The negative directions only require the new cell to stay at 0 or more. Any
            // direction other than 1-4 counts as inside.
            _free_grid = _owngrid[0] - 1;
            if (_free_grid >= 0)
            {
                _owngrid[0] = _owngrid[0] - 1;
            }
            else
            {
                _out = true;
            }
        }
        else if (_direct == 3)
        {
            _free_grid = _owngrid[1] + _owngrid[3] + 1;
            if (_free_grid <= 30)
            {
                _owngrid[1] = _owngrid[1] + 1;
            }
            else
            {
                _out = true;
            }
        }
        else if (_direct == 4)
        {
            _free_grid = _owngrid[1] - 1;
            if (_free_grid >= 0)
            {
                _owngrid[1] = _owngrid[1] - 1;
            }
            else
            {
                _out = true;
            }
        }

        // When the state flips, only _OutArea goes to this object, and ControllGrids is skipped
        // for that step. While still inside, the camera checks the cells.
        if (_out != isOut)
        {
            isOut = _out;
            SendMessage("_OutArea", isOut);
        }
        else if (!isOut)
        {
            Camera.mainCamera.SendMessage("ControllGrids", _owngrid);
        }
    }

    public virtual void _SetOwn()
    {
        var _currentTexture = _child.transform.renderer.material.mainTexture;
        if (_currentTexture != _own)
        {
            // The own texture turns _SetLoop on; green turns it off, and red leaves it alone.
            _child.SendMessage("_SetLoop", true);
            _child.transform.renderer.material.mainTexture = _own;
        }
    }

    public virtual void _SetGreen()
    {
        var _currentTexture = _child.transform.renderer.material.mainTexture;
        if (_currentTexture != _green)
        {
            _child.SendMessage("_SetLoop", false);
            _child.transform.renderer.material.mainTexture = _green;
        }
    }

    public virtual void _SetRed()
    {
        var _currentTexture = _child.transform.renderer.material.mainTexture;
        if (_currentTexture != _red)
        {
            _child.transform.renderer.material.mainTexture = _red;
        }
    }

    public virtual void _SetGridStatus(int _gridStatus)
    {
        // Status -1 shows green and 1 shows red. Any other value leaves the texture as it is.
        if (_gridStatus == -1)
        {
            _SetGreen();
        }
        else if (_gridStatus == 1)
        {
            _SetRed();
        }
    }

    public virtual void SetSourceLevel()
    {
        // Level 1 is raised to 2; other levels stay.
        if (int.Parse((string) RuntimeServices.Coerce(_description[2], typeof(string))) == 1)
        {
            _description[2] = RuntimeServices.op_Addition(string.Empty, 2);
        }

        var _prefValue = string.Empty;
        // This rejoin stops one slot before the end, unlike the loops in SetAvaliablePosition and
        // _SetPosition.
        for (int i = 0; i < _description.length - 1; i++)
        {
            _prefValue = RuntimeServices.op_Addition(_prefValue, RuntimeServices.op_Addition(_description[i], ";"));
        }

        PlayerPrefs.SetString((string) RuntimeServices.Coerce(_description[1], typeof(string)), _prefValue);
        SetLevelTextures(int.Parse((string) RuntimeServices.Coerce(_description[2], typeof(string))));
        // Ends on the green texture, after SetLevelTextures has set the own texture.
        _child.transform.renderer.material.mainTexture = _green;
    }

    public virtual void SetLevelTextures(int level)
    {
        // Levels other than 1 and 2 keep the current textures, but the lines below still run with
        // that level.
        if (level == 1)
        {
            _green = (Texture2D) Resources.Load("sources/draw/1/green");
            _red = (Texture2D) Resources.Load("sources/draw/1/red");
            _own = (Texture2D) Resources.Load("sources/draw/1/0");
        }
        else if (level == 2)
        {
            _green = (Texture2D) Resources.Load("sources/draw/2/green");
            _red = (Texture2D) Resources.Load("sources/draw/2/red");
            _own = (Texture2D) Resources.Load("sources/draw/2/0");
        }

        _child.transform.renderer.material.mainTexture = _own;
        _child.SendMessage("SetSequences", level);
    }
}
