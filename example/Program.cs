using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the named scene, runs the frame loop and plays the steps.
/// dotnet run --project example -- SCENE STEP...
///   tap X Z            a one-finger tap at world x,z
///   touch X Z [X2 Z2]  fingers held at world x,z (one frame)
///   release            fingers lifted (two frames: the lift, then none)
///   press PATH         a click on the Button at PATH (NAME#N: the N-th child of that name)
///   wait N             N frames
///   screen             every active object's Text with its path, then the GUI labels
/// </summary>
public static class Program
{
	static readonly string[] STEPS = { "tap", "touch", "release", "press", "wait", "screen" };

	public static int Main(string[] args)
	{
		if(args.Length == 0)
		{
			Console.Error.WriteLine("usage: SCENE [tap X Z | touch X Z [X2 Z2] | release | press PATH | wait N | screen]...");
			return 2;
		}
		Play(Console.Out, args);
		return EngineHost.Exceptions.Count == 0 ? 0 : 1;
	}

	public static void Play(TextWriter output, params string[] args)
	{
		EngineHost.SceneBuilder = Scenes.Build;
		Prefabs.Register();
		SceneManager.LoadScene(args[0]);
		EngineHost.Step();
		for(int i = 1; i < args.Length; )
		{
			string step = args[i++];
			int start = i;
			while(i < args.Length && Array.IndexOf(STEPS, args[i]) < 0) i++;
			string[] a = args[start..i];
			output.WriteLine("> " + step + " " + string.Join(" ", a));
			switch(step)
			{
			case "tap":
				EngineHost.Touch(Screen(a, 0));
				EngineHost.Step();
				goto case "release";
			case "touch":
				EngineHost.Touch(a.Length >= 4 ? new[] { Screen(a, 0), Screen(a, 2) } : new[] { Screen(a, 0) });
				EngineHost.Step();
				break;
			case "release":
				EngineHost.Touch();
				EngineHost.Frames(2);
				break;
			case "press":
				GameObject obj = Find(a[0]);
				if(obj == null) throw new ArgumentException("no active object at " + a[0]);
				string refused = EngineHost.Click(obj);
				if(refused != null) output.WriteLine(a[0] + " " + refused);
				EngineHost.Step();
				break;
			case "wait":
				EngineHost.Frames(int.Parse(a[0]));
				break;
			case "screen":
				foreach(Text text in UnityEngine.Object.FindObjectsOfType<Text>())
				{
					if(!string.IsNullOrEmpty(text.text)) output.WriteLine(Path(text.transform) + ": " + text.text);
				}
				foreach(string label in EngineHost.Labels) output.WriteLine("GUI: " + label);
				break;
			default:
				throw new ArgumentException("unknown step: " + step);
			}
		}
	}

	static Vector2 Screen(string[] a, int i)
	{
		Vector3 world = new Vector3(float.Parse(a[i], CultureInfo.InvariantCulture), 0f, float.Parse(a[i + 1], CultureInfo.InvariantCulture));
		return Camera.main.WorldToScreenPoint(world);
	}

	/// <summary>
	/// The active object at PATH; "NAME#N" in it is the N-th child (from 0) of that name under its parent.
	/// </summary>
	static GameObject Find(string path)
	{
		int hash = path.IndexOf('#');
		if(hash < 0) return GameObject.Find(path);
		int slash = path.LastIndexOf('/', hash);
		GameObject obj = GameObject.Find(path.Substring(0, slash));
		foreach(string part in path.Substring(slash + 1).Split('/'))
		{
			string[] nameAndN = part.Split('#');
			int n = nameAndN.Length > 1 ? int.Parse(nameAndN[1]) : 0;
			GameObject parent = obj;
			obj = null;
			for(int i = 0; parent != null && obj == null && i < parent.transform.childCount; i++)
			{
				GameObject child = parent.transform.GetChild(i).gameObject;
				if(child.name == nameAndN[0] && child.activeInHierarchy && n-- == 0) obj = child;
			}
		}
		return obj;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
