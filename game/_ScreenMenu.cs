/*
 * Runs the main menu HUD. Start seeds first-run resources in PlayerPrefs, loads fonts and badge
 * textures, and caches the gold, elixir, diamond and bullet counts. Update watches the public
 * static counters that other components may change, rebuilds their labels, and animates a pressed
 * button before opening the screen it stands for. Each sub-screen opens by adding a component by
 * name to this GameObject and setting _gameState negative, which hides the menu in OnGUI. The
 * matching Back or Closed message destroys that component, sets _gameState back to 1 and unlocks
 * the camera with _CamMoveLock. Setting activeState to 1000 freezes menu logic and drawing while a
 * popup is shown.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class _ScreenMenu : MonoBehaviour
{
    public Texture _duello;
    public Texture _message;
    public Texture _shop;
    public Texture _magic;
    public Texture _gold;
    public Texture _eliksir;
    public Texture _diamond;
    public Texture _cupes;
    public Texture exper;
    public Texture _nameTab;
    public Texture _setting;
    public Texture _avatar;
    public Texture _league;
    public Texture _addTexture;
    public Texture _rifle;
    public AudioSource _bgm;
    public Texture bulleticon;

    /// <summary>
    /// Badge textures are loaded from shop/bildirim/ by count: infom1 follows shopCount, infom2
    /// follows messCount and infom3 follows avatCount.
    /// </summary>
    Texture infom1;
    Texture infom2;
    Texture infom3;
    /// <summary>
    /// These fill textures slide sideways inside a clipping group, by ixirLimit (pink) and
    /// goldLimit (brown).
    /// </summary>
    Texture cPink;
    Texture cBrown;

    public Font jungle40;

    public AudioSource _clickSound;
    public AudioSource _clickSound2;

    /// <summary>
    /// These display strings come from _IntStringFormat and are rebuilt only when the matching
    /// counter changes.
    /// </summary>
    string _goldCount = string.Empty;
    string _iksirCount = string.Empty;
    string _diamondCount = string.Empty;
    /// <summary>
    /// Holds the last elixir value for which _iksirCount was reloaded from the stored ixir
    /// preference in Update.
    /// </summary>
    int iksirCount = 0;

    int _cupCount = 0;
    string playerName = string.Empty;

    /// <summary>
    /// At 1 the menu is drawn and accepts Escape. The values -6, -9, -99 and -100 mark which kind
    /// of sub-screen is open, and each close handler acts only when it finds its own value.
    /// </summary>
    int _gameState = 1;
    /// <summary>
    /// Holds the rounded realtimeSinceStartup from the previous Update, used to detect a long gap
    /// between frames.
    /// </summary>
    int _playTime = 0;
    int excelable;
    int ulevel;

    GameObject _leagueMenu = null;

    /// <summary>
    /// Shared with other components. At 1000 menu updates and drawing stop, and buttons respond
    /// only while it is zero or above.
    /// </summary>
    [NonSerialized]
    public static int activeState;
    /// <summary>
    /// These live resource counts can be changed directly by other scripts; Update finds changes by
    /// comparing them with the cached copies below.
    /// </summary>
    [NonSerialized]
    public static int ixirCount;
    [NonSerialized]
    public static int goldCount;
    [NonSerialized]
    public static int diamondCount;
    [NonSerialized]
    public static int bulletCount;
    /// <summary>
    /// Copies of the static counts as last applied. A mismatch triggers relabelling, and for
    /// bullets a save.
    /// </summary>
    int goldc;
    int ixirc;
    int diac;
    int bulc;

    /// <summary>
    /// Badge counts; a badge is drawn only while its count is above zero.
    /// </summary>
    int messCount;
    int shopCount;
    int avatCount;

    /// <summary>
    /// A limit is the fill texture's offset inside its bar group: 0 shows the bar full, and the
    /// full bar width shows it empty. savetime counts frames so reachability is rechecked every 30.
    /// </summary>
    int ixirLimit;
    int goldLimit;
    int savetime;

    /// <summary>
    /// _buttonId is the button whose press animation is running, or 0 for none. _direction is 1
    /// while the button shrinks and -1 while it grows back, and _buttonXY is the current offset,
    /// from 0 down to -8.
    /// </summary>
    int _buttonId = 0;
    int _direction = 1;
    int _buttonXY;
    int _waittime;

    /// <summary>
    /// Per-button size offsets used by the OnGUI rects. i1xy to i3xy hold the negated offset, so
    /// the plus icons grow instead of shrink.
    /// </summary>
    int _but1XY;
    int _but2XY;
    int _but3XY;
    int _but4XY;
    int _but5XY;
    int _but6XY;
    int _but7XY;
    int _but8XY;
    int _but9XY;
    int i1xy;
    int i2xy;
    int i3xy;
    /// <summary>
    /// Set to 1 after a passing connection check and to -1 otherwise. It stays 0 until the first
    /// check.
    /// </summary>
    int internetState;

    public void Start()
    {
        // Reset to 1 so the menu runs even if an earlier scene left the shared value at 1000.
        activeState = 1;
        // Starts the inactivity reference that Update compares against.
        _playTime = (int)Mathf.Round(Time.realtimeSinceStartup);
        _gameState = 1;

        // RichesSaved reads 0 when the key is missing, which marks a first launch. Starting
        // resources, capacities and badge counts are then written once, and the create-user flow
        // runs instead of the music; CreateUserClosed starts the music later.
        if (PlayerPrefs.GetInt("RichesSaved") == 0)
        {
            PlayerPrefs.SetString("Hunter", SystemInfo.deviceName);
            PlayerPrefs.SetString("cc", "USA");
            PlayerPrefs.SetInt("Golds", 200000);
            PlayerPrefs.SetInt("ixir", 10000);
            PlayerPrefs.SetInt("Diamonds", 500);
            PlayerPrefs.SetInt("Cups", 0);
            PlayerPrefs.SetInt("victory", 0);
            PlayerPrefs.SetInt("excelable", 1);
            PlayerPrefs.SetInt("Ulevel", 1);
            PlayerPrefs.SetInt("OSaved", 1);
            PlayerPrefs.SetInt("gcapacity", 50000);
            PlayerPrefs.SetInt("icapacity", 1000);
            PlayerPrefs.SetInt("shopCount", 4);
            PlayerPrefs.SetInt("avatCount", 4);

            PlayerPrefs.SetInt("RichesSaved", 1);

            CreateUserScreen();
        }
        else
        {
            _bgm.Play();
        }

        // Screens narrower than 1500 pixels get the smaller font. The field is replaced whatever
        // the inspector assigned.
        if (Screen.width < 1500)
            jungle40 = (Font)Resources.Load("fonts/jungle22");
        else
            jungle40 = (Font)Resources.Load("fonts/jungle40");

        // avatCount is read and then overwritten with shopCount, so the avatar badge uses the shop
        // count until SetAvaMesCount reloads it.
        messCount = PlayerPrefs.GetInt("messCount");
        shopCount = PlayerPrefs.GetInt("shopCount");
        avatCount = PlayerPrefs.GetInt("avatCount");
        avatCount = shopCount;

        cPink = (Texture)Resources.Load("shop/pink");
        cBrown = (Texture)Resources.Load("shop/brown");
        // The texture is picked by its number: a shopCount of 4 loads shop/bildirim/4.
        infom1 = (Texture)Resources.Load("shop/bildirim/" + shopCount);
        infom2 = (Texture)Resources.Load("shop/bildirim/" + messCount);
        infom3 = (Texture)Resources.Load("shop/bildirim/" + avatCount);

        goldCount = PlayerPrefs.GetInt("Golds");
        ixirCount = PlayerPrefs.GetInt("ixir");
        diamondCount = PlayerPrefs.GetInt("Diamonds");
        bulletCount = PlayerPrefs.GetInt("Bullet");

        // The caches start equal to the live values, so the first Update finds nothing changed.
        goldc = goldCount;
        ixirc = ixirCount;
        diac = diamondCount;
        bulc = bulletCount;

        _goldCount = _IntStringFormat(goldCount);
        _iksirCount = _IntStringFormat(ixirCount);
        _diamondCount = _IntStringFormat(diamondCount);

        _cupCount = PlayerPrefs.GetInt("Cups");

        playerName = PlayerPrefs.GetString("Hunter");
        excelable = PlayerPrefs.GetInt("excelable");
        ulevel = PlayerPrefs.GetInt("Ulevel");

        // Both limit methods read goldc and ixirc, so they must run after the caches are filled.
        SetIxirLimit();
        SetGoldLimit();

        // A stored 1 for BGM or EFS means that channel is muted. Muting zeroes the volume, so
        // later Play calls still run silently.
        if (PlayerPrefs.GetInt("BGM") == 1) CloseSound(1);
        if (PlayerPrefs.GetInt("EFS") == 1) CloseSound(2);
    }

    public void Update()
    {
        // While a popup holds activeState at 1000, change detection, input and animation are
        // skipped, but the reachability counter at the end still advances.
        if (activeState != 1000)
        {
            // A gold change also rescales the gold bar, because SetGoldLimit reads goldc.
            if (goldc != goldCount)
            {
                goldc = goldCount;
                SetGoldLimit();
                _goldCount = _IntStringFormat(goldc);
            }

            if (ixirc != ixirCount)
            {
                ixirc = ixirCount;
                SetIxirLimit();
                _iksirCount = _IntStringFormat(ixirc);
            }

            if (diac != diamondCount)
            {
                diac = diamondCount;
                _diamondCount = _IntStringFormat(diac);
            }

            // The bullet count is saved as soon as it changes; gold, elixir and diamonds are not
            // saved here.
            if (bulc != bulletCount)
            {
                bulc = bulletCount;
                PlayerPrefs.SetInt("Bullet", bulc);
            }

            // When the static elixir count differs from iksirCount, the label is rebuilt from the
            // stored ixir preference rather than from the live value.
            if (ixirCount != iksirCount)
            {
                _iksirCount = _IntStringFormat(PlayerPrefs.GetInt("ixir"));
                iksirCount = ixirCount;
            }

            // Now is compared with the time kept from the previous frame, which is refreshed on
            // every other frame. LoginScene therefore loads only when more than 180 seconds pass
            // between two Update calls: a gap from 1000 to 1181 seconds gives 1181 > 1180.
            if (Mathf.Round(Time.realtimeSinceStartup) > _playTime + 180)
            {
                Application.LoadLevel("LoginScene");
            }
            else
            {
                _playTime = (int)Mathf.Round(Time.realtimeSinceStartup);
            }

            // Press animation: _buttonXY steps by 2 per frame, -2, -4, -6, -8, then flips
            // direction and climbs -6, -4, -2, 0. The button's action fires on the eighth frame
            // after the press, when the offset is back at 0.
            if (_buttonId > 0)
            {
                if (_direction == 1)
                {
                    if (_buttonXY > -8) _buttonXY -= 2;
                    if (_buttonXY == -8) _direction = -1;
                }
                else if (_direction == -1)
                {
                    if (_buttonXY < 0) _buttonXY += 2;
                }

                // Each case copies the offset to its own button's field, so OnGUI resizes only
                // that button.
                switch (_buttonId)
                {
                    case 1:
                        _but1XY = _buttonXY;
                        if (_buttonXY == 0) _SetStoreOpen();
                        break;
                    case 2:
                        _but2XY = _buttonXY;
                        if (_buttonXY == 0) SetSettingsOpen();
                        break;
                    case 3:
                        _but3XY = _buttonXY;
                        if (_buttonXY == 0) SetMessagesOpen();
                        break;
                    case 4:
                        _but4XY = _buttonXY;
                        if (_buttonXY == 0)
                        {
                            // Duel checks run in order. With no connection, info -99 shows; under
                            // 500 elixir, info 1; with no saved gun code, info 2. With no bullets,
                            // bullets are set to 10 if gold is under 1000 and diamonds under 19,
                            // otherwise info 3 shows. The duel starts only when every check
                            // passes.
                            if (internetState != 1) SetInfoOpen(-99);
                            else if (ixirCount < 500) SetInfoOpen(1);
                            else if (PlayerPrefs.GetInt("GunCode") < 1) SetInfoOpen(2);
                            else if (PlayerPrefs.GetInt("Bullet") < 1)
                            {
                                if (goldc < 1000 && diac < 19)
                                {
                                    bulletCount = 10;
                                    bulc = bulletCount;
                                    PlayerPrefs.SetInt("Bullet", bulc);
                                }
                                else
                                {
                                    SetInfoOpen(3);
                                }
                            }
                            else
                            {
                                // The duel costs 200 elixir, and the new amount is saved before
                                // the scene load.
                                ixirCount -= 200;
                                PlayerPrefs.SetInt("ixir", ixirCount);
                                PlayerPrefs.SetInt("edu", 1);
                                SendMessage("SetCodes", 3);
                                Caching.CleanCache();
                                Application.LoadLevel("DuelloScene");
                            }
                        }
                        break;
                    case 5:
                        _but5XY = _buttonXY;
                        if (_buttonXY == 0)
                        {
                            // The league button sets -100 here, but SetTopScoreOpen then sets -9,
                            // the value TopScoreClosed checks for.
                            _gameState = -100;
                            GetComponent<Camera>().SendMessage("_CamMoveLock", -9);
                            SetTopScoreOpen();
                        }
                        break;
                    case 6:
                        _but6XY = _buttonXY;
                        if (_buttonXY == 0) _SetDiamondsOpen();
                        break;
                    case 7:
                        _but7XY = _buttonXY;
                        if (_buttonXY == 0) _SetItemsOpen();
                        break;
                    case 8:
                        _but8XY = _buttonXY;
                        break;
                    case 9:
                        _but9XY = _buttonXY;
                        if (_buttonXY == 0) _SetGunsOpen();
                        break;
                    case 21:
                        // The plus buttons negate the offset, so the icon grows by up to 8 pixels
                        // during the animation.
                        i1xy = -_buttonXY;
                        if (_buttonXY == 0) _SetDiamondsOpen();
                        break;
                    case 22:
                        i2xy = -_buttonXY;
                        if (_buttonXY == 0) _SetDiamondsOpen();
                        break;
                    case 23:
                        i3xy = -_buttonXY;
                        if (_buttonXY == 0) SetBulletsOpen();
                        break;
                }

                // Once the grow-back reaches 0, the animation state is cleared for the next press.
                if (_direction == -1 && _buttonXY == 0)
                {
                    _direction = 1;
                    _buttonId = 0;
                }
            }

            // Escape counts only while no sub-screen has set _gameState negative. It suspends the
            // menu with activeState 1000 and asks SetPopupWindow for popup 0.
            if (_gameState >= 0 && Input.GetKeyDown(KeyCode.Escape))
            {
                activeState = 1000;
                gameObject.SendMessage("SetPopupWindow", 0);
            }
        }

        // Runs even while the menu is suspended, so reachability keeps being refreshed.
        savetime++;
        if (savetime % 30 == 0)
        {
            SetInternetState();
        }
    }

    /// <summary>
    /// internetState is set from the device reachability flag. When the device reports reachable, a
    /// WWW request is built and disposed at once, and only an exception during that step counts as
    /// offline.
    /// </summary>
    void SetInternetState()
    {
        if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable)
        {
            internetState = -1;
        }
        else
        {
            try
            {
                WWW _www = new WWW("http://www.google.com");
                _www.Dispose();
                internetState = 1;
            }
            catch (Exception)
            {
                internetState = -1;
            }
        }
    }

    public void OnGUI()
    {
        // Draws only while the menu is active and no sub-screen is open. Button backgrounds are
        // cleared so only the textures underneath show, and every size is taken from Screen.width,
        // so the layout scales with resolution.
        if (activeState != 1000 && _gameState == 1)
        {
            GUI.skin.button.normal.background = null;
            GUI.skin.button.hover.background = null;
            GUI.skin.button.active.background = null;
            GUI.skin.label.font = jungle40;

            // Each icon rect grows by its offset and shifts by half of it, so it shrinks about its
            // centre. At width 1200 the shop icon is 100 pixels square; at offset -8 it is 92
            // pixels, with x = 75 - 50 + 4 = 29.
            GUI.DrawTexture(new Rect(Screen.width / 16 - Screen.width / 12 / 2 - _but1XY / 2, Screen.height - Screen.width / 40 - Screen.width / 12 - _but1XY / 2,
                Screen.width / 12 + _but1XY, Screen.width / 12 + _but1XY), _shop);
            // The badge sits at the icon's top right and shows only while shopCount is positive;
            // _SetStoreOpen sets it to 0.
            if (shopCount > 0)
                GUI.DrawTexture(new Rect(Screen.width / 12 + _but1XY / 2, Screen.height - Screen.width / 12 - Screen.width / 30 - _but1XY / 2, Screen.width / 32, Screen.width / 32), infom1);

            // The button uses the same rect as its icon and ignores clicks while activeState is
            // negative. A click only starts the animation; the store opens later from Update.
            if (activeState >= 0 && GUI.Button(new Rect(Screen.width / 16 - Screen.width / 12 / 2 - _but1XY / 2, Screen.height - Screen.width / 40 - Screen.width / 12 - _but1XY / 2,
                Screen.width / 12 + _but1XY, Screen.width / 12 + _but1XY), string.Empty))
            {
                _buttonId = 1; _clickSound.Play();
            }

            // Settings, messages and shop are stacked in the left column, each raised by a
            // different fraction of the width.
            GUI.DrawTexture(new Rect(Screen.width / 16 - Screen.width / 16 / 2 - _but2XY / 2, Screen.height - Screen.width / 10 - Screen.width / 40 - Screen.width / 16 - _but2XY / 2,
                Screen.width / 16 + _but2XY, Screen.width / 16 + _but2XY), _setting);

            if (activeState >= 0 && GUI.Button(new Rect(Screen.width / 16 - Screen.width / 16 / 2 - _but2XY / 2, Screen.height - Screen.width / 10 - Screen.width / 40 - Screen.width / 16 - _but2XY / 2,
                Screen.width / 16 + _but2XY, Screen.width / 16 + _but2XY), string.Empty))
            {
                _buttonId = 2; _clickSound.Play();
            }

            GUI.DrawTexture(new Rect(Screen.width / 16 - Screen.width / 16 / 2 - _but3XY / 2, Screen.height - Screen.width / 6 - Screen.width / 40 - Screen.width / 16 - _but3XY / 2,
                Screen.width / 16 + _but3XY, Screen.width / 16 + _but3XY), _message);

            if (messCount > 0)
                GUI.DrawTexture(new Rect(Screen.width / 16 + _but3XY / 2, Screen.height - Screen.width / 4 - Screen.width / 64 - _but3XY / 2, Screen.width / 32, Screen.width / 32), infom2);

            if (activeState >= 0 && GUI.Button(new Rect(Screen.width / 16 - Screen.width / 16 / 2 - _but3XY / 2, Screen.height - Screen.width / 6 - Screen.width / 40 - Screen.width / 16 - _but3XY / 2,
                Screen.width / 16 + _but3XY, Screen.width / 16 + _but3XY), string.Empty))
            {
                _buttonId = 3; _clickSound.Play();
            }

            // The right column holds the guns, items and league buttons above the larger duel
            // button.
            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 16 - Screen.width / 16 / 2 - _but9XY / 2, Screen.height - Screen.width / 8 - Screen.width / 40 - Screen.width / 16 - _but9XY / 2,
                Screen.width / 16 + _but9XY, Screen.width / 16 + _but9XY), _rifle);

            if (activeState >= 0 && GUI.Button(new Rect(Screen.width - Screen.width / 16 - Screen.width / 16 / 2 - _but9XY / 2, Screen.height - Screen.width / 8 - Screen.width / 40 - Screen.width / 16 - _but9XY / 2,
                Screen.width / 16 + _but9XY, Screen.width / 16 + _but9XY), string.Empty))
            {
                _buttonId = 9; _clickSound.Play();
            }

            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 16 - Screen.width / 16 / 2 - _but7XY / 2, Screen.height - Screen.width / 5 - Screen.width / 40 - Screen.width / 16 - _but7XY / 2,
                Screen.width / 16 + _but7XY, Screen.width / 16 + _but7XY), _magic);

            if (activeState >= 0 && GUI.Button(new Rect(Screen.width - Screen.width / 16 - Screen.width / 16 / 2 - _but7XY / 2, Screen.height - Screen.width / 5 - Screen.width / 40 - Screen.width / 16 - _but7XY / 2,
                Screen.width / 16 + _but7XY, Screen.width / 16 + _but7XY), string.Empty))
            {
                _buttonId = 7; _clickSound.Play();
            }

            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 16 - Screen.width / 16 / 2 - _but5XY / 2, Screen.height - Screen.width / 32 * 9 - Screen.width / 40 - Screen.width / 16 - _but5XY / 2,
                Screen.width / 16 + _but5XY, Screen.width / 16 + _but5XY), _league);

            if (activeState >= 0 && GUI.Button(new Rect(Screen.width - Screen.width / 16 - Screen.width / 16 / 2 - _but5XY / 2, Screen.height - Screen.width / 32 * 9 - Screen.width / 40 - Screen.width / 16 - _but5XY / 2,
                Screen.width / 16 + _but5XY, Screen.width / 16 + _but5XY), string.Empty))
            {
                _buttonId = 5; _clickSound.Play();
            }

            // The duel icon is the largest, one tenth of the width, and is anchored at the bottom
            // right.
            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 16 - Screen.width / 8 / 2 - _but4XY / 2, Screen.height - Screen.width / 40 - Screen.width / 10 - _but4XY / 2,
                Screen.width / 10 + _but4XY, Screen.width / 10 + _but4XY), _duello);

            if (activeState >= 0 && GUI.Button(new Rect(Screen.width - Screen.width / 16 - Screen.width / 8 / 2 - _but4XY / 2, Screen.height - Screen.width / 40 - Screen.width / 10 - _but4XY / 2,
                Screen.width / 10 + _but4XY, Screen.width / 10 + _but4XY), string.Empty))
            {
                _buttonId = 4; _clickSound.Play();
            }

            // Right alignment keeps the resource numbers flush against their icons.
            GUI.skin.label.alignment = TextAnchor.MiddleRight;

            // The group clips the bar. The fill is shifted right by goldLimit, so only the stored
            // fraction of the capacity stays visible.
            GUI.BeginGroup(new Rect(Screen.width - Screen.width / 32 * 5 - Screen.width / 64 - Screen.width / 64, Screen.width / 32 - 1, Screen.width / 8 + Screen.width / 128 + Screen.width / 256, Screen.width / 32 + 1));
            GUI.DrawTexture(new Rect(goldLimit, 0, Screen.width / 8 + Screen.width / 128 + Screen.width / 256, Screen.width / 32 + 1), cBrown);
            GUI.EndGroup();

            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 11 * 2 - Screen.width / 64, Screen.width / 64, Screen.width / 11 * 2, Screen.width / 16), _gold);
            GUI.skin.label.normal.textColor = Color.black;
            // Each label is drawn twice, first black and offset by 2 pixels, then white on top,
            // which gives a drop shadow.
            GUI.Label(new Rect(Screen.width - Screen.width / 4 - Screen.width / 16 + 2, Screen.width / 64 + 4, Screen.width / 4, Screen.width / 16), string.Empty + _goldCount);
            GUI.skin.label.normal.textColor = Color.white;
            GUI.Label(new Rect(Screen.width - Screen.width / 4 - Screen.width / 16, Screen.width / 64 + 2, Screen.width / 4, Screen.width / 16), string.Empty + _goldCount);


            // The icon grows with i1xy, but its button keeps the unanimated rect.
            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 6 - Screen.width / 32 - i1xy / 2, Screen.width / 34 + 1 - i1xy / 2,
                Screen.width / 30 + i1xy, Screen.width / 30 + i1xy), _addTexture);


            if (activeState >= 0 && GUI.Button(new Rect(Screen.width - Screen.width / 6 - Screen.width / 32, Screen.width / 34 + 1, Screen.width / 30, Screen.width / 30), string.Empty))
            {
                _buttonId = 21; _clickSound.Play();
            }


            // The elixir bar uses the same clipping as the gold bar, one row lower and offset by
            // ixirLimit.
            GUI.BeginGroup(new Rect(Screen.width - Screen.width / 32 * 5 - Screen.width / 64 - Screen.width / 64, Screen.width / 14 + Screen.width / 64 - 1, Screen.width / 8 + Screen.width / 128 + Screen.width / 256, Screen.width / 32 + 1));
            GUI.DrawTexture(new Rect(ixirLimit, 0, Screen.width / 8 + Screen.width / 128 + Screen.width / 256, Screen.width / 32 + 1), cPink);
            GUI.EndGroup();

            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 11 * 2 - Screen.width / 64, Screen.width / 14, Screen.width / 11 * 2, Screen.width / 16), _eliksir);
            GUI.skin.label.normal.textColor = Color.black;
            GUI.Label(new Rect(Screen.width - Screen.width / 4 - Screen.width / 16 + 2, Screen.width / 14 + 4, Screen.width / 4, Screen.width / 16), string.Empty + _iksirCount);
            GUI.skin.label.normal.textColor = Color.white;
            GUI.Label(new Rect(Screen.width - Screen.width / 4 - Screen.width / 16, Screen.width / 14 + 2, Screen.width / 4, Screen.width / 16), string.Empty + _iksirCount);

            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 6 - Screen.width / 32 - i2xy / 2, Screen.width / 12 + 3 - i2xy / 2,
                Screen.width / 30 + i2xy, Screen.width / 30 + i2xy), _addTexture);

            if (activeState >= 0 && GUI.Button(new Rect(Screen.width - Screen.width / 6 - Screen.width / 32, Screen.width / 12 + 3, Screen.width / 30, Screen.width / 30), string.Empty))
            {
                _buttonId = 22; _clickSound.Play();
            }

            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 13 * 2 - Screen.width / 64, Screen.width / 14 + Screen.width / 16, Screen.width / 13 * 2, Screen.width / 18), bulleticon);
            GUI.skin.label.normal.textColor = Color.black;
            // The bullet count is shown from bulc as a plain number, without digit grouping.
            GUI.Label(new Rect(Screen.width - Screen.width / 12 - Screen.width / 24 + 2, Screen.width / 14 + Screen.width / 16 + 1, Screen.width / 16, Screen.width / 18), string.Empty + bulc);
            GUI.skin.label.normal.textColor = Color.white;
            GUI.Label(new Rect(Screen.width - Screen.width / 12 - Screen.width / 24, Screen.width / 14 + Screen.width / 16 - 1, Screen.width / 16, Screen.width / 18), string.Empty + bulc);


            GUI.DrawTexture(new Rect(Screen.width - Screen.width / 6 + Screen.width / 128 - i3xy / 2, Screen.width / 12 + Screen.width / 16 - 2 - i3xy / 2,
                 Screen.width / 30 + i3xy, Screen.width / 30 + i3xy), _addTexture);

            if (activeState >= 0 && GUI.Button(new Rect(Screen.width - Screen.width / 6 + Screen.width / 128, Screen.width / 12 + Screen.width / 16, Screen.width / 30, Screen.width / 30), string.Empty))
            {
                _buttonId = 23; _clickSound.Play();
            }

            // The diamond counter sits near the top centre, using the grouped string.
            GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 12 - Screen.width / 64, Screen.width / 64, Screen.width / 11 * 2, Screen.width / 16), _diamond);
            GUI.skin.label.normal.textColor = Color.black;
            GUI.Label(new Rect(Screen.width / 2 - Screen.width / 7 + 2, Screen.width / 72 + 4, Screen.width / 4, Screen.width / 16), string.Empty + _diamondCount);
            GUI.skin.label.normal.textColor = Color.white;
            GUI.Label(new Rect(Screen.width / 2 - Screen.width / 7, Screen.width / 72 + 2, Screen.width / 4, Screen.width / 16), string.Empty + _diamondCount);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;

            // The cups and experience rows on the left are left-aligned beside their icons.
            GUI.DrawTexture(new Rect(Screen.width / 64, Screen.width / 64, Screen.width / 13 * 2, Screen.width / 20), _cupes);
            GUI.skin.label.normal.textColor = Color.black;
            GUI.Label(new Rect(Screen.width / 10 + 2, Screen.width / 70 + 4, Screen.width / 6, Screen.width / 20), string.Empty + _cupCount);
            GUI.skin.label.normal.textColor = Color.white;
            GUI.Label(new Rect(Screen.width / 10, Screen.width / 70 + 2, Screen.width / 6, Screen.width / 20), string.Empty + _cupCount);

            GUI.DrawTexture(new Rect(Screen.width / 64, Screen.width / 16 + Screen.width / 64, Screen.width / 13 * 2, Screen.width / 20), exper);
            GUI.skin.label.normal.textColor = Color.black;
            GUI.Label(new Rect(Screen.width / 10 + 2, Screen.width / 16 + Screen.width / 70 + 4, Screen.width / 6, Screen.width / 20), string.Empty + excelable);
            GUI.skin.label.normal.textColor = Color.white;
            GUI.Label(new Rect(Screen.width / 10, Screen.width / 16 + Screen.width / 70 + 2, Screen.width / 6, Screen.width / 20), string.Empty + excelable);

            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            // The level number is centred over the left edge of the experience row.
            GUI.Label(new Rect(Screen.width / 128 + 4, Screen.width / 16 + Screen.width / 80 - 2, Screen.width / 16, Screen.width / 16), string.Empty + ulevel);

            GUI.skin.label.font = jungle40;
            GUI.skin.label.normal.textColor = Color.black;
            // The player name shows at most 8 characters once CreateUserClosed has trimmed it.
            GUI.Label(new Rect(Screen.width / 16 - Screen.width / 14 + 2, Screen.width / 8 + Screen.width / 32 + 2, Screen.width / 6, Screen.width / 12), playerName);
            GUI.skin.label.normal.textColor = Color.white;
            GUI.Label(new Rect(Screen.width / 16 - Screen.width / 14, Screen.width / 8 + Screen.width / 32, Screen.width / 6, Screen.width / 12), playerName);

            // The avatar is drawn with _but8XY, but no button for it is drawn here.
            GUI.DrawTexture(new Rect(Screen.width / 16 - Screen.width / 24 - _but8XY / 2,
                Screen.width / 3 - Screen.width / 8 - _but8XY / 2, Screen.width / 12 + _but8XY, Screen.width / 12 + _but8XY), _avatar);

            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        }
    }

    /// <summary>
    /// Digits are grouped in threes with spaces between. For 1234567 the length is 7, total is 2
    /// and the leading length is 1, giving "1 234 567". For 200000 the leading part is empty, the
    /// loop builds " 200 000", and TrimStart drops the first space.
    /// </summary>
    string _IntStringFormat(int _number)
    {
        string _str = string.Empty;
        string _longStr = string.Empty + _number;
        int total = _longStr.Length / 3;
        int firstNumbersLength = _longStr.Length - (3 * total);

        _str = string.Empty + _longStr.Substring(0, firstNumbersLength);
        for (int i = 0; i < total; i++)
        {
            _str = _str + (" " + _longStr.Substring(firstNumbersLength + (i * 3), 3));
        }

        return _str.TrimStart();
    }

    /// <summary>
    /// Lets other components set the menu state directly; only 1 makes OnGUI draw the menu.
    /// </summary>
    public void SetGameState(int _state)
    {
        _gameState = _state;
    }

    public void _SetStoreOpen()
    {
        // -100 is the store's own state, so only _SetStoreBack can close it.
        _gameState = -100;
        GetComponent<Camera>().SendMessage("_CamMoveLock", -9);
        GetComponent<Camera>().gameObject.AddComponent("_StoreScene");
        _bgm.Stop();
        // Only the in-memory badge count is cleared. The stored shopCount is unchanged, so Start
        // shows the badge again next time.
        shopCount = 0;
        // When the education preference is 0, the main camera is also sent SetDrawState 900.
        if (PlayerPrefs.GetInt("education") == 0)
        {
            Camera.main.SendMessage("SetDrawState", 900);
        }
    }

    public void _SetStoreBack(int _state)
    {
        // Acts only while the store state -100 is set, so a stray or repeated call does nothing.
        // The state passed in becomes _gameState.
        if (_gameState == -100)
        {
            _gameState = _state;
            SendMessage("_CamMoveLock", 1);
            UnityEngine.Object.Destroy(GetComponent<Camera>().gameObject.GetComponent("_StoreScene"));
            _bgm.Play();
        }
    }

    public void CloseSound(int type)
    {
        // Type 1 mutes the music; any other value mutes both click sources.
        if (type == 1)
        {
            _bgm.volume = 0;
        }
        else
        {
            _clickSound.volume = 0;
            _clickSound2.volume = 0;
        }
    }

    /// <summary>
    /// Volume comes back to 0.1 rather than to any earlier level.
    /// </summary>
    public void OpenSound(int type)
    {
        if (type == 1)
        {
            _bgm.volume = 0.1f;
        }
        else
        {
            _clickSound.volume = 0.1f;
            _clickSound2.volume = 0.1f;
        }
    }

    public void _PlayButtonSound()
    {
        _clickSound.Play();
    }

    public void _SetDiamondsOpen()
    {
        // -6 is shared with the items store. _SetDiamondBack and _SetItemsBack each accept it and
        // destroy only their own component.
        _gameState = -6;
        GetComponent<Camera>().SendMessage("_CamMoveLock", -9);
        GetComponent<Camera>().gameObject.AddComponent("_DimaondScreen");
    }

    public void _SetDiamondBack(int _state)
    {
        // The _state argument is ignored; the menu always returns to 1.
        if (_gameState == -6)
        {
            _gameState = 1;
            UnityEngine.Object.Destroy(GetComponent<Camera>().gameObject.GetComponent("_DimaondScreen"));
            SendMessage("_CamMoveLock", 1);
        }
    }

    public void _SetItemsOpen()
    {
        _gameState = -6;
        GetComponent<Camera>().SendMessage("_CamMoveLock", -9);
        GetComponent<Camera>().gameObject.AddComponent("_ItemsStore");
    }

    public void _SetItemsBack(int _state)
    {
        if (_gameState == -6)
        {
            _gameState = 1;
            UnityEngine.Object.Destroy(GetComponent<Camera>().gameObject.GetComponent("_ItemsStore"));
            SendMessage("_CamMoveLock", 1);
        }
    }

    public void _SetGunsOpen()
    {
        // -9 is shared by the gun, bullet, settings, message, info, create-user and top-score
        // screens, and each close handler checks only for -9.
        _gameState = -9;
        GetComponent<Camera>().SendMessage("_CamMoveLock", -9);
        GetComponent<Camera>().gameObject.AddComponent("_GunStore");
    }

    public void SetBulletsOpen()
    {
        _gameState = -9;
        GetComponent<Camera>().SendMessage("_CamMoveLock", -9);
        GetComponent<Camera>().gameObject.AddComponent("_BulletStore");
    }

    public void SetSettingsOpen()
    {
        _gameState = -9;
        GetComponent<Camera>().SendMessage("_CamMoveLock", -9);
        GetComponent<Camera>().gameObject.AddComponent("SettingScreen");
    }

    public void SetMessagesOpen()
    {
        _gameState = -9;
        GetComponent<Camera>().SendMessage("_CamMoveLock", -9);
        GetComponent<Camera>().gameObject.AddComponent("MessageScreen");
    }

    public void _SetBulletsBack(int _state)
    {
        if (_gameState == -9)
        {
            _gameState = 1;
            UnityEngine.Object.Destroy(GetComponent<Camera>().gameObject.GetComponent("_BulletStore"));
            SendMessage("_CamMoveLock", 1);
        }
    }

    public void _SetGunBack(int _state)
    {
        if (_gameState == -9)
        {
            _gameState = 1;
            UnityEngine.Object.Destroy(GetComponent<Camera>().gameObject.GetComponent("_GunStore"));
            SendMessage("_CamMoveLock", 1);
        }
    }

    public void _SetTalkingState(int _type)
    {
        // The type argument is ignored; this always opens the store.
        _SetStoreOpen();
    }

    public void SettingClosed()
    {
        if (_gameState == -9)
        {
            _gameState = 1;
            UnityEngine.Object.Destroy(GetComponent<Camera>().gameObject.GetComponent("SettingScreen"));
            SendMessage("_CamMoveLock", 1);
        }
    }

    public void MessagesClosed()
    {
        if (_gameState == -9)
        {
            _gameState = 1;
            UnityEngine.Object.Destroy(GetComponent<Camera>().gameObject.GetComponent("MessageScreen"));
            SendMessage("_CamMoveLock", 1);
        }
    }

    /// <summary>
    /// InfoScreen is added before SetText is sent, so the new component exists to receive the type.
    /// Type -99 means no connection.
    /// </summary>
    public void SetInfoOpen(int type)
    {
        _gameState = -9;
        SendMessage("_CamMoveLock", -9);
        gameObject.AddComponent("InfoScreen");
        SendMessage("SetText", type);
    }

    public void InfoClosed()
    {
        // When the -99 state from CreateUserScreen is set, closing the info screen quits the
        // application instead of returning to the menu.
        if (_gameState == -9)
        {
            _gameState = 1;
            UnityEngine.Object.Destroy(GetComponent<Camera>().gameObject.GetComponent("InfoScreen"));
            SendMessage("_CamMoveLock", 1);
        }
        else if (_gameState == -99) Application.Quit();
    }

    public void CreateUserScreen()
    {
        // Reachability is checked right away, because on first launch no Update has run the check
        // yet.
        SetInternetState();
        print("internetState = " + internetState);
        if (internetState != 1)
        {
            // Offline on first launch, -99 is set so that InfoClosed quits. When online,
            // CreateUserScreen opens under -9.
            _gameState = -99;
            SendMessage("_CamMoveLock", -9);
            gameObject.AddComponent("InfoScreen");
            SendMessage("SetText", -99);
        }
        else
        {
            _gameState = -9;
            SendMessage("_CamMoveLock", -9);
            gameObject.AddComponent("CreateUserScreen");
        }
    }

    public void CreateUserClosed()
    {
        if (_gameState == -9)
        {
            _gameState = 1;
            // Reloads the name that the create-user screen stored under Hunter.
            playerName = PlayerPrefs.GetString("Hunter");
            UnityEngine.Object.Destroy(gameObject.GetComponent("CreateUserScreen"));
            // Only the displayed name is shortened; the stored Hunter string keeps its full
            // length.
            if (playerName.Length > 8) playerName = playerName.Substring(0, 8);
            // Music starts here because Start skipped it on first launch.
            _bgm.Play();
        }
    }

    public void SetTopScoreOpen()
    {
        _gameState = -9;
        SendMessage("_CamMoveLock", -9);
        gameObject.AddComponent("TopScoreScreen");
    }

    public void TopScoreClosed()
    {
        if (_gameState == -9)
        {
            _gameState = 1;
            UnityEngine.Object.Destroy(gameObject.GetComponent("TopScoreScreen"));
            SendMessage("_CamMoveLock", 1);
        }
    }

    public void SetIxirLimit()
    {
        // The bar width at 1280 pixels is 160 + 10 + 5 = 175. With capacity 1000 and 500 elixir,
        // limit is 87, so the fill shifts 88 pixels and shows half.
        int _width = Screen.width / 8 + Screen.width / 128 + Screen.width / 256;
        int _capacity = PlayerPrefs.GetInt("icapacity");
        // Raising the stored capacity to the current amount makes later calls show the bar full.
        // This call still divides by the old capacity, so the offset goes negative and is clamped
        // to 0.
        if (ixirc > _capacity) PlayerPrefs.SetInt("icapacity", ixirc);
        int limit = (ixirc * _width) / _capacity;

        ixirLimit = _width - limit;
        if (ixirLimit < 0) ixirLimit = 0;
    }

    public void SetGoldLimit()
    {
        int _width = Screen.width / 8 + Screen.width / 128 + Screen.width / 256;
        int _capacity = PlayerPrefs.GetInt("gcapacity");
        // Gold capacity is floored at 50000 for this calculation, so a lower stored value never
        // shrinks the scale.
        if (_capacity < 50000) _capacity = 50000;
        if (goldc > _capacity) PlayerPrefs.SetInt("gcapacity", goldc);
        int limit = (goldc * _width) / _capacity;

        goldLimit = _width - limit;
        if (goldLimit < 0) goldLimit = 0;
    }

    public void SetAvaMesCount()
    {
        // avatCount is reloaded from preferences, and the badge texture is swapped only for a
        // positive count, so a zero keeps the previous texture.
        avatCount = PlayerPrefs.GetInt("avatCount");
        if (avatCount > 0)
            infom3 = (Texture)Resources.Load("shop/bildirim/" + avatCount);
    }
}
