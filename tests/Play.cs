using UnityEngine;
using UnityEngine.UI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins from empty PlayerPrefs and plays the start's scenes through its commands.
/// </summary>
public abstract class Play
{
	static Play() => Scenes.Register();

	protected Play() => Engine.Begin(null);

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Commands.Run(command);
	}

	protected static GameObject Obj(string name) => Engine.Find(name);
	protected static bool Active(string name) => Obj(name).activeSelf;
	protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
	protected static T Script<T>(string name) => Obj(name).GetComponent<T>();

	/// <summary>Opens the level through the level selection, unlocked up to it.</summary>
	protected static void StartLevel(int level, int lockFrom = -1)
	{
		PlayerPrefs.SetInt("lockFrom", Math.Max(level, lockFrom));
		Engine.Load("LevelSelection");
		Run("click LevelSelection LevelBPressed " + level);
	}
}
