using System;
using UnityEngine;

/// <summary>
/// The scenes, built in code with just the objects, scripts and serialized fields the scripts use.
/// </summary>
public static partial class Scenes
{
	public static void Build(string name)
	{
		switch(name)
		{
		case "Home": Home(); break;
		case "Stat": Stat(); break;
		case "Lobby": Lobby(); break;
		case "Custom": Custom(); break;
		case "Game": Game(); break;
		case "CombatDeck": CombatDeck(); break;
		case "GameCombat": GameCombat(); break;
		default: throw new ArgumentException("no scene " + name);
		}
	}

	/// <summary>
	/// The object at a path such as "Canvas/Top/DownMoney", made with its missing parents.
	/// </summary>
	static GameObject Obj(string path)
	{
		GameObject obj = GameObject.Find("/" + path);
		if(obj != null) return obj;
		int slash = path.LastIndexOf('/');
		obj = new GameObject(path.Substring(slash + 1));
		if(slash > 0) obj.transform.SetParent(Obj(path.Substring(0, slash)).transform);
		return obj;
	}

	static T Add<T>(string path) where T : Component
	{
		return Obj(path).AddComponent<T>();
	}

	/// <summary>
	/// The top-down main camera over x,z that sees size world units up and down from its centre.
	/// </summary>
	static Camera MainCamera(string path, float x, float z, float size)
	{
		GameObject obj = Obj(path);
		obj.tag = "MainCamera";
		obj.transform.position = new Vector3(x, 50f, z);
		Camera camera = obj.AddComponent<Camera>();
		camera.orthographicSize = size;
		return camera;
	}

	/// <summary>
	/// The map ground: a BoxCollider on layer 8.
	/// </summary>
	static void Ground(string path)
	{
		GameObject obj = Obj(path);
		obj.layer = 8;
		BoxCollider box = obj.AddComponent<BoxCollider>();
		box.size = new Vector3(52f, 1f, 80f);
		box.center = new Vector3(0f, -0.5f, 0f);
	}

	/// <summary>
	/// The object at a path, switched off: a popup or mark that its script shows when needed.
	/// </summary>
	static GameObject Hidden(string path)
	{
		GameObject obj = Obj(path);
		obj.SetActive(false);
		return obj;
	}

	/// <summary>
	/// The one-time epic toast (a PopupMessage), hidden until an ad grants the epic.
	/// </summary>
	static GameObject EpicToast(string path)
	{
		Add<PopupMessage>(path)._textObj = Obj(path + "/Text");
		return Hidden(path);
	}

	/// <summary>
	/// The nation flag with its three flags; a change calls onChanged with the nation's index.
	/// </summary>
	static void Flags(string path, UnityEngine.Events.UnityAction<int> onChanged)
	{
		FlagControl flag = Add<FlagControl>(path);
		flag._flags = new[] { Res.GetSprite(Str.USFlagImage), Res.GetSprite(Str.GermanFlagImage), Res.GetSprite(Str.SovietFlagImage) };
		flag._onValueChanged.AddListener(onChanged);
	}

	/// <summary>
	/// A match's camera under the shake, its ground, "GameManager" with its pool and the result
	/// popup, and the FPS overlay.
	/// </summary>
	static void Match()
	{
		Add<CameraShake>("CameraShake");
		MainCamera("CameraShake/Main Camera", 0f, 0f, 42f);
		Ground("Map");
		Add<MyPool>("GameManager");
		Add<GameManager>("GameManager");
		Add<Ricimi.PopupOpener>("GameManager").popupPrefab = ResultPopup();
		Add<FPSDisplay>("FPSDisplay");
	}

	/// <summary>
	/// A prefab of the scene's own (kept by the host across loads) carrying the component T.
	/// </summary>
	static GameObject Prefab<T>(string path) where T : Component
	{
		GameObject prefab;
		if(EngineHost.Prefabs.TryGetValue(path, out prefab)) return prefab;
		prefab = EngineHost.AddPrefab(path);
		prefab.AddComponent<T>();
		return prefab;
	}
}
