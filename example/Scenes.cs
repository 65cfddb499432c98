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
		Engine.scenes["DuelloScene"] = DuelloScene;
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

		// The buildings' parent, turned half round so that a building's steps along its local x and
		// z go toward the finger; a grid cell (r, c) lies at (-4.64 + (c - r) * 2.32, 0,
		// 37.9 - (r + c) * 1.45) in its local space, the grid's centre at (36.96, 0, 38.45).
		var creator = Obj("creator");
		creator.transform.position = new Vector3(32.32f, 0, 34.3f);
		creator.transform.rotation = Quaternion.Euler(0, 180, 0);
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

	static Texture2D[] Frames(string folder, int count)
	{
		var frames = new Texture2D[count];
		for (int i = 0; i < count; i++) frames[i] = (Texture2D)Resources.Load(folder + "/" + i, typeof(Texture2D));
		return frames;
	}

	/// <summary>The duel: the mc root with the hunter's camera, the search camera, the network
	/// manager, the platform, the sounds and the sun. The camera looks along +z from the root.</summary>
	static void DuelloScene()
	{
		var mc = Obj("mc", null, "mc");
		mc.AddComponent<Creator>();
		var cam = Obj("Main Camera", mc.transform);
		MainCamera(cam, false);
		cam.transform.localPosition = new Vector3(0, 2, 0);
		var moves = Wire(cam.AddComponent<CameraMoves>(), "DuelloSceneTextures");
		Obj("eye", cam.transform);
		var gun = Obj("gun", cam.transform);
		gun.AddComponent<Renderer>();
		gun.AddComponent<AudioSource>();
		gun.AddComponent<GunShot>().gun = Frames("DuelloSceneTextures/gun", 4);
		foreach (string name in new[] { "iscore", "mscore", "match", "itext", "time" })
		{
			var text = Obj(name, cam.transform, name == "iscore" ? "score" : null);
			text.AddComponent<TextMesh>();
			if (name.EndsWith("score")) text.AddComponent<b>();
			else if (name == "time") text.AddComponent<TimeMesh>();
			else text.AddComponent<c>();
		}
		cam.transform.Find("match").gameObject.AddComponent<MatchControll>();

		var search = Obj("cCamera");
		search.transform.position = new Vector3(0, 50, 0);
		search.AddComponent<Camera>();
		var networking = Wire(search.AddComponent<Networking>(), "DuelloSceneTextures");
		networking.compass = Frames("DuelloSceneTextures/compass", 8);
		var bg = Obj("bg", search.transform);
		bg.transform.localPosition = new Vector3(0, 0, 20);
		bg.AddComponent<ForestZoom>();
		Obj("bg", bg.transform).AddComponent<Renderer>();

		var manager = Obj("networkManager");
		networking.networkManager = manager;
		var connection = manager.AddComponent<BRIDATOPhotonConnection>();
		connection.mController = mc;
		connection.cCamera = search;
		connection.iHunter = Engine.Prefab("DuelloScene/hunter", () => { var h = Obj("hunter"); h.AddComponent<Renderer>(); return h; });
		connection.viewIns = Engine.Prefab("DuelloScene/ViewIns", () => { var v = Obj("ViewIns"); v.AddComponent<ShotContoller>(); return v; });

		var platform = Obj("platform");
		platform.AddComponent<PlatformMoves>();
		for (int i = 1; i <= 4; i++) Obj("katman" + i, platform.transform);
		moves._platform = platform;
		Wire(Obj("sounds").AddComponent<SoundPlay>(), "DuelloScene");
		var sun = Obj("sun");
		sun.AddComponent<Light>();
		sun.AddComponent<SunLight>();

		Engine.Prefab("Aliens/grave", () =>
		{
			var grave = Obj("grave", null, "grave");
			// As tall as the creatures, so the eye's level line of sight (2 units up) meets it.
			var box = grave.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 4, 2);
			box.center = new Vector3(0, 2, 0);
			Obj("mat", grave.transform).AddComponent<Renderer>();
			return grave;
		});
		Engine.Prefab("Aliens/bhole", () =>
		{
			var hole = Obj("bhole");
			hole.AddComponent<Renderer>();
			hole.AddComponent<BulletAnim>()._frames = Frames("Aliens/bhole", 3);
			return hole;
		});
		Creature<Reptile>("reptile", new Vector3(3, 4, 6), new Vector3(0, 0, 30), new Vector3(0, 0, 60));
		Creature<Rhinoceros>("rhinoceros", new Vector3(4, 4, 6), new Vector3(-25, 0, 45), new Vector3(25, 0, 45));
		GameObject dying = Engine.Prefab("Aliens/FBirdDie", () => { var d = Obj("FBirdDie"); d.AddComponent<FBirdDie>(); return d; });
		Creature<FBird>("fbird", new Vector3(3, 2, 3), new Vector3(-30, 1, 20), new Vector3(30, 1, 20), new Vector3(30, 1, 80), new Vector3(-30, 1, 80)).dying = dying;
	}

	/// <summary>A creature prefab: its root and a collider child tagged with its kind, a pivot, and
	/// fixed waypoints (objects of their own, outside the creature) for _way.</summary>
	static T Creature<T>(string kind, Vector3 size, params Vector3[] way) where T : MonoBehaviour
	{
		T script = null;
		Engine.Prefab("Aliens/" + kind, () =>
		{
			var root = Obj(kind, null, kind);
			var body = Obj("body", root.transform, kind);
			var box = body.AddComponent<BoxCollider>();
			box.size = size;
			box.center = new Vector3(0, size.y / 2, 0);
			Obj("pivot", root.transform);
			var waypoints = new Transform[way.Length];
			for (int i = 0; i < way.Length; i++)
			{
				waypoints[i] = Obj(kind + "-way" + i).transform;
				waypoints[i].position = way[i];
			}
			script = root.AddComponent<T>();
			typeof(T).GetField("_way").SetValue(script, waypoints);
			FieldInfo anim = typeof(T).GetField("_anim");
			if (anim != null) anim.SetValue(script, root.AddComponent<Animator>());
			return root;
		});
		return script;
	}

	/// <summary>A building as its classes find it: a root tagged _unmovable with an animation, and
	/// the children own, _collider (with mover), _arrows and _black.</summary>
	static GameObject Building(string name, Transform parent, int row, int col, int cells)
	{
		var root = Obj(name, parent, "_unmovable");
		root.transform.localPosition = new Vector3(-4.64f + (col - row) * 2.32f, 0, 37.9f - (row + col) * 1.45f);
		root.AddComponent<Animation>();
		Obj("own", root.transform).AddComponent<Renderer>();
		// _collider stands facing the camera, a thin board whose local z points at it: its mover
		// waits 4 units behind it and is lifted 4 units in front while a drag lasts, turned so
		// that the drag's scale over x and z widens it on the screen.
		var collider = Obj("_collider", root.transform);
		collider.transform.localRotation = Quaternion.Euler(-60, 45, 0);
		var box = collider.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.5f, 0);
		box.size = new Vector3(cells * 1.6f, cells * 1.6f, 0.2f);
		var mover = Obj("mover", collider.transform);
		mover.transform.localPosition = new Vector3(0, 0, -4);
		mover.transform.localRotation = Quaternion.Euler(-90, 0, 0);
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
