using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using Norvelix.Core;
using Norvelix.Monetization;
using Dravatia.FoodMaker;
using Dravatia.FoodMaker.Example;

// The stand-ins' console, scene list and SDK state are shared, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Run {
	/// <summary>
	/// What the action prints.
	/// </summary>
	public static string Output(Action action)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// The events that the action broadcasts, in order.
	/// </summary>
	public static string Events(Action action)
	{
		return string.Join(" ", Output(action).Split('\n').Where(line => line.StartsWith("event ")).Select(line => line.Substring(6).Trim()));
	}

	public static string NewFolder()
	{
		return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
	}

	/// <summary>
	/// Starts the engine as the example does, with no engine of an earlier test left listening.
	/// </summary>
	public static CavEngine Engine(BFMSystem system, string saveFolder = null, AppStoreBilling billing = null)
	{
		SceneManager.sceneLoaded = null;
		return Game.StartEngine(system, saveFolder ?? NewFolder(), billing ?? new AppStoreBilling());
	}
}
