using UnityEngine;

/// <summary>
/// The shop: its two categories lead to the buildings store (_ObjectStore) and the accessories
/// store (_AccesoriesStore). A store opens over the shop and sends _SetObjectsBack or
/// _SetAccesoriesBack when it exits; the shop's own exit sends _SetStoreBack(1).
/// </summary>
[System.Serializable]
public class _StoreScene : MonoBehaviour
{
	private Texture _exitTexture;
	private Texture _background;
	private Texture _background2;
	private Texture _caption;
	private Texture _downbar;
	private Texture _but1Tex;
	private Texture _but2Tex;

	/// <summary>
	/// 0 draws the shop, 1 leaves the screen to the store opened over it.
	/// </summary>
	private int _drawState;
	private int mull;

	private int _buttonId;
	private int _direction = 1;
	private int _buttonXY;
	private int _but1XY;
	private int _but2XY;
	private int _but7XY;

	public virtual void Start()
	{
		_background = (Texture)Resources.Load("shop/bg");
		_background2 = (Texture)Resources.Load("shop/bgbw");
		_caption = (Texture)Resources.Load("shop/store/up");
		_downbar = (Texture)Resources.Load("shop/down");
		_exitTexture = (Texture)Resources.Load("exit");
		_but1Tex = (Texture)Resources.Load("shop/store/1");
		_but2Tex = (Texture)Resources.Load("shop/store/2");
		mull = Screen.width / 64 * 15;
	}

	public virtual void Update()
	{
		// Same press animation as the stores: 0 to -6 and back, the action when it is back at 0.
		if (_buttonId > 0)
		{
			switch (_direction)
			{
			case 1:
				if (_buttonXY > -6) _buttonXY -= 2;
				if (_buttonXY == -6) _direction = -1;
				break;
			case -1:
				if (_buttonXY < 0) _buttonXY += 2;
				break;
			}
			switch (_buttonId)
			{
			case 1:
				_but1XY = _buttonXY;
				if (_buttonXY == 0) _OpenStore("_ObjectStore");
				break;
			case 2:
				_but2XY = _buttonXY;
				if (_buttonXY == 0) _OpenStore("_AccesoriesStore");
				break;
			case 7:
				_but7XY = _buttonXY;
				if (_buttonXY == 0) camera.SendMessage("_SetStoreBack", 1);
				break;
			}
			if (_direction == -1 && _buttonXY == 0)
			{
				_direction = 1;
				_buttonId = 0;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (_drawState == 0)
		{
			GUI.skin.button.normal.background = null;
			GUI.skin.button.active.background = null;
			GUI.skin.button.hover.background = null;
			GUI.color = new Color32(255, 255, 255, 255);
			GUI.DrawTexture(new Rect(-8, -8, Screen.width + 16, Screen.height + 16), _background);
			GUI.color = new Color32(255, 255, 255, 100);
			GUI.DrawTexture(new Rect(-8, -8, Screen.width + 16, Screen.height + 16), _background2);
			GUI.color = new Color32(255, 255, 255, 255);

			GUI.DrawTexture(new Rect(Screen.width / 32 * 7 - _but1XY / 2, Screen.height / 2 - mull / 2 - _but1XY / 2, mull + _but1XY, mull + _but1XY), _but1Tex);
			if (GUI.Button(new Rect(Screen.width / 32 * 7, Screen.height / 2 - mull / 2, mull, mull), string.Empty))
			{
				_buttonId = 1;
				SendMessage("_PlayButtonSound");
			}
			GUI.DrawTexture(new Rect(Screen.width / 32 * 18 - _but2XY / 2, Screen.height / 2 - mull / 2 - _but2XY / 2, mull + _but2XY, mull + _but2XY), _but2Tex);
			if (GUI.Button(new Rect(Screen.width / 32 * 18, Screen.height / 2 - mull / 2, mull, mull), string.Empty))
			{
				_buttonId = 2;
				SendMessage("_PlayButtonSound");
			}

			GUI.DrawTexture(new Rect(Screen.width / 16 * 5, -8, Screen.width / 16 * 6, Screen.width / 20), _caption);
			GUI.DrawTexture(new Rect(Screen.width / 4, Screen.height - Screen.width / 20 + 4, Screen.width / 2, Screen.width / 18), _downbar);
			GUI.DrawTexture(new Rect(Screen.width - Screen.width / 14 - _but7XY / 2, Screen.height - Screen.width / 14 - _but7XY / 2, Screen.width / 16 + _but7XY, Screen.width / 16 + _but7XY), _exitTexture);
			if (GUI.Button(new Rect(Screen.width - Screen.width / 14, Screen.height - Screen.width / 14, Screen.width / 16, Screen.width / 16), string.Empty))
			{
				_buttonId = 7;
				SendMessage("_PlayButtonSound");
			}
		}
	}

	private void _OpenStore(string store)
	{
		_drawState = 1;
		camera.gameObject.AddComponent(store);
	}

	public virtual void _SetObjectsBack(int _state)
	{
		Destroy(camera.gameObject.GetComponent("_ObjectStore"));
		_drawState = 0;
	}

	public virtual void _SetAccesoriesBack(int _state)
	{
		Destroy(camera.gameObject.GetComponent("_AccesoriesStore"));
		_drawState = 0;
	}

	/// <summary>
	/// 900 is the guide's "build a building" step: the shop goes straight to the buildings store.
	/// </summary>
	public virtual void SetDrawState(int state)
	{
		if (state == 900) _OpenStore("_ObjectStore");
	}
}
