using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the named scene, runs the frame loop and plays the steps.
/// dotnet run --project example -- SCENE STEP...
///   tap X Z            a one-finger tap at world x,z
///   touch X Z [X2 Z2]  fingers held at world x,z (one frame)
///   release            fingers lifted (one frame)
///   press PATH Method [ARG]  a button: calls Method on the object at PATH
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
			Console.Error.WriteLine("usage: SCENE [tap X Z | touch X Z [X2 Z2] | release | press PATH Method [ARG] | wait N | screen]...");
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
				EngineHost.Touch();
				EngineHost.Step();
				break;
			case "touch":
				EngineHost.Touch(a.Length >= 4 ? new[] { Screen(a, 0), Screen(a, 2) } : new[] { Screen(a, 0) });
				EngineHost.Step();
				break;
			case "release":
				EngineHost.Touch();
				EngineHost.Step();
				break;
			case "press":
				Press(output, a[0], a[1], a.Length > 2 ? a[2] : null);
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
	/// As a scene's Button does: nothing when the button at PATH is not interactable; else the
	/// method on the object at PATH or, failing that, on its nearest parent that has it.
	/// </summary>
	static void Press(TextWriter output, string path, string method, string arg)
	{
		GameObject obj = GameObject.Find(path);
		if(obj == null) throw new ArgumentException("no active object at " + path);
		Button button = obj.GetComponent<Button>();
		if(button != null && !button.interactable)
		{
			output.WriteLine(path + " is disabled");
			return;
		}
		for(Transform t = obj.transform; t != null; t = t.parent)
		{
			foreach(MonoBehaviour script in t.gameObject.GetComponentsInChildren<MonoBehaviour>())
			{
				if(script.transform != t) continue;
				foreach(MethodInfo m in script.GetType().GetMethods())
				{
					ParameterInfo[] ps = m.GetParameters();
					if(m.Name != method || ps.Length != (arg == null ? 0 : 1)) continue;
					Type type = arg == null ? null : ps[0].ParameterType;
					object[] values = arg == null ? null : new[] { type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
					try
					{
						m.Invoke(script, values);
					}
					catch(TargetInvocationException e)
					{
						EngineHost.Exceptions.Add(e.InnerException);
						Console.Error.WriteLine(e.InnerException);
					}
					return;
				}
			}
		}
		throw new ArgumentException("no " + method + " at " + path);
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
