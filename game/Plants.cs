/*
 * Places a plant on an isometric grid, saving its text record and world position in PlayerPrefs
 * and keeping the main camera's grid data in step through SendMessage. _SetStartPosition must run
 * first: it creates or loads the record, _ParseInfos fills _description and _owngrid, and then the
 * "own" child is found for later texture checks. During a move, _GetDescription stores the
 * starting cell in _gridBack and _SetNewGrid steps the cell. _SetGridStatus tints the plant, and
 * _SetPosition or SetAvaliablePosition either commits the move or rolls back to _gridBack. A
 * commit rewrites the record and sends both the old and the new cell to the camera.
 */
using UnityEngine;

[System.Serializable]
public class Plants : MonoBehaviour
{
    /// <summary>
    /// Holds the record's fields as strings in record order. [1] is the PlayerPrefs key, [5] and
    /// [6] are the cell, and [7] is passed to the "_tomato" child.
    /// </summary>
    private UnityScript.Lang.Array _description = new UnityScript.Lang.Array(10);
    /// <summary>
    /// Index 0 is the row, 1 is the column, 2 and 3 are the extents checked against 30, and 4 is
    /// parsed from record field 8.
    /// </summary>
    private int[] _owngrid = new int[5];
    /// <summary>
    /// Cell saved by _GetDescription, used for rollbacks and sent as the old cell on commit.
    /// </summary>
    private int[] _gridBack = new int[2];
    private Transform _child;

    private bool isOut;

    public Texture2D _own;
    public Texture2D _green;
    public Texture2D _red;

    public virtual void _SetStartPosition(int[] _idCode)
    {
        // A stored value shorter than 8 characters, including a missing key, counts as no save, so
        // a default record is built.
        string _key = "PS" + _idCode[0];
        string _value = "";
        if(PlayerPrefs.GetString(_key).Length < 8)
        {
            // Example: idCode {3,1,3} gives "Plant;PS3;1;2;2;1;3;2;63;". The last field joins the
            // strings "6" and "3" rather than adding numbers.
            _value = "Plant;" + _key + ";" + "1;" + "2;" + "2;" + _idCode[1] + ";" + _idCode[2] + ";" + "2;" + "6" + _idCode[0] + ";";
            PlayerPrefs.SetString(_key, _value);
            Vector3 _position = transform.localPosition;
            // Moves along the isometric axes: each row step adds -2.32 to x and -1.45 to z, and
            // each column step adds +2.32 to x and -1.45 to z. Row 1, column 3 gives x += 4.64 and
            // z += -5.8.
            _position.x = transform.localPosition.x + ((-(_idCode[1] * 2.32f)) + (_idCode[2] * 2.32f));
            transform.localPosition = _position;
            _position = transform.localPosition;
            _position.z = transform.localPosition.z + ((-(_idCode[1] * 1.45f)) - (_idCode[2] * 1.45f));
            transform.localPosition = _position;
            PlayerPrefs.SetFloat((_key + "X"), transform.localPosition.x);
            PlayerPrefs.SetFloat((_key + "Z"), transform.localPosition.z);
            System.DateTime _time = System.DateTime.Now;
            string _info = _time.Year + ";" + _time.Month + ";" + _time.Day + ";" + _time.Hour + ";" + _time.Minute + ";" + _time.Second + ";";
            PlayerPrefs.SetString("IX" + _key, _info);
        }
        else
        {
            // On a reload, the saved absolute position replaces the offset computation.
            Vector3 _position = transform.localPosition;
            _position.x = PlayerPrefs.GetFloat(_key + "X");
            transform.localPosition = _position;
            _position = transform.localPosition;
            _position.z = PlayerPrefs.GetFloat(_key + "Z");
            transform.localPosition = _position;
        }
        _value = PlayerPrefs.GetString(_key);
        _ParseInfos(_value);
        // The "own" child is found only here, so the texture methods and _SetPosition depend on
        // this method having run.
        _child = transform.FindChild("own");
    }

    public virtual void SetAvaliablePosition(int[] _avaliables)
    {
        print(" X = " + _avaliables[0]);
        print(" Y = " + _avaliables[1]);
        // A negative row means no free cell was found, so the plant is rolled back.
        if(_avaliables[0] < 0) _GetOldPosition();
        else
        {
            Vector3 _position = transform.localPosition;
            // Moves by the change in cell from _owngrid using the same per-step factors as
            // _SetStartPosition. Going from (1,3) to (2,3) adds -2.32 to x and -1.45 to z.
            _position.x = transform.localPosition.x + ((-((_avaliables[0] - _owngrid[0]) * 2.32f)) + ((_avaliables[1] - _owngrid[1]) * 2.32f));
            transform.localPosition = _position;
            _position = transform.localPosition;
            _position.z = transform.localPosition.z + ((-((_avaliables[0] - _owngrid[0]) * 1.45f)) - ((_avaliables[1] - _owngrid[1]) * 1.45f));
            transform.localPosition = _position;
            _owngrid[0] = _avaliables[0];
            _owngrid[1] = _avaliables[1];
            PlayerPrefs.SetFloat((_description[1] + "X"), transform.localPosition.x);
            PlayerPrefs.SetFloat((_description[1] + "Z"), transform.localPosition.z);

            int[] _grids = new int[7];
            _description[5] = _owngrid[0];
            _description[6] = _owngrid[1];
            string _record = "";
            int _index = 0;
            // Writes every field back with a ';' after each, which matches the format _ParseInfos
            // reads.
            while(_index < _description.length)
            {
                _record = _record + (_description[_index] + ";");
                _index++;
            }
            PlayerPrefs.SetString((string)_description[1], _record);
            // The message array is the old row and column from _gridBack followed by all five
            // _owngrid values.
            _grids[0] = _gridBack[0];
            _grids[1] = _gridBack[1];
            _index = 2;
            while(_index < _grids.Length)
            {
                _grids[_index] = _owngrid[_index - 2];
                _index++;
            }
            Camera.mainCamera.SendMessage("SetNewGrids", _grids);
        }
    }

    public virtual void _GetDescription()
    {
        UnityScript.Lang.Array _value = new UnityScript.Lang.Array(3);
        _value[0] = _description[0];
        _value[1] = _description[2];
        _value[2] = _description[1];
        // Snapshots the current cell so a later rollback or commit knows where the move started.
        _gridBack[0] = _owngrid[0];
        _gridBack[1] = _owngrid[1];
        Camera.main.SendMessage("_SetDescription", _value);
    }

    public virtual void _GetOldPosition()
    {
        Vector3 _position = transform.localPosition;
        // Only commits write X and Z, so this restores the last committed position and not any
        // unsaved one.
        _position.x = PlayerPrefs.GetFloat(_description[1] + "X");
        transform.localPosition = _position;
        _position = transform.localPosition;
        _position.z = PlayerPrefs.GetFloat(_description[1] + "Z");
        transform.localPosition = _position;
        print("_gridBack[0] = " + _gridBack[0]);
        _owngrid[0] = _gridBack[0];
        _owngrid[1] = _gridBack[1];
    }

    public virtual void _AvaliablePosition()
    {
        int[] _value = new int[3];
        _value[0] = _owngrid[2];
        _value[1] = _owngrid[0];
        _value[2] = _owngrid[1];
        Camera.main.SendMessage("ControllNearstGrids", _value);
    }

    public virtual void _SetPosition()
    {
        // Puts the "mover" child back to local z = -4 before the placement is decided.
        Vector3 _moverPosition = transform.Find("_collider").transform.FindChild("mover").localPosition;
        _moverPosition.z = -4;
        transform.Find("_collider").transform.FindChild("mover").localPosition = _moverPosition;
        // A red texture, set by _SetGridStatus(1), means the placement is rejected and the plant
        // rolls back. Otherwise the current transform position is stored, not a position computed
        // from the cell.
        if(_child.transform.renderer.material.mainTexture == _red){
            _GetOldPosition();
        }else{
            PlayerPrefs.SetFloat((_description[1] + "X"), transform.localPosition.x);
            PlayerPrefs.SetFloat((_description[1] + "Z"), transform.localPosition.z);

            int[] _grids = new int[7];
            _description[5] = _owngrid[0];
            _description[6] = _owngrid[1];
            string _record = "";
            int _index = 0;
            while(_index < _description.length)
            {
                _record = _record + (_description[_index] + ";");
                _index++;
            }
            PlayerPrefs.SetString((string)_description[1], _record);
            _grids[0] = _gridBack[0];
            _grids[1] = _gridBack[1];
            _index = 2;
            while(_index < _grids.Length)
            {
                _grids[_index] = _owngrid[_index - 2];
                _index++;
            }
            Camera.mainCamera.SendMessage("SetNewGrids", _grids);
        }
    }

    public virtual void _ParseInfos(string _data)
    {
        int _counter = 0;
        if(!_data.Equals(""))
        {
            int _length = 0;
            int _pointer = 0;
            string _content = "";
            // Splits on ';'. A field is stored only when its ';' is reached, so text after the
            // last ';' is dropped.
            for(int i = 0; i < _data.Length; i++)
            {
                string _char = _data.Substring(i, 1);
                _length++;
                if(_char.Equals(";"))
                {
                    // _length counts the characters since the last separator including the ';'
                    // itself, so _length - 1 is the field length without it.
                    _content = _data.Substring(_pointer, _length - 1);
                    _description[_counter] = _content;
                    _pointer = i + 1;
                    _counter = _counter + 1;
                    _length = 0;
                }
            }

        }
        transform.name = (string)_description[1];

        // Example: "Plant;PS3;1;2;2;1;3;2;63;" gives _owngrid {1,3,2,2,63}.
        _owngrid[0] = int.Parse((string)_description[5]);
        _owngrid[1] = int.Parse((string)_description[6]);
        _owngrid[2] = int.Parse((string)_description[3]);
        _owngrid[3] = int.Parse((string)_description[4]);
        _owngrid[4] = int.Parse((string)_description[8]);
        Camera.mainCamera.SendMessage("SetObjectGrids", _owngrid);

		// Record field 7 is parsed as an int and passed on as the loop time.
		transform.Find("_tomato").SendMessage("_SetTimeLoop", int.Parse((string)_description[7]));
		
    }

    public virtual void _SetNewGrid(int _direct)
    {
        int _value = -1;
        bool _isOut = false;
        switch(_direct)
        {
            case 1:
                // A step is refused if it would push the far edge past 30 or the near edge below
                // 0. Row 28 with extent 2 gives 31, so it is out and the row stays the same. Other
                // _direct values move nothing and count as inside.
                _value = _owngrid[0] + _owngrid[2] + 1;
                if(_value <= 30) _owngrid[0] = _owngrid[0] + 1;
                else _isOut = true;
                break;
            case 2:
                _value = _owngrid[0] - 1;
                if(_value >= 0) _owngrid[0] = _owngrid[0] -1;
                else _isOut = true;
                break;
            case 3:
                _value = _owngrid[1] + _owngrid[3] + 1;
                if(_value <= 30) _owngrid[1] = _owngrid[1] + 1;
                else _isOut = true;
                break;
            case 4:
                _value = _owngrid[1] - 1;
                if(_value >= 0) _owngrid[1] = _owngrid[1] -1;
                else _isOut = true;
                break;
        }
        // Only a change of the out state is reported through _OutArea, and that call skips
        // ControllGrids. The camera hears about cell changes only while the plant stays inside the
        // area.
        if(_isOut != isOut)
        {
            isOut = _isOut;
            SendMessage("_OutArea", isOut);
        }else
        {
            if(!isOut)Camera.mainCamera.SendMessage("ControllGrids", _owngrid);
        }
    }

    public virtual void _SetOwn()
    {
        // Assigns only when the texture differs, which avoids redundant material writes.
        if(_child.transform.renderer.material.mainTexture != _own) _child.transform.renderer.material.mainTexture = _own;
    }

    public virtual void _SetGreen()
    {
        if(_child.transform.renderer.material.mainTexture != _green) _child.transform.renderer.material.mainTexture = _green;
    }

    public virtual void _SetRed()
    {
        if(_child.transform.renderer.material.mainTexture != _red) _child.transform.renderer.material.mainTexture = _red;
    }

    public virtual void _SetGridStatus(int _gridStatus)
    {
        // Values other than -1 and 1 leave the texture as it is.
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
}
