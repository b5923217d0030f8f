using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's statics and prefs live for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start does, from fresh prefs and statics, and plays command lines.</summary>
public abstract class Play
{
	readonly StringWriter output = new StringWriter();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		MainMenu.mode_Selected = false;
		MainMenu.Fps_Is_On = false;
		MainMenu.LevelSelected = 0;
		Gameply_Menu.Go_To_Levels = false;
		Gameply_Menu.AllowNext = false;
		lEVELFAIL.isRevive = 2;
		Console.SetOut(output);
		GameStart.Begin();
	}

	/// <summary>Runs the lines and returns what they printed.</summary>
	protected string Run(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines)
			GameStart.Run(line);
		return output.ToString().Substring(from);
	}

	protected string ToMenu() => Run("wait 10.1");

	/// <summary>From the menu, beginner level n as a player starts it.</summary>
	protected string ToLevel(int n) => Run("wait 10.1", "click MainMenu.Select_Level " + n, "wait 6");

	protected static bool Shown(string name) => GameObject.Find(name) != null;

	protected static T Script<T>() where T : Component => PlayerLoop.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
