// The console's commands: each stands for a click, typing, a trigger or passing time that a player
// would cause. Every command but wait, show and prefs takes one frame.
using System.Globalization;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	public static void Run(string line)
	{
		// Splits into at most three words, and the third keeps its inner spaces: "type InputText
		// Hello there" gives rest "Hello there".
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string rest = words.Length > 2 ? words[2] : "";
		switch (words.Length > 0 ? words[0] : "")
		{
			// A blank line does nothing and steps no frame.
			case "":
				return;
			case "click":
				Click(Find(words[1]), rest);
				break;
			case "type":
				Find(words[1]).GetComponent<Text>().text = rest;
				break;
			case "toggle":
				// Any text but "on" turns the toggle off; setting the value it already has fires
				// no handler.
				Find(words[1]).GetComponent<Toggle>().isOn = rest == "on";
				break;
			case "enter":
			case "exit":
				// The object named second and the one named by the rest; their scripts hear of it
				// in the frame stepped below.
				Engine.Touch(Find(words[1]).GetComponent<Collider>(), Find(rest).GetComponent<Collider>(), words[0] == "enter");
				break;
			case "speed":
				Find(words[1]).GetComponent<VehicleController>().speed = float.Parse(rest, CultureInfo.InvariantCulture);
				break;
			case "wait":
				// Steps its own frames, Ceiling(seconds / 0.02 - 0.001) of them: "wait 1" runs 50.
				Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				return;
			case "show":
				Show(words.Length > 1 ? Find(words[1]) : null);
				return;
			case "prefs":
				foreach (var pref in PlayerPrefs.All)
					Console.WriteLine(pref.Key + " = " + pref.Value);
				return;
			default:
				Console.WriteLine("Unknown command " + words[0]);
				return;
		}
		// Commands that break out of the switch run one frame here, so scripts react to them.
		Engine.Frame();
	}

	static GameObject Find(string name) => Engine.Find(name) ?? throw new ArgumentException("No object " + name);

	/// <summary>A button: calls that public method of a script on the object, with an int or a text argument.</summary>
	static void Click(GameObject target, string methodAndArgument)
	{
		string[] words = methodAndArgument.Split(' ', 2);
		// The first script, in the order added, with a public instance method of that name is the
		// only one called.
		foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>())
		{
			MethodInfo method = script.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public);
			if (method == null)
				continue;
			ParameterInfo[] parameters = method.GetParameters();
			// An int parameter gets the second word parsed as an int, and any other gets it as
			// text; only the first parameter is filled.
			object[] args = parameters.Length == 0 ? [] : [parameters[0].ParameterType == typeof(int) ? int.Parse(words[1]) : words[1]];
			// DoNotWrapExceptions lets the script's own exception reach the console loop in place
			// of a TargetInvocationException.
			method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
			return;
		}
		throw new ArgumentException("No script on " + target.name + " has " + words[0]);
	}

	static void Show(GameObject target)
	{
		if (target == null)
		{
			foreach (GameObject o in Engine.objects)
				Console.WriteLine(o.name + (o.activeSelf ? "" : " (inactive)"));
			return;
		}
		string text = target.GetComponent<Text>()?.text ?? target.GetComponent<TextMesh>()?.text;
		Console.WriteLine(target.name + (target.activeSelf ? ": active" : ": inactive") + (text == null ? "" : ", text \"" + text + "\"")
			+ ", scale " + target.transform.localScale + ", position " + target.transform.position);
	}
}
