using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, with the saved values it names, and unloads it at the end.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected GameScene game;

	protected Transform Runner => game.player.transform;

	protected static string LastSound => AudioManager.getInstance.audioSource.lastPlayed.name;

	protected string LastAnimation => game.player.playerAnimator.playerAnimator.lastPlayed;

	protected void Load(params (string key, int value)[] saved)
	{
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in saved)
		{
			PlayerPrefs.SetInt(key, value);
		}
		game = new GameScene();
	}

	/// <summary>
	/// Loads, clicks Play and waits until the title has handed over to the game.
	/// </summary>
	protected void Play()
	{
		Load();
		Do("play", "wait 0.26");
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Assert.True(Program.Run(game, command), command);
		}
	}

	protected static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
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

	public void Dispose() => Engine.Unload();
}
