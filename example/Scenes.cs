// The scenes and prefabs that the scripts load by name, built in code (no engine scene files and no
// art here): only the objects, names, tags, components and public fields that the scripts use.
// Textures, fonts and sounds are blank placeholders.
using System;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["LoginScene"] = LoginScene;
		Engine.scenes["MainScreen"] = MainScreen;
	}

	static GameObject Obj(string name, Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>Fills a script's empty public texture, font and sound fields with placeholders.</summary>
	static T Wire<T>(T script, string folder) where T : Component
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(script) != null) continue;
			if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(script, Resources.Load(folder + "/" + f.Name, typeof(Texture2D)));
			else if (f.FieldType == typeof(Font)) f.SetValue(script, Resources.Load("fonts/" + f.Name, typeof(Font)));
			else if (f.FieldType == typeof(AudioSource)) f.SetValue(script, script.gameObject.AddComponent<AudioSource>());
		}
		return script;
	}

	static Camera MainCamera(GameObject go, bool orthographic)
	{
		go.tag = "MainCamera";
		var cam = go.AddComponent<Camera>();
		cam.orthographic = orthographic;
		return cam;
	}

	static void LoginScene()
	{
		var cam = Obj("Main Camera");
		MainCamera(cam, false);
		Wire(cam.AddComponent<LoginScreen>(), "login");
	}

	static void MainScreen()
	{
		var cam = Obj("Main Camera");
		MainCamera(cam, true).orthographicSize = 40f;
		cam.transform.position = new Vector3(-16, 100, -16);
		cam.transform.rotation = Quaternion.Euler(60, 45, 0);

		// The buildings' parent; a grid cell (r, c) lies at (-4.64 + (c - r) * 2.32, 0, 37.9 - (r + c) * 1.45).
		var creator = Obj("creator");
		creator.transform.position = new Vector3(41.6f, 0, 42.6f);
		creator.AddComponent<d>();

		var menu = Wire(cam.AddComponent<_ScreenMenu>(), "menu");
		menu._bgm.loop = true;
		var touch = Wire(cam.AddComponent<_TouchStates>(), "menu");
		touch._creator = creator.transform;
		cam.AddComponent<_GridControll>()._creator = creator.transform;
		Wire(cam.AddComponent<_ObjectInfoBar>(), "Menu_Images");
		cam.AddComponent<PopupScreen>();
		cam.AddComponent<Talkings>();
		cam.AddComponent<AdmobAd>();
		cam.AddComponent<FPS>().textStyle = new GUIStyle();

		// The ground under the village, for the screen-corner rays that let the camera pan.
		var terrain = Obj("terrain");
		var ground = Obj("ground", terrain.transform, "ground");
		ground.transform.localPosition = new Vector3(25, -0.5f, 25);
		ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);

		Building("Hunter Shack", creator.transform, 13, 13, 5).AddComponent<HunterShack>();
		Building("Armory", creator.transform, 18, 13, 4).AddComponent<Armory>();

		BuildingPrefab("objects/minezone", 3, typeof(MineZone), "_iksir", typeof(_AnimLoop), "sources/mine/1/");
		BuildingPrefab("objects/drawwells", 3, typeof(DrawWells), "_iksir", typeof(_WaterFallAnim), null);
		BuildingPrefab("objects/plant", 2, typeof(Plants), "_tomato", typeof(_PlantLoop), "sources/plant/1/");
		BuildingPrefab("objects/garden", 2, typeof(Garden), null, null, null);
		BuildingPrefab("objects/windmell", 3, typeof(WindMell), "_iksir", typeof(WindAnim), null);

		Engine.Prefab("objects/balloon", () =>
		{
			var balloon = Obj("balloon");
			balloon.AddComponent<Renderer>();
			var text = Obj("text", Obj("talking", balloon.transform).transform);
			text.AddComponent<TextMesh>();
			text.AddComponent<_TalkText>();
			return balloon;
		});
		Engine.Prefab("objects/eduar", () =>
		{
			var eduar = Obj("eduar");
			eduar.AddComponent<Renderer>();
			return eduar;
		});
	}

	/// <summary>A building as its classes find it: a root tagged _unmovable with an animation, and
	/// the children own, _collider (with mover), _arrows and _black.</summary>
	static GameObject Building(string name, Transform parent, int row, int col, int cells)
	{
		var root = Obj(name, parent, "_unmovable");
		root.transform.localPosition = new Vector3(-4.64f + (col - row) * 2.32f, 0, 37.9f - (row + col) * 1.45f);
		root.AddComponent<Animation>();
		Obj("own", root.transform).AddComponent<Renderer>();
		var collider = Obj("_collider", root.transform);
		var box = collider.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(cells * 1.6f, 2, cells * 1.6f);
		var mover = Obj("mover", collider.transform);
		mover.transform.localPosition = new Vector3(0, 0, -4);
		mover.AddComponent<BoxCollider>().enabled = false;
		Obj("_arrows", root.transform).AddComponent<Renderer>().enabled = false;
		Obj("_black", root.transform).AddComponent<Renderer>().enabled = false;
		return root;
	}

	static void BuildingPrefab(string path, int cells, Type building, string producer, Type animation, string frames)
	{
		Engine.Prefab(path, () =>
		{
			GameObject root = Building(path.Substring(path.IndexOf('/') + 1), null, 0, 0, cells);
			root.transform.localPosition = Vector3.zero;
			if (building != null) root.AddComponent(building);
			Transform own = root.transform.Find("own");
			if (animation != null)
			{
				var anim = own.gameObject.AddComponent(animation);
				if (frames != null)
					animation.GetField("_sequences").SetValue(anim, new[] { (Texture)Resources.Load(frames + "0"), (Texture)Resources.Load(frames + "1") });
			}
			if (producer != null)
			{
				// The elixir bubble over the building, shown when a round of elixir is ready.
				var elixir = Obj(producer, root.transform);
				var bubble = Obj("bubble", elixir.transform, "elixircollect");
				bubble.transform.localPosition = new Vector3(0, 6, 0);
				bubble.AddComponent<Renderer>();
				bubble.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
				elixir.AddComponent<_ElixirCollect>();
			}
			return root;
		});
	}
}
