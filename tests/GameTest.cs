using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start with prefs, cache and level server in a folder of the test's own, and keeps
/// what the game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	protected string Server { get { return Path.Combine(folder, "server"); } }

	protected void Begin()
	{
		Program.Begin(folder, Server);
	}

	protected void Bundle(int size)
	{
		Directory.CreateDirectory(Server);
		File.WriteAllBytes(Path.Combine(Server, LevelInfo.GetAssetBundleName()), new byte[size]);
	}

	/// <summary>
	/// With a small bundle on the level server the download ends at once, and the menu opens.
	/// </summary>
	protected void Menu(params string[] setup)
	{
		Bundle(100);
		Begin();
		Program.Do(setup);
		Program.Do("wait 2.3");
	}

	protected Controller Level(bool buttons = false, params string[] setup)
	{
		Menu(setup);
		UserPrefs.Buttons = buttons;
		App.LoadLevel(0);
		Program.Do("wait 0.1");
		return Controller.sharedController;
	}

	protected static void Do(params string[] lines)
	{
		Program.Do(lines);
	}

	/// <summary>
	/// What the game printed since the last call.
	/// </summary>
	protected string Said()
	{
		string said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	protected static string[] Screen()
	{
		return Program.Show().Split(Environment.NewLine);
	}

	protected static string Panel { get { return UIPanelManager.instance.CurrentPanel.name; } }

	protected static T Find<T>(string name = null) where T : Component
	{
		foreach (T found in UnityEngine.Object.FindObjectsOfType(typeof(T))) if (name == null || found.name == name) return found;
		return null;
	}
}
