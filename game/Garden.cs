/*
 * Places a garden object on an isometric grid and saves its record and position in PlayerPrefs
 * under the key "G1". _SetStartPosition creates or loads that record, and _ParseInfos splits it
 * into _description and _owngrid. Moving works in steps. _GetDescription snapshots the current
 * cell into _gridBack. _SetNewGrid then steps the cell and reports it to the main camera. Finally
 * SetAvaliablePosition or _SetPosition commit the move, or _GetOldPosition reverts it. Each commit
 * rewrites the record and sends the old and new cell to the camera as "SetNewGrids".
 */
using UnityEngine;


[System.Serializable]
public class Garden : MonoBehaviour {

    /// <summary>
    /// Record fields by position: 0 name, 1 key, 2 level, 3 wh, 4 long, 5 xes, 6 ye, 7 var. Slots
    /// are strings after parsing; slots 5 and 6 are overwritten with ints before each save.
    /// </summary>
    private UnityScript.Lang.Array _description = new UnityScript.Lang.Array(10);
    private int[] _owngrid = new int[5]; // xes , ye , wh , long , var
    /// <summary>
    /// Cell x,y captured by _GetDescription. _GetOldPosition restores it, and it is sent as the old
    /// cell in "SetNewGrids", so _GetDescription must run before a move starts.
    /// </summary>
    private int[] _gridBack = new int[2];
    
    private Transform _child;
    
    /// <summary>
    /// Last out-of-area state sent through "_OutArea"; _SetNewGrid sends that message only when the
    /// state changes.
    /// </summary>
    private bool isOut = false;
    
   
    public Texture2D _own;
    public Texture2D _green;
    public Texture2D _red;

    public virtual void _SetStartPosition(int[] _idCode){
        
        string str = "G1";
        string _info = string.Empty;
        // A stored string shorter than 8 characters counts as no record, so a default is built
        // from _idCode[1] and _idCode[2] as xes and ye.
        if (PlayerPrefs.GetString(str).Length < 8){
            // With _idCode {?, 3, 4} this gives "Garden;G1;1;2;2;3;4;0;0;": level 1, a 2 by 2
            // footprint, cell (3,4), var 0.
            _info =  "Garden;"+ str +";"+ "1;" + "2;2;" + _idCode[1] + ";" + _idCode[2] + ";" +"0;"+ "0" +";";
            PlayerPrefs.SetString(str, _info);
            
            Vector3 position = transform.localPosition;
            // Grid to world mapping: each step in xes moves -2.32 on x and -1.45 on z, and each
            // step in ye moves +2.32 on x and -1.45 on z. For (3,4), x changes by +2.32 and z by
            // -10.15.
            position.x = transform.localPosition.x + ( - (_idCode[1] * 2.32f) + (_idCode[2] * 2.32f));
            transform.localPosition = position;
            position = transform.localPosition;
            position.z = transform.localPosition.z + ( - (_idCode[1] * 1.45f) - (_idCode[2] * 1.45f));
            transform.localPosition = position;
            PlayerPrefs.SetFloat(str + "X",transform.localPosition.x);
            PlayerPrefs.SetFloat(str + "Z",transform.localPosition.z);
        } else {
            // With a saved record, the saved world x and z are used as they are and no grid offset
            // is applied.
            Vector3 position = transform.localPosition;
            position.x = PlayerPrefs.GetFloat(str+"X");
            transform.localPosition = position;
            
            position = transform.localPosition;
            position.z = PlayerPrefs.GetFloat(str+"Z");
            transform.localPosition = position;
        }
        // The record is read back in both branches, so _owngrid always comes from the stored
        // string.
        _info = PlayerPrefs.GetString(str);
        _ParseInfos(_info);
    }
    
    public virtual void SetAvaliablePosition(int[] _avaliables){
        
        print( " X = " + _avaliables[0]);
        print( " Y = " + _avaliables[1]);
        // A negative x from the caller means no cell is free, so the object goes back to its saved
        // position and its _gridBack cell.
        if (_avaliables[0] < 0)
            _GetOldPosition();
        else{
            Vector3 position = transform.localPosition;
            // Moves by the difference between the new and current cell. Going from (3,4) to (4,4)
            // changes x by -2.32 and z by -1.45.
            position.x = transform.localPosition.x + ( - ((_avaliables[0] - _owngrid[0]) * 2.32f) + ((_avaliables[1] - _owngrid[1]) * 2.32f));
            transform.localPosition = position;
            position = transform.localPosition;
            position.z = transform.localPosition.z + ( - ((_avaliables[0] - _owngrid[0]) * 1.45f) - ((_avaliables[1] - _owngrid[1]) * 1.45f)); 
            transform.localPosition = position;
            
            // _owngrid is updated only after the offset is applied, because the offset is computed
            // from its old value.
            _owngrid[0] = _avaliables[0];
            _owngrid[1] = _avaliables[1];
            
            PlayerPrefs.SetFloat("G1X", transform.localPosition.x);
            PlayerPrefs.SetFloat("G1Z", transform.localPosition.z);

            // Message layout: [old x, old y, xes, ye, wh, long, var], with the old cell taken from
            // _gridBack.
            int[] tmpInt = new int[7];
            
            int i = 0;
            _description[5] = _owngrid[0]; // xes
            _description[6] = _owngrid[1]; // ye
            string _data = string.Empty;
            // Every slot is joined with a trailing ';', which is the form _ParseInfos reads back.
            for ( i = 0; i < _description.length; i++)
                _data += _description[i] + ";";
            
            PlayerPrefs.SetString("G1", _data);
            
            tmpInt[0] = _gridBack[0];
            tmpInt[1] = _gridBack[1];
            // set private owngrid not a int[] owngrid
            for ( i = 2; i < tmpInt.Length; i++)
                tmpInt[i] = _owngrid[i-2];
            Camera.mainCamera.SendMessage("SetNewGrids", tmpInt );
        }
    }
    
    /// <summary>
    /// Sends name and level to the main camera as "_SetDescription", and records the current cell
    /// in _gridBack as the undo point for this move.
    /// </summary>
    public virtual void _GetDescription(){
        
        UnityScript.Lang.Array _yolan = new UnityScript.Lang.Array(2);
        
        _yolan[0] = _description[0]; // name
        _yolan[1] = _description[2]; // level
        
        _gridBack[0] = _owngrid[0];
        _gridBack[1] = _owngrid[1];
        
        Camera.main.SendMessage("_SetDescription", _yolan);
    }
    
    /// <summary>
    /// Restores the last saved world x and z and the cell snapshotted in _gridBack. The stored
    /// record string is not touched.
    /// </summary>
    public virtual void _GetOldPosition(){
        Vector3 position = transform.localPosition;
        position.x = PlayerPrefs.GetFloat("G1X");
        transform.localPosition = position;
        position = transform.localPosition;
        position.z = PlayerPrefs.GetFloat("G1Z");
        transform.localPosition = position;
        _owngrid[0] = _gridBack[0];
        _owngrid[1] = _gridBack[1];
    }
    
    /// <summary>
    /// Sends [wh, xes, ye] to the main camera as "ControllNearstGrids"; the first value is the wh
    /// field, whatever the inline label says.
    /// </summary>
    public virtual void  _AvaliablePosition(){
        // id , xes , ye 
        int[] _param = new int[3];
        _param[0] = _owngrid[2];
        _param[1] = _owngrid[0];
        _param[2] = _owngrid[1];
        
        Camera.main.SendMessage("ControllNearstGrids", _param);
    }
    
    /// <summary>
    /// Ends a drag. The "_collider/mover" child is put back at local z -4.
    /// </summary>
    public virtual void _SetPosition(){
        
        Transform mover = transform.Find("_collider").transform.FindChild("mover");
        Vector3 moverPosition = mover.localPosition;
        moverPosition.z = -4.0f;
        transform.Find("_collider").transform.FindChild("mover").localPosition = moverPosition;
        // A red texture marks a blocked cell, so nearby cells are requested instead of saving.
        // Otherwise the current position is committed the same way as in SetAvaliablePosition, but
        // without moving.
        if (_child.transform.renderer.material.mainTexture == _red)
            _AvaliablePosition();
        else{
            PlayerPrefs.SetFloat("G1X", transform.localPosition.x);
            PlayerPrefs.SetFloat("G1Z", transform.localPosition.z);

            int[] tempInt = new int[7];
            
            
            int i = 0;
            _description[5] = _owngrid[0]; // xes
            _description[6] = _owngrid[1]; // ye
            string _data = string.Empty;
            for ( i = 0; i < _description.length; i++)
                _data += _description[i] + ";";
            
            PlayerPrefs.SetString("G1", _data);
            
            tempInt[0] = _gridBack[0];
            tempInt[1] = _gridBack[1];
            // set private owngrid not a int[] owngrid
            for ( i = 2; i < tempInt.Length; i++)
                tempInt[i] = _owngrid[i-2];
            Camera.mainCamera.SendMessage("SetNewGrids", tempInt );
        }
    }
    
    /// <summary>
    /// Splits the record on ';' into _description slots in order. Text after the last ';' is
    /// dropped, and an empty string leaves the slots as they were.
    /// </summary>
    public virtual void _ParseInfos(string _data){
        int _index = 0;
        if (!_data.Equals(string.Empty)){
            int _length = 0;
            int _start = 0;
            string tmpData = string.Empty;
        
            for (int _i = 0; _i < _data.Length; _i++){
                string _char = _data.Substring(_i, 1);
                _length++;
                if (_char.Equals(";")){
                    // _length includes the ';' itself, so one is subtracted. For "ab;" this takes
                    // "ab".
                    tmpData = _data.Substring(_start, _length -1);
                
                    _description[_index] = tmpData;
                
                
                
                    _start = _i + 1; _index++;
                    _length = 0;
                }
            }
        }
        // Converts the grid fields to ints in the order xes, ye, wh, long, var, then reports them
        // to the main camera as "SetObjectGrids".
        _owngrid[0] = int.Parse(System.Convert.ToString(_description[5])); // xes int
        _owngrid[1] = int.Parse(System.Convert.ToString(_description[6])); // ye int
        _owngrid[2] = int.Parse(System.Convert.ToString(_description[3])); // wh int
        _owngrid[3] = int.Parse(System.Convert.ToString(_description[4])); // long int
        _owngrid[4] = int.Parse(System.Convert.ToString(_description[7])); // var int
        Camera.mainCamera.SendMessage("SetObjectGrids", _owngrid);
    }
    
    /// <summary>
    /// Steps the cell one place. Directions 1 and 2 are +x and -x, 3 and 4 are +y and -y, and other
    /// values change nothing. The far edge of the footprint must stay within 30, and the near edge
    /// at 0 or more.
    /// </summary>
    public virtual void _SetNewGrid(int _direct){
        int _newNo = -1;
        bool _out = false;
        
        switch(_direct){
            case 1:
            // Example: with x 27 and wh 2, newNo is 30, so x becomes 28. The next step gives 31,
            // which counts as out and leaves x unchanged.
            _newNo = (_owngrid[0] + _owngrid[2])+ 1;
            if ( _newNo <= 30)
                _owngrid[0]++;
            else
                _out = true;
            break;
            
            case 2:
            _newNo = (_owngrid[0])- 1;
            if (_newNo >= 0)
                _owngrid[0]--;
            else
                _out = true;
            break;
            
            case 3:
            _newNo = (_owngrid[1] + _owngrid[3])+ 1;
            if ( _newNo <= 30)
                _owngrid[1]++;
            else
                _out = true;
            break;
            
            case 4:
            _newNo = (_owngrid[1])- 1;
            if (_newNo >= 0)
                _owngrid[1]--;
            else
                _out = true;
            break;
        }
        
        // On a change of state, only "_OutArea" is sent to this object. So the step that comes
        // back inside the area does not send "ControllGrids" until the next call.
        if (_out != isOut){
            isOut = _out;
            SendMessage("_OutArea", isOut);
        }else{
            if (!isOut)
                Camera.mainCamera.SendMessage("ControllGrids", _owngrid);
        }
        
    }

   
    /// <summary>
    /// These three setters assign the texture only when it differs from the current one.
    /// </summary>
    public virtual void _SetOwn(){
        if (_child.transform.renderer.material.mainTexture != _own)
            _child.transform.renderer.material.mainTexture = _own;
    }
    
    public virtual void _SetGreen(){
        if (_child.transform.renderer.material.mainTexture != _green)
            _child.transform.renderer.material.mainTexture = _green;
    }
    
    public virtual void _SetRed(){
        if (_child.transform.renderer.material.mainTexture != _red)
            _child.transform.renderer.material.mainTexture = _red;
    }
    
    /// <summary>
    /// Takes a grid status but does nothing with it here.
    /// </summary>
    public virtual void _SetGridStatus(int _gridStatus){
    }
}
