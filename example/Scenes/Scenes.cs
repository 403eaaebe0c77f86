using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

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
	/// The object at a path such as "Canvas/Top/DownMoney", made with its missing parents; below
	/// the root it is found (or made) under its parent, hidden or not.
	/// </summary>
	static GameObject Obj(string path)
	{
		int slash = path.LastIndexOf('/');
		if(slash > 0) return Obj(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1)).gameObject;
		GameObject obj = GameObject.Find("/" + path);
		return obj != null ? obj : new GameObject(path);
	}

	static T Add<T>(string path) where T : Component
	{
		return Obj(path).AddComponent<T>();
	}

	/// <summary>
	/// The object's Button, its click wired to call as the scene's persistent listener.
	/// </summary>
	static void OnClick(GameObject obj, UnityAction call)
	{
		UnityEventTools.AddPersistentListener(obj.GetComponent<Button>().onClick, call);
	}

	static void OnClick<T>(GameObject obj, UnityAction<T> call, T argument)
	{
		UnityEventTools.AddPersistentListener(obj.GetComponent<Button>().onClick, call, argument);
	}

	/// <summary>
	/// A new object under parent, in a prefab that the scene makes.
	/// </summary>
	static GameObject Child(Component parent, string name)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent.transform);
		return obj;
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
		camera.orthographic = true;
		camera.orthographicSize = size;
		return camera;
	}

	/// <summary>
	/// The camera rig MyCamera drives over the map's bounds: the rig pans and turns, its "Tilt"
	/// looks straight down, and "Tilt/Camera", the main camera, sits far enough back to see the map.
	/// </summary>
	static Camera CameraRig(string path)
	{
		MyCamera rig = Add<MyCamera>(path);
		rig.MIN_X = -26f;
		rig.MAX_X = 26f;
		rig.MIN_Z = -40f;
		rig.MAX_Z = 40f;
		Obj(path + "/Tilt").transform.localRotation = Quaternion.Euler(rig.MAX_TILT, 0f, 0f);
		Camera camera = Add<Camera>(path + "/Tilt/Camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0f, 0f, -73f);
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
	/// The nation flag with its three flags, and its Left and Right arrows beside it; a change
	/// calls onChanged with the nation's index.
	/// </summary>
	static void Flags(string path, UnityAction<int> onChanged)
	{
		FlagControl flag = Add<FlagControl>(path);
		flag._flags = new[] { Res.GetSprite(Str.USFlagImage), Res.GetSprite(Str.GermanFlagImage), Res.GetSprite(Str.SovietFlagImage) };
		flag._onValueChanged.AddListener(onChanged);
		string parent = path.Substring(0, path.LastIndexOf('/'));
		OnClick(Obj(parent + "/Left"), flag.OnClicked, true);
		OnClick(Obj(parent + "/Right"), flag.OnClicked, false);
	}

	/// <summary>
	/// A match's camera (or camera rig) under the shake, its ground, "GameManager" with its pool
	/// and the opener of the result popup, and the FPS overlay.
	/// </summary>
	static Ricimi.PopupOpener Match(bool cameraRig)
	{
		Add<CameraShake>("CameraShake");
		if(cameraRig) CameraRig("CameraShake/MyCamera");
		else MainCamera("CameraShake/Main Camera", 0f, 0f, 42f);
		Ground("Map");
		Add<MyPool>("GameManager");
		Add<GameManager>("GameManager");
		Add<FPSDisplay>("FPSDisplay");
		return Add<Ricimi.PopupOpener>("GameManager");
	}

	/// <summary>
	/// The result popup: the gems it grants, and its buttons, each wired to a call of the scene's.
	/// </summary>
	static GameObject ResultPopup(params (string name, UnityAction call)[] buttons)
	{
		WinPopup popup = EngineHost.AddPrefab("Popups/WinPopup").AddComponent<WinPopup>();
		Child(popup, "Gem");
		foreach(var (name, call) in buttons) OnClick(Child(popup, name), call);
		return popup.gameObject;
	}

	/// <summary>
	/// The gem shop: the NotificationCenter it posts through, and "Canvas/Shop", whose click opens
	/// the shop popup and switches the unit camera off. The items' SKUs and gem amounts are
	/// placeholders: no product ids exist in the files.
	/// </summary>
	static void Shop()
	{
		Add<NotificationCenter>("NotificationCenter");
		Ricimi.PopupOpener opener = Add<Ricimi.PopupOpener>("Canvas/Shop");
		opener.popupPrefab = Prefab<ShopPopup>("Popups/ShopPopup");
		OnClick(opener.gameObject, opener.OpenPopup);
		OnClick(opener.gameObject, Add<ShopPopupOpener>("Canvas/Shop").SetUniCameraActive, false);
		ShopPopup shop = opener.popupPrefab.GetComponent<ShopPopup>();
		if(shop.gemItemList.Count > 0) return;
		PopupMessage message = Child(shop, "PopupMessage").AddComponent<PopupMessage>();
		message._textObj = Child(message, "Text");
		message.gameObject.SetActive(false);
		foreach(int gem in new[] { 100, 500, 1000 })
		{
			ShopGemItem item = Child(shop, "ShopGemItem").AddComponent<ShopGemItem>();
			item._skuid = "gem." + gem;
			item._value = gem;
			item._valueText = Child(item, "Value").AddComponent<Text>();
			item._costText = Child(item, "Cost").AddComponent<Text>();
			OnClick(item.gameObject, item.On_ShopGemItemButtonClicked);
			shop.gemItemList.Add(item);
		}
	}

	/// <summary>
	/// A prefab of the scene's own (kept by the host across loads) carrying the component T; a
	/// button prefab's click calls the method onClick names on it, from the prefab's own Button or
	/// from the child that button names.
	/// </summary>
	static GameObject Prefab<T>(string path, Func<T, UnityAction> onClick = null, string button = null) where T : Component
	{
		GameObject prefab;
		if(EngineHost.Prefabs.TryGetValue(path, out prefab)) return prefab;
		prefab = EngineHost.AddPrefab(path);
		T script = prefab.AddComponent<T>();
		if(onClick != null) OnClick(button == null ? prefab : Child(script, button), onClick(script));
		return prefab;
	}
}
