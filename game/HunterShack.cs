/*
 * Runs a hunter shack building on the same isometric grid, with its record and world position kept
 * in PlayerPrefs under "H1". Start creates or restores that record, parses it into _description
 * and _owngrid, and loads the textures for the stored level. Moves follow the same steps as the
 * garden. _GetDescription snapshots the cell, _SetNewGrid steps it and reports to the main camera,
 * and then SetAvaliablePosition or _SetPosition commit the move or revert it. _SetGridStatus turns
 * grid checks into a green or red texture. SetSourceLevel raises the level and reloads textures.
 */
using UnityEngine;

[System.Serializable]
public class HunterShack : MonoBehaviour {

    /// <summary>
    /// Record fields by position: 0 name, 1 key, 2 level, 3 wh, 4 long, 5 xes, 6 ye, 7 var.
    /// </summary>
    private UnityScript.Lang.Array _description = new UnityScript.Lang.Array(10);
    private int[] _owngrid = new int[5]; // xes , ye , wh , long , var
    /// <summary>
    /// Cell saved by _GetDescription; it is the undo point for _GetOldPosition and the old cell in
    /// "SetNewGrids".
    /// </summary>
    private int[] _gridBack = new int[2];
    
    private Transform _child;
    
    /// <summary>
    /// Last value sent through "_OutArea", kept so the message goes out only on a change.
    /// </summary>
    private bool isOut = false;
    
    /// <summary>
    /// The three textures are loaded by SetLevelTextures for the current level, and start as null
    /// until it runs.
    /// </summary>
    private Texture2D _own;
    private Texture2D _green;
    private Texture2D _red;
    
    public virtual void Start() {

        string str = null;
        
        // With no stored record, the default is a level 1, 5 by 5 shack at cell (13,13) with var
        // 1. The scene position is saved as is, since no grid offset is applied here.
        if (PlayerPrefs.GetString("H1").Equals(string.Empty)){
            str = "Hunter Shack;" + "H1;" + "1;" + "5;5;" + "13;13;" + "1;";
            PlayerPrefs.SetString("H1", str);
            
            PlayerPrefs.SetFloat("H1X",transform.localPosition.x);
            PlayerPrefs.SetFloat("H1Z", transform.localPosition.z);
        } else{
            
            Vector3 position = transform.localPosition;
            position.x = PlayerPrefs.GetFloat("H1X");
            transform.localPosition = position;
            
            position = transform.localPosition;
            position.z = PlayerPrefs.GetFloat("H1Z");
            transform.localPosition = position;
        }
        // _child must be found before SetLevelTextures runs, because that method writes to its
        // material.
        _child = transform.Find("own");
        
        str = PlayerPrefs.GetString("H1");
        
        // Fills _description before the level is read from slot 2 a few lines below.
        _ParseInfos(str);
        
        // Places the "_collider/mover" child at local z -4, the same as the end of a drag in
        // _SetPosition.
        Vector3 moverPosition = transform.Find("_collider").transform.FindChild("mover").localPosition;
        moverPosition.z = -4.0f;
        transform.Find("_collider").transform.FindChild("mover").localPosition = moverPosition;
        
        SetLevelTextures(int.Parse(System.Convert.ToString(_description[2])));
    }
    
    /// <summary>
    /// Commits a cell chosen by the caller, or reverts when x is negative. The move uses the same
    /// mapping as the garden: one xes step is -2.32 on x and -1.45 on z, and one ye step is +2.32
    /// on x and -1.45 on z.
    /// </summary>
    public virtual void SetAvaliablePosition(int[] _avaliables){
        if (_avaliables[0] < 0)
            _GetOldPosition();
        else{
            Vector3 position = transform.localPosition;
            position.x = transform.localPosition.x + ( - ((_avaliables[0] - _owngrid[0]) * 2.32f) + ((_avaliables[1] - _owngrid[1]) * 2.32f));
            transform.localPosition = position;
            position = transform.localPosition;
            // Example: from (13,13) to (13,15) gives x +4.64 and z -2.9.
            position.z = transform.localPosition.z + ( - ((_avaliables[0] - _owngrid[0]) * 1.45f) - ((_avaliables[1] - _owngrid[1]) * 1.45f)); 
            transform.localPosition = position;
            
            // _owngrid is updated after the offset, since the offset uses the old cell.
            _owngrid[0] = _avaliables[0];
            _owngrid[1] = _avaliables[1];
            
            PlayerPrefs.SetFloat("H1X", transform.localPosition.x);
            PlayerPrefs.SetFloat("H1Z", transform.localPosition.z);

            // Sent as [old x, old y, xes, ye, wh, long, var], so the camera gets both the vacated
            // cell and the new one.
            int[] tmpInt = new int[7];
            
            int i = 0;
            _description[5] = _owngrid[0]; // xes
            _description[6] = _owngrid[1]; // ye
            string _data = string.Empty;
            // Every slot is rewritten with a trailing ';' to match what _ParseInfos reads.
            for ( i = 0; i < _description.length; i++)
                _data += _description[i] + ";";
            
            PlayerPrefs.SetString("H1", _data);
            
            tmpInt[0] = _gridBack[0];
            tmpInt[1] = _gridBack[1];
            // set private owngrid not a int[] owngrid
            for ( i = 2; i < tmpInt.Length; i++)
                tmpInt[i] = _owngrid[i-2];
            Camera.mainCamera.SendMessage("SetNewGrids", tmpInt );
        }
    }
    
    /// <summary>
    /// Sends name, level and the record key (slot 1) to the main camera as "_SetDescription", and
    /// stores the current cell in _gridBack as the undo point for the coming move.
    /// </summary>
    public virtual void _GetDescription(){
        
        UnityScript.Lang.Array _yolan = new UnityScript.Lang.Array(3);
        
        _yolan[0] = _description[0]; // name
        _yolan[1] = _description[2]; // level
        _yolan[2] = _description[1]; // hta
        
        _gridBack[0] = _owngrid[0];
        _gridBack[1] = _owngrid[1];
        
        Camera.main.SendMessage("_SetDescription", _yolan);
    }
    
    /// <summary>
    /// Puts back the saved world position and the _gridBack cell, leaving the stored record
    /// unchanged.
    /// </summary>
    public virtual void _GetOldPosition(){
        Vector3 position = transform.localPosition;
        position.x = PlayerPrefs.GetFloat("H1X");
        transform.localPosition = position;
        position = transform.localPosition;
        position.z = PlayerPrefs.GetFloat("H1Z");
        transform.localPosition = position;
        print("_gridBack[0] = " + _gridBack[0]);
        _owngrid[0] = _gridBack[0];
        _owngrid[1] = _gridBack[1];
    }
    
    /// <summary>
    /// Sends [wh, xes, ye] to the main camera as "ControllNearstGrids"; nothing in this class calls
    /// it.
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
    /// Ends a drag. A red texture reverts to the last saved place. Any other texture saves the
    /// current position, rewrites the record and sends "SetNewGrids".
    /// </summary>
    public virtual void _SetPosition(){
        
        Vector3 moverPosition = transform.Find("_collider").transform.FindChild("mover").localPosition;
        moverPosition.z = -4.0f;
        transform.Find("_collider").transform.FindChild("mover").localPosition = moverPosition;
        // This branch reverts directly, while the garden asks for nearby cells in the same case.
        if (_child.transform.renderer.material.mainTexture == _red)
            _GetOldPosition();
        else{
            PlayerPrefs.SetFloat("H1X", transform.localPosition.x);
            PlayerPrefs.SetFloat("H1Z", transform.localPosition.z);

            int[] tmpInt = new int[7];
            
            
            int i = 0;
            _description[5] = _owngrid[0]; // xes
            _description[6] = _owngrid[1]; // ye
            string _data = string.Empty;
            for ( i = 0; i < _description.length; i++)
                _data += _description[i] + ";";
            
            PlayerPrefs.SetString("H1", _data);
            
            tmpInt[0] = _gridBack[0];
            tmpInt[1] = _gridBack[1];
            // set private owngrid not a int[] owngrid
            for ( i = 2; i < tmpInt.Length; i++)
                tmpInt[i] = _owngrid[i-2];
            Camera.mainCamera.SendMessage("SetNewGrids", tmpInt );
        }
    }
    
    /// <summary>
    /// Splits on ';' into slots in order and drops any text after the last ';'. An empty string
    /// keeps the current slots.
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
                    // _length counts the ';' too, hence the minus one.
                    tmpData = _data.Substring(_start, _length -1);
                
                    _description[_index] = tmpData;
                
                
                
                    _start = _i + 1; _index++;
                    _length = 0;
                }
            }
        }
        // Builds _owngrid as [xes, ye, wh, long, var] and reports it as "SetObjectGrids".
        _owngrid[0] = int.Parse(System.Convert.ToString(_description[5])); // xes int
        _owngrid[1] = int.Parse(System.Convert.ToString(_description[6])); // ye int
        _owngrid[2] = int.Parse(System.Convert.ToString(_description[3])); // wh int
        _owngrid[3] = int.Parse(System.Convert.ToString(_description[4])); // long int
        _owngrid[4] = int.Parse(System.Convert.ToString(_description[7])); // var int
        Camera.mainCamera.SendMessage("SetObjectGrids", _owngrid);
    }
    
    /// <summary>
    /// Directions 1 to 4 step +x, -x, +y and -y; other values leave the cell unchanged. A step is
    /// refused when the far edge would pass 30 or the near edge would go below 0.
    /// </summary>
    public virtual void _SetNewGrid(int _direct){
        int _newNo = -1;
        bool _out = false;
        
        switch(_direct){
            case 1:
            // With the 5-wide default, x can reach 25, since 25 + 5 + 1 = 31 is refused but 24 + 5
            // + 1 = 30 is allowed.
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
        
        // Only a change of state is sent, as "_OutArea" to this object. While inside, each step
        // sends the grid to the camera; while out, nothing is sent.
        if (_out != isOut){
            isOut = _out;
            SendMessage("_OutArea", isOut);
        } else{
            if (!isOut)
                Camera.mainCamera.SendMessage("ControllGrids", _owngrid);
        }
        
    }
    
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
    /// Maps a grid check to the texture: -1 green, 1 red. Other values leave the texture as it is.
    /// </summary>
    public virtual void _SetGridStatus(int _gridStatus){
        
        switch(_gridStatus){
            
            case -1:  // yesil
            _SetGreen();
            break;
            
            case 1: // kirmizi
            _SetRed();
            break;
        }
    }
    
    /// <summary>
    /// Raises level 1 to 2 and leaves other levels as they are. Then it saves the record, reloads
    /// the textures and shows green.
    /// </summary>
    public virtual void SetSourceLevel(){
        if (int.Parse(System.Convert.ToString(_description[2])) == 1)
            _description[2] = "" + 2;
        string _yolan = string.Empty;
        // The last slot is left out of the join, so the saved string holds one field fewer than
        // the slot count.
        for (int i = 0; i < _description.length -1; i++)
            _yolan += _description[i] + ";";
        
        PlayerPrefs.SetString("H1", _yolan);
        
        SetLevelTextures(int.Parse(System.Convert.ToString(_description[2])));
        // Set after SetLevelTextures, so green replaces the _own texture that it just applied.
        _child.transform.renderer.material.mainTexture = _green;
    }    
    
    
    /// <summary>
    /// Loads green, red and own textures from Resources for levels 1 and 2. Any other level keeps
    /// the textures already held.
    /// </summary>
    public virtual void SetLevelTextures(int level) {
        switch(level){
            case 1:
                _green = (Texture2D)Resources.Load("sources/hs/1/green");
                _red = (Texture2D)Resources.Load("sources/hs/1/red");
                _own = (Texture2D)Resources.Load("sources/hs/1/1");
            break;
            
            case 2:
                _green = (Texture2D)Resources.Load("sources/hs/2/green");
                _red = (Texture2D)Resources.Load("sources/hs/2/red");
                _own = (Texture2D)Resources.Load("sources/hs/2/2");
            break;
        }
        _child.transform.renderer.material.mainTexture = _own;
        // Stores the level under "hsl" from the record's slot 2, not from the level argument.
        PlayerPrefs.SetInt("hsl",int.Parse(System.Convert.ToString(_description[2])));
    }
}
