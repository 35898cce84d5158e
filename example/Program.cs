using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the game scene and plays it from typed commands, one a line, with a status line after
/// each. At the end of input it saves PlayerPrefs, as Unity does on quit.
/// </summary>
public static class Program
{
	const string Commands = "commands: play, shop, me, leaderboards, privacy, upgrade magnet|doublecoins|doublescore, swipe left|right|up|down, wait SECONDS (0 to 3600)";

	static readonly Dictionary<string, Vector2> swipes = new Dictionary<string, Vector2>
	{
		["left"] = new Vector2(-100f, 0f),
		["right"] = new Vector2(100f, 0f),
		["up"] = new Vector2(0f, 100f),
		["down"] = new Vector2(0f, -100f),
	};

	public static void Main()
	{
		var game = new GameScene();
		Console.WriteLine(Commands);
		Console.WriteLine(Status(game));
		for (string line; (line = Console.ReadLine()) != null;)
		{
			if (line.Trim().Length > 0)
			{
				Console.WriteLine(Run(game, line) ? Status(game) : Commands);
			}
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Does one command: a click on a title or tab button, a drag on the screen, or frames to run.
	/// An unknown command or name changes nothing and returns false.
	/// </summary>
	public static bool Run(GameScene game, string line)
	{
		string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length == 2 ? words[1] : null;
		Button button = (words.Length == 1 ? words[0] : null) switch
		{
			"play" => game.title.playButton,
			"shop" => game.title.shopBtn,
			"me" => game.title.meBtn,
			"leaderboards" => game.title.leaderboardsBtn,
			"privacy" => game.privacyButton,
			_ => null,
		};
		if (words[0] == "upgrade" && argument != null)
		{
			button = game.tabs.FirstOrDefault(tab => tab.type.ToString() == argument.ToUpperInvariant())?.updgradeBtn;
		}
		if (button != null)
		{
			Engine.Click(button);
			return true;
		}
		if (words[0] == "swipe" && argument != null && swipes.TryGetValue(argument, out Vector2 to))
		{
			EasyTouch.Drag(new Vector2(0f, 0f), to);
			return true;
		}
		if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds is >= 0f and <= 3600f)
		{
			Engine.Run(seconds);
			return true;
		}
		return false;
	}

	public static string Status(GameScene game)
	{
		GameManager manager = GameManager.getInstance;
		Transform runner = game.player.transform;
		List<GameObject> hurdles = game.spawner.activeHurdles.Where(hurdle => hurdle.activeSelf).ToList();
		float[] ahead = hurdles.Select(hurdle => hurdle.transform.position.z).Where(z => z > runner.position.z).ToArray();
		var times = new Dictionary<string, float> { ["magnet"] = manager.magnetTime, ["doublecoins"] = manager.doubleCoinsTime, ["doublescore"] = manager.doubleScoreTime };
		string powers = string.Join(",", times.Where(power => power.Value > 0f).Select(power => power.Key));
		return $"{manager.gameState} | title {Shown(game.title.gameObject)}, gameplay {Shown(game.title.gameplayUI)}, shop {Shown(game.title.shopUI)}"
			+ $" | coins {game.title.totalCoins.text}, best {game.title.bestScore.text}"
			+ $" | lane {game.player.currentLane} at {runner.position}, speed {game.player.speed:F2}, {(game.player.isGrounded ? "grounded" : "in the air")}"
			+ $" | camera {game.follow.transform.position} | road to {RoadManager.getInstance.spawnZ}"
			+ $" | hurdles {hurdles.Count}, nearest ahead {(ahead.Length > 0 ? ahead.Min().ToString("F1") : "none")}"
			+ $" | powers {(powers.Length > 0 ? powers : "none")} | prices {string.Join(", ", game.tabs.Select(tab => tab.type + " " + (tab.priceTxt.text ?? "-")))}";
	}

	static string Shown(GameObject gameObject) => gameObject.activeInHierarchy ? "shown" : "hidden";
}
