/*
 * Runs an in-game gun shop screen drawn with Unity's immediate-mode GUI. Start loads textures,
 * picks fonts by screen width and caches formatted copies of the _ScreenMenu currency counts. Each
 * frame, Update refreshes those counts, fades the message box and plays a short press animation
 * for the last clicked button; the button's action runs only when the animation ends. OnGUI draws
 * the shop and records clicks in _buttonId, which Update then acts on. Buying slot 1 takes two
 * steps: Update sends SetPopupWindow, and SetAccepted later deducts 10000 gold and saves the owned
 * gun.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class _GunStore : MonoBehaviour
{
    private Texture _exitTexture;
    private Texture _background;
    private Texture _background2;
    private Texture _caption;
    private Texture _downbar;
    private Texture iButton;
    private Texture selected;
    private Texture _but1Tex;
    private Texture _but2Tex;
    private Texture _but3Tex;
    private Font jungle40;
    /// <summary>
    /// Starts at 0, which draws the shop. Update sets it to 3, which adds the info overlay on top
    /// because 3 also passes the &gt;= 0 check. The overlay's exit button sets it to 1.
    /// </summary>
    private int _drawState;
    private Texture _diaTex;
    private Texture _goldTex;
    private Texture _iksirTex;
    private string _goldCount;
    private string _iksirCount;
    private string _diamondCount;
    /// <summary>
    /// Side of each gun slot in pixels: a width of 1280 gives 1280 / 64 * 15 = 300. Integer
    /// division rounds the width down to a multiple of 64 first.
    /// </summary>
    private int mull;
    private int factor;
    private int goldc;
    private int ixirc;
    private int diac;
    private int guncode;
    /// <summary>
    /// While this is 1, Update fades guiop in and out and OnGUI draws the message box; SetText sets
    /// it to 1 and the fade resets it to 0.
    /// </summary>
    private int infoState;
    private Texture textarea;
    private Font fntInfo;
    /// <summary>
    /// Whole seconds of real time until which the message keeps fading in. After that, guiop counts
    /// down.
    /// </summary>
    private int curtime;
    private int guiop;
    private string text = string.Empty;
    private int type;
    private int _info_state;
    private Texture _info_image;
    private int _buttonId;
    /// <summary>
    /// 1 while the pressed button shrinks and -1 while it grows back; Update sets it back to 1 once
    /// each press finishes.
    /// </summary>
    private int _direction = 1;
    /// <summary>
    /// Press offset shared by all buttons, stepping 0, -2, -4, -6 and back to 0. OnGUI uses it to
    /// shrink the pressed texture, keeping the same center.
    /// </summary>
    private int _buttonXY;
    private int _but1XY;
    private int _but2XY;
    private int _but3XY;
    private int _but7XY;
    private int i1xy;
    private int i2xy;
    private int i3xy;
    private int[] states = new int[2];
    /// <summary>
    /// Set to 1 only when the slot 1 purchase is offered, so SetAccepted does nothing for any other
    /// selection.
    /// </summary>
    private int selectedid;

    public virtual void Start()
    {
        _background = (Texture)Resources.Load("shop/bg");
        _background2 = (Texture)Resources.Load("shop/bgbw");
        _caption = (Texture)Resources.Load("shop/guns/up");
        _downbar = (Texture)Resources.Load("shop/down");
        iButton = (Texture)Resources.Load("shop/info");
        _exitTexture = (Texture)Resources.Load("exit");
        selected = (Texture)Resources.Load("shop/guns/selected");
        _but1Tex = (Texture)Resources.Load("shop/guns/10");
        _but2Tex = (Texture)Resources.Load("shop/guns/21");
        _but3Tex = (Texture)Resources.Load("shop/guns/30");
        _diaTex = (Texture)Resources.Load("shop/diam");
        _goldTex = (Texture)Resources.Load("shop/gold");
        _iksirTex = (Texture)Resources.Load("shop/ixir");
        textarea = (Texture)Resources.Load("shop/textbg");
        // A value of 1 means slot 1 is already owned. The slot then shows the owned texture, and
        // OnGUI hides its buy button.
        guncode = PlayerPrefs.GetInt("GunCode");
        if (guncode == 1)
            _but1Tex = (Texture)Resources.Load("shop/guns/01");
        if (Screen.width < 1500)
        {
            jungle40 = (Font)Resources.Load("fonts/jungle21");
            fntInfo = (Font)Resources.Load("fonts/jungle22");
        }
        else
        {
            jungle40 = (Font)Resources.Load("fonts/jungle40");
            fntInfo = (Font)Resources.Load("fonts/jungle36");
        }
        // Seeds the cached counts so that Update only reformats a string when a _ScreenMenu count
        // really changes.
        goldc = _ScreenMenu.goldCount;
        ixirc = _ScreenMenu.ixirCount;
        diac = _ScreenMenu.diamondCount;
        _goldCount = _IntStringFormat(goldc);
        _iksirCount = _IntStringFormat(ixirc);
        _diamondCount = _IntStringFormat(diac);
        mull = Screen.width / 64 * 15;
        // Horizontal step for placing the currency row: a width of 1280 gives 10 pixels.
        factor = Screen.width / 128;
    }

    public virtual void Update()
    {
        // While the info overlay is open, Update freezes the fade, the currency refresh and any
        // pending button animation until the overlay's exit button clears _info_state.
        if (_info_state == 1)
            return;
        if (infoState == 1)
        {
            // Real time is rounded before comparing with curtime, so the fade-in lasts about two
            // seconds. guiop rises by 5 per frame from 100 and caps at 255 after 31 frames;
            // afterwards it falls to 0 in 51 frames, and then the box hides.
            if (curtime <= Mathf.Round(Time.realtimeSinceStartup))
            {
                if (guiop > 0)
                {
                    guiop -= 5;
                }
                else
                {
                    infoState = 0;
                }
            }
            else if (guiop < 255)
            {
                guiop += 5;
            }
        }
        if (goldc != _ScreenMenu.goldCount)
        {
            goldc = _ScreenMenu.goldCount;
            _goldCount = _IntStringFormat(goldc);
        }
        if (ixirc != _ScreenMenu.ixirCount)
        {
            ixirc = _ScreenMenu.ixirCount;
            _iksirCount = _IntStringFormat(ixirc);
        }
        if (diac != _ScreenMenu.diamondCount)
        {
            diac = _ScreenMenu.diamondCount;
            _diamondCount = _IntStringFormat(diac);
        }
        // No button is pending, so the press animation and the button actions are skipped.
        if (_buttonId <= 0)
        {
            return;
        }
        switch (_direction)
        {
            case 1:
                // The offset goes down by 2 for three frames. It turns around in the same frame it
                // reaches -6, so -6 is drawn only once.
                if (_buttonXY > -6)
                {
                    _buttonXY -= 2;
                }
                if (_buttonXY == -6)
                {
                    _direction = -1;
                }
                break;
            case -1:
                if (_buttonXY < 0)
                {
                    _buttonXY += 2;
                }
                break;
        }
        switch (_buttonId)
        {
            case 1:
                _but1XY = _buttonXY;
                // On the first frame after a click the offset has already dropped to -2, so this
                // only fires when the animation has returned to 0.
                if (_buttonXY == 0)
                {
                    // Enough gold only opens the confirmation popup. The gold is deducted later in
                    // SetAccepted, and only if selectedid is still 1.
                    if (_ScreenMenu.goldCount >= 10000)
                    {
                        selectedid = 1;
                        gameObject.SendMessage("SetPopupWindow", 40);
                    }
                    else
                    {
                        this.SetText(2);
                    }
                    states[0] = 0;
                    // Resets the slot to the unowned texture; SetAccepted swaps in the owned one
                    // if the purchase is confirmed.
                    _but1Tex = (Texture)Resources.Load("shop/guns/10");
                    _direction = 1;
                    _buttonId = 0;
                    break;
                }
                break;
            case 2:
                _but2XY = _buttonXY;
                if (_buttonXY == 0)
                {
                    _direction = 1;
                    _buttonId = 0;
                    break;
                }
                break;
            case 3:
                _but3XY = _buttonXY;
                if (_buttonXY == 0)
                {
                    _direction = 1;
                    _buttonId = 0;
                    break;
                }
                break;
            case 7:
                _but7XY = _buttonXY;
                if (_buttonXY == 0)
                {
                    // This case does not clear _buttonId itself; the check after the switch clears
                    // it, because _direction is still -1 and the offset is 0.
                    camera.SendMessage("_SetGunBack", 1);
                    break;
                }
                break;
            case 11:
                i1xy = _buttonXY;
                if (_buttonXY == 0)
                {
                    _info_state = 1;
                    _drawState = 3;
                    _direction = 1;
                    _buttonId = 0;
                    break;
                }
                break;
            case 21:
                i2xy = _buttonXY;
                if (_buttonXY == 0)
                {
                    _direction = 1;
                    _buttonId = 0;
                    break;
                }
                break;
            case 31:
                i3xy = _buttonXY;
                if (_buttonXY == 0)
                {
                    _direction = 1;
                    _buttonId = 0;
                    break;
                }
                break;
        }
        // Catches any case that reached offset 0 on the way back without resetting its own state.
        if (_direction != -1 || _buttonXY != 0)
        {
            return;
        }
        _direction = 1;
        _buttonId = 0;
    }

    public virtual void OnGUI()
    {
        if (_drawState >= 0)
        {
            // Clears the button backgrounds in the shared skin so that GUI.Button areas stay
            // invisible and only the textures drawn under them show.
            GUI.skin.button.normal.background = null;
            GUI.skin.button.active.background = null;
            GUI.skin.button.hover.background = null;
            GUI.color = new Color32(255, 255, 255, 255);
            // The 8-pixel bleed on each side hides gaps at the screen edges. The second layer is
            // drawn over it at alpha 100.
            GUI.DrawTexture(new Rect(-8f, -8f, Screen.width + 16, Screen.height + 16), _background);
            GUI.color = new Color32(255, 255, 255, 100);
            GUI.DrawTexture(new Rect(-8f, -8f, Screen.width + 16, Screen.height + 16), _background2);
            GUI.color = new Color32(255, 255, 255, 255);
            GUI.DrawTexture(new Rect(Screen.width / 32 * 4 - _but1XY / 2, Screen.height / 2 - Screen.width / 5 + Screen.height / 32 - _but1XY / 2, mull + _but1XY, mull + _but1XY), _but1Tex);
            // The buy button stays blocked while the overlay is open or once the gun is owned. A
            // click only queues button 1; Update acts on it after the animation.
            if (_info_state == 0 && guncode == 0 && GUI.Button(new Rect(Screen.width / 32 * 4, Screen.height / 2 - Screen.width / 5 - Screen.height / 64, Screen.width / 4, Screen.width / 4), string.Empty))
            {
                _buttonId = 1;
                states[0] = 1;
            }
            if (guncode == 1)
            {
                GUI.DrawTexture(new Rect(Screen.width / 32 * 4, Screen.height / 2 - Screen.width / 16 + Screen.height / 32, Screen.width / 32 * 7 + Screen.width / 64, Screen.width / 28), selected);
            }
            GUI.DrawTexture(new Rect(Screen.width / 64 * 25 - _but2XY / 2, Screen.height / 2 - Screen.width / 5 + Screen.height / 32 - _but2XY / 2, mull + _but2XY, mull + _but2XY), _but2Tex);
            GUI.DrawTexture(new Rect(Screen.width / 32 * 21 - _but3XY / 2, Screen.height / 2 - Screen.width / 5 + Screen.height / 32 - _but3XY / 2, mull + _but3XY, mull + _but3XY), _but3Tex);
            GUI.DrawTexture(new Rect(Screen.width / 16 * 5, -8, Screen.width / 16 * 6, Screen.width / 20), _caption);
            GUI.DrawTexture(new Rect(Screen.width / 4, Screen.height - Screen.width / 20 + 4, Screen.width / 2, Screen.width / 18), _downbar);
            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 14 - _but7XY / 2, Screen.height - Screen.width / 14 - _but7XY / 2, Screen.width / 16 + _but7XY, Screen.width / 16 + _but7XY), _exitTexture);
            // The exit button plays its sound at once. Its action, _SetGunBack, waits until Update
            // finishes the press animation.
            if (GUI.Button(new Rect(Screen.width - Screen.width / 14, Screen.height - Screen.width / 14, Screen.width / 16, Screen.width / 16), string.Empty))
            {
                _buttonId = 7;
                SendMessage("_PlayButtonSound");
            }
            GUI.skin.label.font = jungle40;
            GUI.skin.label.alignment = TextAnchor.MiddleRight;
            GUI.skin.label.normal.textColor = new Color(1f, 0.4f, 0.0f);
            // The labels are right-aligned and placed by factor. This keeps the diamond, gold and
            // ixir counts lined up beside their icons at any width.
            GUI.Label(new Rect(Screen.width / 2 - factor * 28, Screen.height - Screen.width / 24, Screen.width / 10, Screen.width / 20), _diamondCount);
            GUI.DrawTexture(new Rect(Screen.width / 2 - factor * 15, Screen.height - Screen.width / 30, Screen.width / 32, Screen.width / 32), _diaTex);
            GUI.Label(new Rect(Screen.width / 2 - factor * 13, Screen.height - Screen.width / 24, Screen.width / 8, Screen.width / 20), _goldCount);
            GUI.DrawTexture(new Rect(Screen.width / 2 + factor * 3, Screen.height - Screen.width / 30, Screen.width / 32, Screen.width / 32), _goldTex);
            GUI.Label(new Rect(Screen.width / 2 + factor * 4, Screen.height - Screen.width / 24, Screen.width / 8, Screen.width / 20), _iksirCount);
            GUI.DrawTexture(new Rect(Screen.width / 2 + factor * 20, Screen.height - Screen.width / 28, Screen.width / 32, Screen.width / 32), _iksirTex);
            if (infoState == 1)
            {
                // guiop is an int from 0 to 255, so the byte cast keeps the fading alpha exact.
                GUI.color = new Color32(255, 255, 255, (byte)guiop);
                GUI.BeginGroup(new Rect(Screen.width / 16 * 5, Screen.height / 2 - Screen.width / 16, Screen.width / 16 * 6, Screen.width / 16 * 2));
                GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width / 16 * 6, Screen.width / 16 * 2), textarea);
                GUI.skin.label.font = fntInfo;
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.skin.label.normal.textColor = Color.black;
                // Black copy offset by 2 pixels, used as a shadow under the colored copy below.
                GUI.Label(new Rect(2f, 2f, Screen.width / 16 * 6, Screen.width / 16 * 2), this.text.ToUpper());
                // Type 1 draws green; every other type, including 2, draws red.
                GUI.skin.label.normal.textColor = this.type != 1 ? new Color(0.85f, 0.0f, 0.0f) : new Color(0.1f, 0.55f, 0.0f);
                GUI.Label(new Rect(0.0f, 0.0f, Screen.width / 16 * 6, Screen.width / 16 * 2), this.text.ToUpper());
                GUI.EndGroup();
            }
        }
        if (_drawState != 3)
            return;
        // The box is drawn twice so that the dim layer behind the info image is darker.
        GUI.Box(new Rect(-(Screen.width / 32), -(Screen.width / 32), Screen.width + Screen.width / 16, Screen.width), string.Empty);
        GUI.Box(new Rect(-(Screen.width / 32), -(Screen.width / 32), Screen.width + Screen.width / 16, Screen.width), string.Empty);
        GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 32 * 8, Screen.height / 2 - Screen.width / 32 * 6, Screen.width / 16 * 8, Screen.width / 16 * 6), _info_image);
        GUI.DrawTexture(new Rect(Screen.width / 2 + Screen.width / 32 * 6 + Screen.width / 128 - 4, Screen.height / 2 + Screen.width / 16 * 3 - Screen.width / 20 - 8, Screen.width / 24, Screen.width / 24), _exitTexture);
        // Closing sets _drawState to 1, not 0. Any value of 0 or more still draws the shop, and
        // only 3 draws the overlay.
        if (GUI.Button(new Rect(Screen.width / 2 + Screen.width / 32 * 6 + Screen.width / 128 - 4, Screen.height / 2 + Screen.width / 16 * 3 - Screen.width / 20 - 8, Screen.width / 24, Screen.width / 24), string.Empty))
        {
            _info_state = 0;
            _drawState = 1;
            SendMessage("_PlayButtonSound");
        }
    }

    /// <summary>
    /// Groups digits in threes from the right with spaces, e.g. 1234567 gives "1 234 567". For
    /// 123456 the lead part j is 0, and the space before the first group is trimmed. A negative
    /// number keeps its minus sign inside the first group.
    /// </summary>
    private string _IntStringFormat(int _number)
    {
        string str = string.Empty;
        // op_Addition joins an empty string and the int, giving its decimal text.
        string locvar = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, _number);
        // i counts the full three-digit groups and j the leftover lead digits: "1234" has length
        // 4, so i = 1 and j = 1, giving "1" plus " 234". Zero gives "0", with i = 0 and j = 1.
        int i = locvar.Length / 3;
        int j = locvar.Length - 3 * i;
        str = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, locvar.Substring(0, j));
        for (int k = 0; k < i; ++k)
        {
            str = Boo.Lang.Runtime.RuntimeServices.op_Addition(str, Boo.Lang.Runtime.RuntimeServices.op_Addition(" ", locvar.Substring(j + k * 3, 3)));
        }
        return str.TrimStart();
    }

    /// <summary>
    /// Shows the message box and starts its fade. The message stays on screen about two seconds,
    /// then fades out in Update. A type other than 1 or 2 keeps the previous text but still sets
    /// the color and fade.
    /// </summary>
    public virtual void SetText(int _type)
    {
        type = _type;
        if (type == 1)
            text = " Taken";
        else if (type == 2)
            text = "Not enough golds.";
        infoState = 1;
        // Rounded real time plus 2 seconds; Update compares it with the rounded clock on each
        // frame.
        curtime = (int)(Mathf.Round(Time.realtimeSinceStartup) + 2.0f);
        // The fade starts partly visible instead of at 0.
        guiop = 100;
    }

    public virtual void SetAccepted()
    {
        // Does nothing unless Update offered slot 1. selectedid is never cleared here, so another
        // call would deduct gold again.
        if (selectedid != 1)
            return;
        _ScreenMenu.goldCount -= 10000;
        guncode = 1;
        // Saves both the new gold count and the ownership flag, so Start sees the owned gun on the
        // next load.
        PlayerPrefs.SetInt("Golds", _ScreenMenu.goldCount);
        PlayerPrefs.SetInt("GunCode", guncode);
        _but1Tex = (Texture)Resources.Load("shop/guns/01");
        SendMessage("PlayMoveSound", 3);
        // A nonzero "edu" pref stops the method after the purchase is saved and the sound sent, so
        // SetCodes and _SetGunBack are skipped.
        if (PlayerPrefs.GetInt("edu") != 0)
            return;
        Camera.mainCamera.SendMessage("SetCodes", 1);
        SendMessage("_SetGunBack", 1);
    }

    public virtual void Main()
    {
    }
}
