/*
 * Drives a touch-controlled orthographic camera and routes taps and drags to scene objects. While
 * the static _cameraLock is 1, each Update walks the touches. Lifting a still finger collects
 * elixir or picks an object through _ChooseObject. Dragging over the selected object sends it a
 * direction, one finger queues a pan and two fingers zoom. After the loop, raycasts at the screen
 * corners decide which part of the queued pan is eased onto the camera. Opening the settings or
 * message panel sets the lock to -1, which turns input into mouse-click panel actions until the
 * panel closes.
 */
using UnityEngine;

[System.Serializable]
public class _TouchStates : MonoBehaviour{

    public AudioSource _moveSound;
    public AudioSource _putSound;
    public AudioSource _bubbleSound;
    public AudioSource magicSound;

    public Transform mover_item;
    public Transform _creator;
    public Transform setting;
    /// <summary>
    /// Instance made from the setting prefab by _SetSettingOpen and destroyed by _SetSettingClose.
    /// </summary>
    Transform _setting;

    public Transform message;
    Transform _message;

    /// <summary>
    /// Flags for the current gesture: 0 began, 1 moved past 8 pixels, 2 ended, 3 canceled, 4
    /// dragging the selection, 5 two-finger pinch. Each Began replaces the array with six zeros.
    /// </summary>
    int[] _touchState = new int[4];
    /// <summary>
    /// Holds "_movable" while an object is selected and is empty otherwise; _ChooseObject checks it
    /// together with _currentTransform.
    /// </summary>
    string _currentObject = string.Empty;
    /// <summary>
    /// The selected object, or null when nothing is selected; drag directions and the forwarding
    /// methods send their messages to it.
    /// </summary>
    Transform _currentTransform;

    int _selectState;
    int _fingerTime;
    /// <summary>
    /// Finger travel in pixels for the current gesture, summed from touch 0's deltas. Above 4 it
    /// counts as a drag, and above 8 it blocks selection on release.
    /// </summary>
    int _fingerMoved;

    /// <summary>
    /// Pan still waiting to be applied, in deltaPosition/10 units; each frame a third of it moves
    /// the camera.
    /// </summary>
    float _touchDeltaPosX;
    float _touchDeltaPosY;

    /// <summary>
    /// Shared by every instance: 1 runs touch handling, -1 runs panel clicks, and any other value
    /// leaves Update doing nothing.
    /// </summary>
    [System.NonSerialized]
    public static int _cameraLock;

    float _scrollLimitX;
    int _touchcount;
    /// <summary>
    /// Orthographic size saved when a panel opens, stored as an int so a fractional size is
    /// truncated when restored. Example: 35.7 is restored as 35.
    /// </summary>
    int _orthographicSize;

    void Start ()
    {
        // Starts at size 40, the same size the panels use, which lies inside the 16 to 42 zoom
        // range enforced below.
        camera.orthographicSize = 40;
        transform.position = new Vector3(-16,100,-16);

        _cameraLock = 1;
        _fingerTime = -1;
    }
    void Awake()
    {
        // The pan easing and zoom steps below work per frame, so their speed follows this frame
        // rate.
        Application.targetFrameRate = 30;
    }
	void Update () 
    {
        //Camera Lock
        if (_cameraLock == 1)
        {
            Touch t = new Touch();
            Touch t2 = new Touch();
            for(var i = 0; i < Input.touches.Length; i++)
            {
                //DOKUNMA ANI
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    // Clearing all six flags, the pinch flag included, lets a tap after a finished
                    // pinch select again.
                    _touchState = new int[6];
                    _touchState[0] = 1;

                    _fingerTime = (int)Mathf.Round(Time.timeSinceLevelLoad);
                    _fingerMoved = 0;

                    // Unity drives Input.mousePosition from touch input by default, so this ray
                    // follows the finger.
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
                    RaycastHit hit = new RaycastHit();

                    // Touching a child of the selected object, matched by name, prepares that
                    // object for dragging.
                    if(_currentTransform != null && Physics.Raycast(ray, out hit, 300) && hit.transform.parent != null && hit.transform.parent.name.Equals(_currentTransform.name))
                    {
                        _touchState[4] = 1;

                        // The mover collider is turned on, tagged active, moved to local z 4 and
                        // widened to 20 by 20. This gives the drag raycast below a large surface
                        // to hit while the finger moves. Ended and Canceled undo it.
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").collider.enabled = true;
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").tag = "active";

                        float tmpPointZ = 4;
                         _currentTransform.transform.Find("_collider").transform.FindChild("mover").localPosition = new Vector3( _currentTransform.transform.Find("_collider").transform.FindChild("mover").localPosition.x,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localPosition.y, tmpPointZ);

                        float tmpScaleX = 20;
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale = new Vector3( tmpScaleX,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.y,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.z);

                        float tmpScaleZ = 20;
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale = new Vector3( _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.x,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.y,  tmpScaleZ);
                    }

                }

                //DOKUNMA DEVAM ANI
                if (Input.touches[i].phase == TouchPhase.Moved)
                {
                    // Horizontal travel of touch 0 is always added, and vertical travel only while
                    // the sum is still zero, so a purely vertical swipe still registers. Example:
                    // deltas (0,5) then (3,2) give 5 and then 8.
                    _fingerMoved += (int)Mathf.Abs(Input.GetTouch(0).deltaPosition.x) ;
                    if(Mathf.Abs(_fingerMoved) == 0) _fingerMoved += (int)Mathf.Abs(Input.GetTouch(0).deltaPosition.y);
                    // More than 8 pixels marks the gesture as moved, which stops the release from
                    // selecting anything.
                    if (Mathf.Abs(_fingerMoved) > 8) _touchState[1] = 1;
                }

                //DOKUNMA BITIS ANI
                if(Input.touches[i].phase == TouchPhase.Ended)
                {
                    _touchState[2] = 1;
                    _fingerTime = -1;

                    // Reverses the Began setup: the mover goes back to scale 1 and local z -4, its
                    // collider is off and it is tagged "pasive".
                    if(_currentTransform != null && _currentTransform.transform.Find("_collider").transform.FindChild("mover").tag.Equals("active"))
                    {
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").collider.enabled = false;
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").tag = "pasive";

                        float tmpPointZ = -4;
                         _currentTransform.transform.Find("_collider").transform.FindChild("mover").localPosition = new Vector3( _currentTransform.transform.Find("_collider").transform.FindChild("mover").localPosition.x,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localPosition.y, tmpPointZ);

                        float tmpScaleX = 1;
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale = new Vector3( tmpScaleX,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.y,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.z);

                        float tmpScaleZ = 1;
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale = new Vector3( _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.x,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.y,  tmpScaleZ);
                    }
                }

                // A canceled touch is treated like an ended one, both for the flags and for
                // shrinking the mover back.
                if (Input.touches[i].phase == TouchPhase.Canceled)
                {
                    _touchState[3] = 1;
                    _fingerTime = -1;

                    if(_currentTransform != null && _currentTransform.transform.Find("_collider").transform.FindChild("mover").tag.Equals("active"))
                    {
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").collider.enabled = false;
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").tag = "pasive";

                        float tmpPointZ = -4;
                         _currentTransform.transform.Find("_collider").transform.FindChild("mover").localPosition = new Vector3( _currentTransform.transform.Find("_collider").transform.FindChild("mover").localPosition.x,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localPosition.y, tmpPointZ);

                        float tmpScaleX = 1;
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale = new Vector3( tmpScaleX,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.y,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.z);

                        float tmpScaleZ = 1;
                        _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale = new Vector3( _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.x,  _currentTransform.transform.Find("_collider").transform.FindChild("mover").localScale.y,  tmpScaleZ);
                    }
                }

                bool objectChosen = false;

                Ray raycastA = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hitA = new RaycastHit();

                //NESNE SECME
                if(Input.GetTouch(0).position.y > (Screen.height / 8))
                {
                    if(Input.touchCount == 1)
                    {
                        if(_touchState[1] == 0)
                        {
                            if(_touchState[2] == 1 || _touchState[3] == 1)
                            {
                                if(_touchState[5] == 0 && Physics.Raycast(raycastA, out hitA, 300))
                                {
                                    Transform tmpParent = hitA.transform;

                                    // A hit on a mover child is resolved to its parent, so the
                                    // widened drag collider still acts for its owner. The parent
                                    // of tmpParent is what gets collected or chosen.
                                    if(hitA.transform.name.Equals("mover"))
                                    {
                                        if(hitA.transform.parent != null) tmpParent = hitA.transform.parent;
                                    }

                                    // Collecting elixir returns from Update at once, so no
                                    // selection, pan or corner check runs this frame.
                                    if(tmpParent.transform.collider.enabled && tmpParent.transform.tag.Equals("elixircollect"))
                                    {
                                        tmpParent.transform.parent.SendMessage("ElixirCollect");
                                        PlayMoveSound(2);
                                        return;
                                    }else{
                                        _ChooseObject(tmpParent.transform.parent);
                                        objectChosen = true;
                                    }
                                }
                            }    
                        }
                    }
                }

                // Dragging needs one finger still down that has moved more than 4 pixels, with a
                // selected object under it.
                if(!objectChosen && Input.touchCount == 1)
                {
                    if(_touchState[2] == 0)
                    {
                        if(Mathf.Abs(_fingerMoved) > 4)
                        {
                            if(Physics.Raycast(raycastA, out hitA, 300))
                            {
                                if(_currentTransform != null)
                                {
                                    // The hit counts if it is the widened mover, tagged "active",
                                    // or if it shares the tag of the selected object's _collider
                                    // child.
                                    if(hitA.collider.tag == "active" || hitA.collider.tag.Equals(_currentTransform.transform.Find("_collider").collider.tag))
                                    {                         
                                        _touchState[4] = 1;

                                            // Offsets from the hit object's centre to the hit
                                            // point, scaled so that the direction tests below
                                            // compare them with plus or minus 16 horizontally and
                                            // plus or minus 8 vertically.
                                            float x = ((hitA.transform.position.x - hitA.point.x) * 8.0f);
                                            float y =  ((hitA.transform.position.y - hitA.point.y) * 64.0f) ;
                                            float z = ((hitA.transform.position.z - hitA.point.z) * 8.0f);

                                            int _pos = 0;

                                            // Whichever of x and z is larger is tested first. _pos
                                            // 1 needs x < -16 and y < -8, 2 needs x > 16 and y >
                                            // 8, 3 and 4 do the same on z, and 0 means none
                                            // matched. Example: centre (10,0,10) and hit
                                            // (13,0.2,10.5) give x -24, y -12.8 and z -4, so _pos
                                            // is 1.
                                            if(Mathf.Abs(x) > Mathf.Abs(z))
                                            {
                                                     if(!(x >= -16) && !(y >= -8)) _pos = 1;
                                                else if(!(x <=  16) && !(y <=  8)) _pos = 2;
                                                else if(!(z >= -16) && !(y >= -8)) _pos = 3;
                                                else if(!(z <=  16) && !(y <=  8)) _pos = 4;

                                            }else{
                                                     if(!(z >= -16) && !(y >= -8)) _pos = 3;
                                                else if(!(z <=  16) && !(y <=  8)) _pos = 4;
                                                else if(!(x >= -16) && !(y >= -8)) _pos = 1;
                                                else if(!(x <=  16) && !(y <=  8)) _pos = 2;

                                            }                                

                                            // _pos is sent even when it is 0. Returning skips the
                                            // pan queue and the corner checks, so the camera does
                                            // not scroll during a drag frame.
                                            _currentTransform.SendMessage("_SetMoveParameters",_pos);

                                            return;
                                    }
                                }
                            }
                        }

                    }
                }

                //KAMERA HAREKETİ
                if(Input.touchCount == 1)
                {
                    // Finger movement is only queued here; the easing after the loop moves the
                    // camera, even after the finger lifts.
                    t = Input.GetTouch(0);

                    _touchDeltaPosX += t.deltaPosition.x / 10.0f;
                    _touchDeltaPosY += t.deltaPosition.y / 10.0f;
                }

                //-- ZOOM IN OUT
                if(Input.touchCount == 2)
                {
                    // Marks the gesture as a pinch, so lifting the fingers does not select
                    // anything.
                    _touchState[5] = 1;

                    t  = Input.GetTouch(0);
                    t2 = Input.GetTouch(1);

                    Vector2 p1InPreviousFrame = t.position - t.deltaPosition;
                    Vector2 p2InPreviousFrame = t2.position - t2.deltaPosition;
                      
                    Vector2 minusVector = t.position - t2.position;
                    Vector2 minusVectorPreviousFrame = p1InPreviousFrame - p2InPreviousFrame;
                      
                    // Positive when the fingers close in and negative when they spread. Example: a
                    // separation growing from 300 to 330 pixels gives -5, and size 40 becomes 35,
                    // zooming in.
                    float deltaVectorMagnitude = (minusVector.magnitude - minusVectorPreviousFrame.magnitude) / -6.0f;  

                        // A step that would bring the size to 16 or below is skipped, not clamped.
                        if(deltaVectorMagnitude < 0 && !(camera.orthographicSize + deltaVectorMagnitude <= 16.0f ) )
                        {
                            camera.orthographicSize = camera.orthographicSize + deltaVectorMagnitude;
                        }

                        // Zooming out stops before 42 and resets the camera to (-14, 100, -14):
                        // each coordinate minus its offset value cancels out, leaving only the
                        // constants.
                        if(deltaVectorMagnitude > 0 && !(camera.orthographicSize + deltaVectorMagnitude >= 42.0f ))
                        {
                            camera.orthographicSize = camera.orthographicSize + deltaVectorMagnitude;
                            
                            float camPosX = transform.position.x + 14.0f;
                            float camPosY = transform.position.y - 100.0f;
                            float camPosZ = transform.position.z + 14.0f;

                            transform.position = new Vector3(
                                transform.position.x - camPosX, 
                                transform.position.y - camPosY, 
                                transform.position.z - camPosZ);
                        }
                }
            }

            // Four rays at the screen corners (4 pixels in from the sides) check that the ground is
            // still under the view. Panning in a direction is allowed only while a corner on that
            // side still hits, which keeps the map edge in the view.
            bool checkXL = false;          
            RaycastHit hitXL = new RaycastHit();
            // XL is the bottom-left point, and XR top-right, ZTL top-left and ZBR bottom-right
            // follow. Rays reach 256 units, and Debug.DrawLine only shows in the editor's Scene
            // view.
            Ray rayXL = Camera.main.ScreenPointToRay(new Vector3(4.0f, 0.0f, 0.0f));
            if(Physics.Raycast(rayXL, out hitXL, 256))
            {
                Debug.DrawLine(rayXL.origin, hitXL.point, Color.red);
                checkXL = true;
            }

            bool checkXR = false;          
            RaycastHit hitXR = new RaycastHit();
            Ray rayXR = Camera.main.ScreenPointToRay(new Vector3(Screen.width - 4.0f, Screen.height, 0.0f));
            if(Physics.Raycast(rayXR, out hitXR, 256))
            {
                Debug.DrawLine(rayXR.origin, hitXR.point);
                checkXR = true;
            }

            bool checkZTL = false;          
            RaycastHit hitZTL = new RaycastHit();
            Ray rayZTL = Camera.main.ScreenPointToRay(new Vector3(4.0f, Screen.height, 0.0f));
            if(Physics.Raycast(rayZTL, out hitZTL, 256))
            {
                Debug.DrawLine(rayZTL.origin, hitZTL.point);
                checkZTL = true;
            }

            bool checkZBR = false;          
            RaycastHit hitZBR = new RaycastHit();
            Ray rayZBR = Camera.main.ScreenPointToRay(new Vector3(Screen.width - 4.0f, 0.0f, 0.0f));
            if(Physics.Raycast(rayZBR, out hitZBR, 256))
            {
                Debug.DrawLine(rayZBR.origin, hitZBR.point);
                checkZBR = true;
            }

            // Each frame moves the camera by a third of the pending amount and removes that third,
            // so a pan eases out. Example: a pending 9 moves 3, then 2, then about 1.33.
            // Horizontal pans shift along the x/z diagonal.
            float tmpMinusPosition = 0;
            // Positive X needs a left corner to hit (XL or ZTL) and negative X a right one (XR or
            // ZBR). While blocked, the amount stays pending and applies once such a corner hits
            // again.
            if(_touchDeltaPosX > 0 && (checkXL || checkZTL))
            {
                tmpMinusPosition = ((_touchDeltaPosX / 3.0f));              
                _touchDeltaPosX -= tmpMinusPosition;

                transform.position = new Vector3(
                    transform.position.x - tmpMinusPosition, 
                    transform.position.y, 
                    transform.position.z + tmpMinusPosition);
            }
            if(_touchDeltaPosX < 0 && (checkXR || checkZBR))
            {
                tmpMinusPosition = ((_touchDeltaPosX / 3.0f));              
                _touchDeltaPosX -= tmpMinusPosition;

                transform.position = new Vector3(
                    transform.position.x - tmpMinusPosition, 
                    transform.position.y, 
                    transform.position.z + tmpMinusPosition);
            }

            tmpMinusPosition = 0;

            // Vertical pans move x, y and z together. Positive Y needs a bottom corner (XL or ZBR)
            // and negative Y a top one (XR or ZTL).
            if(_touchDeltaPosY > 0 && (checkXL || checkZBR))
            {
                tmpMinusPosition = ((_touchDeltaPosY / 3.0f));              
                _touchDeltaPosY -= tmpMinusPosition;

                transform.position = new Vector3(
                    transform.position.x - tmpMinusPosition, 
                    transform.position.y - tmpMinusPosition, 
                    transform.position.z - tmpMinusPosition);
            }

            if(_touchDeltaPosY < 0 && (checkXR || checkZTL))
            {
                tmpMinusPosition = ((_touchDeltaPosY / 3.0f));              
                _touchDeltaPosY -= tmpMinusPosition;

                transform.position = new Vector3(
                    transform.position.x - tmpMinusPosition, 
                    transform.position.y - tmpMinusPosition, 
                    transform.position.z - tmpMinusPosition);
            }
        }else if(_cameraLock == -1)
        {
            // Panel mode: a mouse click on an object sends an action to the object's parent. For
            // the five listed tags the action is the tag, and otherwise it is the object's name.
            Ray rayXL = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitXL = new RaycastHit();

            if(Input.GetMouseButtonDown(0))
            {
                if(Physics.Raycast(rayXL, out hitXL, 300))
                {
                    if(hitXL.transform.tag.Equals("gplay") || hitXL.transform.tag.Equals("facebook") ||
                       hitXL.transform.tag.Equals("twitter") || hitXL.transform.tag.Equals("info") || 
                       hitXL.transform.tag.Equals("help"))
                    {
                        hitXL.transform.parent.SendMessage("_SetAction", hitXL.transform.tag);
                    }else{
                        hitXL.transform.parent.SendMessage("_SetAction", hitXL.transform.name);
                    }
                }
            }

        }
	}

    public void _ChooseObject(Transform _object)
    {
        bool currentObj = false;

        // Objects are matched by name, so a different object with the same name counts as the
        // current one.
        if(_currentTransform != null && _currentTransform.name.Equals(_object.transform.name)) currentObj = true;

        // With a selection active, tapping it again or tapping an object tagged _unmovable or
        // Untagged ends it. The object gets _FinishedMove and _ScreenMenu.activeState returns to
        // 1. Any other tag leaves the selection as it is.
        if(_currentObject != null && !_currentObject.Equals(string.Empty) && _currentTransform != null)
        {
            if(currentObj || _object.transform.tag.Equals("_unmovable") || _object.transform.tag.Equals("Untagged"))
            {
                _currentTransform.SendMessage("_FinishedMove");
                _currentObject = string.Empty;
                _currentTransform = null;
                _ScreenMenu.activeState = 1;

            }
        }

        // Only objects tagged _unmovable become selected, by adding an _ObjectMover component by
        // name. Tapping the selected object again leaves nothing selected. Example: with A
        // selected, tapping B ends A and then selects B.
        if(_object.transform.tag == "_unmovable" && !currentObj)
        {
            _currentObject = "_movable";
            _object.transform.gameObject.AddComponent("_ObjectMover");
            _currentTransform = _object.transform;
            _ScreenMenu.activeState = -1;
        }
    }

    public void _SendCreator(string _type)
    {
        _creator.SendMessage("_CreateObject",_type);
    }
    /// <summary>
    /// Callers need an object selected, since the grid status goes to _currentTransform;
    /// SendAvaliablePosition and SetSourceUpgrade have the same need.
    /// </summary>
    public void _SendCurrentObject(int _gridStatus)
    {
        _currentTransform.SendMessage("_SetGridStatus",_gridStatus);
    }
    public void _SetSelectedState(int _type)
    {
        _selectState = _type;
    }
    public void _CamMoveLock(int _state)
    {
        _cameraLock = _state;
    }
    
    public void _SetSettingOpen()
    {
        // Lock -1 switches Update to click handling for the panel's buttons.
        _CamMoveLock(-1);

        _setting = (Transform) Instantiate(setting);
        
        _setting.transform.parent = transform;

        // Saves the truncated size and shows the panel at size 40, as a child of the camera 8
        // units in front of it.
        _orthographicSize = (int)camera.orthographicSize;
        camera.orthographicSize = 40.0f;

        _setting.transform.localPosition = new Vector3(0,0,8);
        _setting.transform.localRotation = Quaternion.Euler(90,-180,0);
    }
    public void _SetSettingClose()
    {   
        // Restores the lock and the saved size; it needs _SetSettingOpen to have run first,
        // because that call creates _setting.
        _CamMoveLock(1);
        camera.orthographicSize = _orthographicSize;

        Camera.main.SendMessage("_SettingClosed");
        Destroy(_setting.gameObject);
    }

    public void _SetMessageOpen()
    {
        // Same steps as _SetSettingOpen with the message prefab. The two panels share
        // _orthographicSize, so opening one over the other saves 40 as the size to restore.
        _CamMoveLock(-1);

        _message = (Transform) Instantiate(message);
        
        _message.transform.parent = transform;

        _orthographicSize = (int)camera.orthographicSize;
        camera.orthographicSize = 40.0f;

        _message.transform.localPosition = new Vector3(0,0,8);
        _message.transform.localRotation = Quaternion.Euler(90,-180,0);
    }
    public void _SetMessageClose()
    {   
        _CamMoveLock(1);
        camera.orthographicSize = _orthographicSize;

        // Sends the same _SettingClosed message that the settings panel sends.
        Camera.main.SendMessage("_SettingClosed");
        Destroy(_message.gameObject);
    }

    public void PlayMoveSound(int _type)
    {
        // Sound effects play only while the EFS preference is 0, which PlayerPrefs.GetInt also
        // returns when the key is missing. Types outside 0 to 3 play nothing.
        if(PlayerPrefs.GetInt("EFS") == 0)
        {
            switch(_type)
            {
                case 0 : 
                    _moveSound.Play();
                    break;
                case 1 :
                    _putSound.Play();
                    break;
                case 2 : 
                    _bubbleSound.Play();
                    break;
                case 3 :
                   magicSound.Play();
                    break;
            }
        }

    }
    public void SendAvaliablePosition(int[] pos)
    {
        _currentTransform.SendMessage("SetAvaliablePosition",pos);
    }
    public void SetSourceUpgrade()
    {
        // SendMessage runs the receiver's SetSourceLevel right away, before the selection is
        // released below.
        _currentTransform.SendMessage("SetSourceLevel");
        // Choosing the selected object again ends the current selection.
        _ChooseObject(_currentTransform);
    }
}
