/*
 * Tests drive the loaded game scene through the shared SceneTest helpers: Load seeds saved
 * preferences and starts the scene, Do issues text commands such as play, swipe, wait and shop,
 * and Engine steps single frames or whole seconds. Each test then checks the title, player,
 * spawner, road and camera, plus the last sound and animation recorded. Screen changes take effect
 * only after a quarter-second delay, so tests wait 0.26 seconds before asserting on the new
 * screen. Play starts a run directly, and Printed captures console output for commands whose only
 * effect is a printed line.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

/// <summary>
/// The game played through the scene that example/ builds and the commands it takes.
/// </summary>
public class GameTests : SceneTest
{
	[Fact]
	public void TitleShowsTheSavedTotalsAndCoinsSavedElsewhere()
	{
		// Saved totals show on the title at load, and a later PlayerPrefs change is picked up
		// within one frame.
		Load(("totalcoins", 1500), ("bestscore", 42));
		Assert.Equal("1500", game.title.totalCoins.text);
		Assert.Equal("42", game.title.bestScore.text);
		Assert.False(game.title.gameplayUI.activeSelf);
		PlayerPrefs.SetInt("totalcoins", 700);
		Engine.Frame();
		Assert.Equal("700", game.title.totalCoins.text);
	}

	[Fact]
	public void PlayHandsOverToTheGameAfterAQuarterSecond()
	{
		Load();
		Runner.position = new Vector3(1f, 0f, 0f);
		// The title is still up at 0.2 seconds and gone at 0.26, which brackets the quarter-second
		// delay.
		Do("play", "wait 0.2");
		Assert.Equal("UITAP", LastSound);
		Assert.True(game.title.gameObject.activeSelf);
		Do("wait 0.06");
		Assert.False(game.title.gameObject.activeSelf);
		Assert.True(game.title.gameplayUI.activeSelf);
		Assert.Equal(GAMESTATE.PLAYING, GameManager.getInstance.gameState);
		Assert.Equal("Running", LastAnimation);
		Assert.True(game.spawner.canSpawnHurdle);
		Engine.Frame();
		Assert.Equal(0f, Runner.position.x);
	}

	[Fact]
	public void RunnerStandsUntilPlayThenRunsOnTheGround()
	{
		Load();
		Do("wait 1");
		// Before play the runner does not move at all.
		Assert.Equal(0f, game.player.speed);
		Assert.Equal(0f, Runner.position.z);
		Do("play", "wait 2");
		float z = Runner.position.z;
		Do("wait 1");
		// One second of play after the first two covers more than 10 units, with speed between 9.9
		// and maxSpeed.
		Assert.InRange(game.player.speed, 9.9f, game.player.maxSpeed);
		Assert.True(Runner.position.z > z + 10f);
		Assert.Equal(0f, Runner.position.y);
		Assert.True(game.player.isGrounded);
	}

	[Fact]
	public void SwipesChangeOneLaneADragWithinTheRoadOnlyWhilePlaying()
	{
		Load();
		// A swipe before play is ignored, so the runner stays in the middle lane 1 of 0 to 2.
		Do("swipe left");
		Assert.Equal(1, game.player.currentLane);
		Do("play", "wait 0.26", "swipe left");
		Assert.Equal("SIDEJUMP", LastSound);
		Assert.Equal("StrafeJump", LastAnimation);
		// Partway through a strafe, x lies between the middle lane at 0 and the left lane at -2.5.
		Assert.InRange(Runner.position.x, -2.4f, -0.1f);
		Do("wait 0.5", "swipe left");
		Assert.Equal(0, game.player.currentLane);
		Assert.Equal(-2.5f, Runner.position.x, 2);
		// A third right swipe at lane 2 is clamped, so lanes stay in 0 to 2 at x -2.5, 0 and 2.5.
		Do("swipe right", "swipe right", "swipe right", "wait 0.5");
		Assert.Equal(2, game.player.currentLane);
		Assert.Equal(2.5f, Runner.position.x, 2);
		// Each drag fires On_Swipe on three frames, and moves one lane only.
		Do("swipe left");
		Assert.Equal(1, game.player.currentLane);
	}

	[Fact]
	public void JumpRisesAboveJumpHeightFallsBackAndNotAgainInTheAir()
	{
		Play();
		Do("swipe up");
		Assert.Equal("JUMP", LastSound);
		Assert.Contains(LastAnimation, new[] { "JumpUp", "JumpUp2" });
		// Each of the swipe's three frames raises the runner by jumpSpeed, so with jumpSpeed 0.5
		// the height is 1.5.
		Assert.Equal(3 * game.player.jumpSpeed, Runner.position.y, 4);
		float top = 0f;
		for (int i = 0; i < 20; i++)
		{
			Engine.Frame();
			top = System.Math.Max(top, Runner.position.y);
		}
		// The peak reaches jumpHeight but overshoots by at most one jumpSpeed step.
		Assert.InRange(top, game.player.jumpHeight, game.player.jumpHeight + game.player.jumpSpeed);
		// A swipe in mid-air plays no JUMP sound and does not lift the runner again.
		Assert.DoesNotContain("JUMP", Printed(() => Do("swipe up")));
		Assert.True(Runner.position.y < top);
		Do("wait 2");
		Assert.Equal(0f, Runner.position.y);
	}

	[Fact]
	public void RollShrinksTheColliderAndFallsTwiceAsFastForHalfASecond()
	{
		Play();
		CharacterController controller = game.player.GetComponent<CharacterController>();
		// Waiting 2 seconds ensures a landing; 0.3 seconds after the jump the runner is falling,
		// and one frame of that fall is measured.
		Do("wait 2", "swipe up", "wait 0.3");
		float y = Runner.position.y;
		Engine.Frame();
		float fall = y - Runner.position.y;
		y = Runner.position.y;
		Do("swipe down");
		Assert.Equal("SLIDE", LastSound);
		Assert.Equal("RunningRoll", LastAnimation);
		Assert.Equal(game.player.rollingColliderHeight, controller.height);
		Assert.Equal(game.player.rollingColliderCenter, controller.center.y);
		// Rolling in the air doubles the fall per frame over the swipe's three frames, so a fall
		// of 0.2 per frame gives 1.2.
		Assert.Equal(3 * 2 * fall, y - Runner.position.y, 4);
		// Half a second later the running collider is back.
		Do("wait 0.5");
		Assert.Equal(game.player.runningColliderHeight, controller.height);
		Assert.Equal(game.player.runningColliderCenter, controller.center.y);
	}

	[Fact]
	public void HurdlesArePlacedAheadOnTheLanesAndPooledBehind()
	{
		Play();
		HurdlesSpawner spawner = game.spawner;
		// Hurdle placement starts maxSpawnDistance behind the road's spawn point.
		Assert.Equal(RoadManager.getInstance.spawnZ - spawner.maxSpawnDistance, spawner.hurldesSpawnZ);
		var seen = new HashSet<GameObject>();
		int pairs = 0, powerups = 0;
		GameObject first = null;
		for (int frame = 0; frame < 600; frame++)
		{
			Engine.Frame();
			// HashSet.Add is true only for objects never seen before, so an item reused from the
			// pool is counted once.
			List<GameObject> placed = spawner.activeHurdles.Where(seen.Add).ToList();
			first ??= placed.FirstOrDefault();
			// At most two new items appear in one frame, and two together count as a pair.
			Assert.InRange(placed.Count, 0, 2);
			pairs += placed.Count / 2;
			powerups += placed.Count(item => item.GetComponent<Powerup>());
			foreach (GameObject item in placed)
			{
				Assert.Equal(spawner.hurldesSpawnZ, item.transform.position.z);
				// Items sit at a lane centre or at x -3 or 3.
				Assert.Contains(item.transform.position.x, new[] { -3f, -2.5f, 0f, 2.5f, 3f });
			}
		}
		Assert.True(pairs > 0 && powerups > 0);
		Assert.True(Runner.position.z > 220f);
		// By now the first item is either back in the pool or reused further ahead, not left 200
		// units behind.
		Assert.True(!first.activeSelf || first.transform.position.z > Runner.position.z - 200f);
	}

	[Fact]
	public void DeletingHurdlesPoolsThemAndStopsSpawningUntilStarted()
	{
		Play();
		Do("wait 5");
		HurdlesSpawner spawner = game.spawner;
		List<GameObject> items = spawner.activeHurdles.ToList();
		// Only items within 50 units of the runner are removed and deactivated.
		spawner.DeleteNearbyHurdles();
		Assert.NotEmpty(spawner.activeHurdles);
		Assert.All(spawner.activeHurdles, item => Assert.True(Vector3.Distance(item.transform.position, Runner.position) > 50f));
		Assert.All(items.Except(spawner.activeHurdles), item => Assert.False(item.activeSelf));
		int left = spawner.activeHurdles.Count;
		// The count holds for a second, so deleting nearby hurdles also stops new ones.
		Do("wait 1");
		Assert.Equal(left, spawner.activeHurdles.Count);
		// Clearing everything leaves spawning stopped until StartSpawningHurdles is called.
		spawner.DeleteSpawnedHurdles();
		Assert.Empty(spawner.activeHurdles);
		Assert.All(items, item => Assert.False(item.activeSelf));
		Do("wait 1");
		Assert.Empty(spawner.activeHurdles);
		spawner.StartSpawningHurdles();
		Do("wait 0.5");
		Assert.NotEmpty(spawner.activeHurdles);
	}

	[Fact]
	public void OncomingVehiclesMoveOnlyWhilePlaying()
	{
		Load();
		// The vehicle is spawned 300 units ahead before play.
		GameObject vehicle = SimplePool.Spawn(game.spawner.movingVehiclehurdles[0].gameObject, new Vector3(0f, 0f, 300f), Quaternion.identity);
		Do("wait 1");
		Assert.Equal(300f, vehicle.transform.position.z);
		Do("play", "wait 0.26");
		float z = vehicle.transform.position.z;
		Do("wait 1");
		// In one second of play the vehicle moves back by its speed, so speed is in units per
		// second toward the runner.
		Assert.Equal(z - vehicle.GetComponent<VehicleAI>().speed, vehicle.transform.position.z, 3);
	}

	[Theory]
	[InlineData(POWERUP.MAGNET, "magnet")]
	[InlineData(POWERUP.DOUBLESCORE, "doublescore")]
	[InlineData(POWERUP.DOUBLECOINS, "doublecoins")]
	public void APowerPickedUpLastsItsLevelTimesTheDuration(POWERUP type, string key)
	{
		// Level 2 of this power is saved under its key.
		Load((key, 2));
		GameManager manager = GameManager.getInstance;
		// Indexes the three timers by the enum value, which relies on MAGNET, DOUBLESCORE and
		// DOUBLECOINS matching the array order.
		float TimeLeft() => new[] { manager.magnetTime, manager.doubleScoreTime, manager.doubleCoinsTime }[(int)type];
		Hurdle prefab = game.spawner.Powerups.First(powerup => powerup.GetComponent<Powerup>().powerupType == type);
		// An item spawned on the runner is collected on the next frame.
		GameObject item = SimplePool.Spawn(prefab.gameObject, Runner.position, Quaternion.identity);
		Engine.Frame();
		Assert.False(item.activeSelf);
		Assert.Equal("POWERUPPICKUP", LastSound);
		// Level 2 lasts twice powerupDuration: with a duration of 5, the timer is still running at
		// 9.9 seconds and over by 10.1.
		Engine.Run(2 * manager.powerupDuration - 0.1f);
		Assert.True(TimeLeft() > 0f);
		Engine.Run(0.2f);
		Assert.True(TimeLeft() <= 0f);
	}

	[Fact]
	public void ShopOpensWithEachTabAtItsSavedLevel()
	{
		Load(("magnet", 9), ("doublecoins", 3), ("totalcoins", 9000));
		Do("shop");
		Assert.Equal("UITAP", LastSound);
		Assert.False(game.title.shopUI.activeSelf);
		Do("wait 0.26");
		Assert.True(game.title.shopUI.activeSelf);
		// The price is 500 per level: level 1 costs 500 and level 3 costs 1500, while level 9
		// reads Full and its button is disabled.
		var expected = new Dictionary<POWERUP, (string price, int pips)> { [POWERUP.MAGNET] = ("Full", 9), [POWERUP.DOUBLESCORE] = ("500", 1), [POWERUP.DOUBLECOINS] = ("1500", 3) };
		foreach (UpgradeTab tab in game.tabs)
		{
			Assert.Equal(expected[tab.type].price, tab.priceTxt.text);
			Assert.Equal(expected[tab.type].pips, tab.upgradeLevels.Count(pip => pip.activeSelf));
			Assert.Equal(tab.type != POWERUP.MAGNET, tab.updgradeBtn.enabled);
		}
		// Upgrading a full magnet spends nothing.
		Do("upgrade magnet");
		Assert.Equal(9000, PlayerPrefs.GetInt("totalcoins"));
	}

	[Fact]
	public void UpgradeSpendsSavedCoinsOnlyWhenThereAreEnough()
	{
		Load(("totalcoins", 1200), ("doublescore", 2));
		Do("shop", "wait 0.26", "upgrade doublescore");
		UpgradeTab tab = game.tabs.First(upgrade => upgrade.type == POWERUP.DOUBLESCORE);
		Assert.Equal("POWERUPPICKUP", LastSound);
		// Reading the preferences file shows the new total was written to disk: level 2 cost 1000
		// of the 1200 coins.
		Assert.Contains("totalcoins=200", File.ReadAllLines("PlayerPrefs.txt"));
		Assert.Equal(3, PlayerPrefs.GetInt("doublescore"));
		Assert.Equal("1500", tab.priceTxt.text);
		Assert.Equal(3, tab.upgradeLevels.Count(pip => pip.activeSelf));
		// 200 coins cannot pay 1500, so NOCOINS plays and the coins, level and price stay
		// unchanged.
		Do("upgrade doublescore");
		Assert.Equal("NOCOINS", LastSound);
		Assert.Equal(200, PlayerPrefs.GetInt("totalcoins"));
		Assert.Equal(3, PlayerPrefs.GetInt("doublescore"));
		Assert.Equal("1500", tab.priceTxt.text);
	}

	[Fact]
	public void MeMakesTheRunnerDance()
	{
		Load();
		Do("me");
		Assert.Equal("dance", LastAnimation);
		Assert.Equal("UITAP", LastSound);
	}

	[Fact]
	public void LeaderboardsShowsTheHighScoresBoard()
	{
		Load();
		// The leaderboard request is seen as a printed line naming the high-scores id.
		Assert.Contains("leaderboard: " + GPGSIds.leaderboard_high_scores, Printed(() => Do("leaderboards")));
		Assert.Equal("UITAP", LastSound);
	}

	[Fact]
	public void PrivacyOpensThePolicy()
	{
		Load();
		Assert.Contains("open: http://studio.example/privacy-policy.html", Printed(() => Do("privacy")));
	}

	[Fact]
	public void CameraFollowsTheRunnerUntilGameOver()
	{
		Play();
		Transform camera = game.follow.transform;
		Do("wait 1", "swipe left");
		Vector3 before = camera.position;
		Engine.Frame();
		// Camera z trails the runner by offset, and x closes 30% of the gap each frame: from 0
		// toward -2.5 it reaches -0.75.
		Assert.Equal(Runner.position.z - game.follow.offset, camera.position.z, 3);
		Assert.Equal(before.x + 0.3f * (Runner.position.x - before.x), camera.position.x, 4);
		game.follow.yOffset = 20f;
		before = camera.position;
		Engine.Frame();
		// After yOffset is set, height still keeps 70% of its previous value each frame.
		Assert.Equal(0.7f * before.y, camera.position.y, 4);
		// Setting GAMEOVER directly freezes the camera.
		GameManager.getInstance.gameState = GAMESTATE.GAMEOVER;
		before = camera.position;
		Do("wait 0.5");
		Assert.Equal(before, camera.position);
	}

	[Fact]
	public void RoadIsLaidAheadAndPooledBehind()
	{
		Load();
		Engine.Frame();
		RoadManager road = RoadManager.getInstance;
		// The first frame lays road up to z 20, and before play it extends to spawnDistance.
		Assert.Equal(20f, road.spawnZ);
		Tile first = Object.FindObjectOfType<Tile>();
		Do("wait 1");
		Assert.Equal(road.spawnDistance, road.spawnZ);
		Do("play", "wait 15");
		// During play the laid road stays within 20 units beyond the runner plus spawnDistance.
		Assert.InRange(road.spawnZ, Runner.position.z + road.spawnDistance, Runner.position.z + road.spawnDistance + 20f);
		Assert.True(!first.gameObject.activeSelf || first.transform.position.z > Runner.position.z - 200f);
	}

	[Fact]
	public void PullBackPutsTheRunnerTenBack()
	{
		Play();
		Do("wait 2");
		float z = Runner.position.z;
		game.player.PullBack();
		// PullBack moves the runner at least 10 units back at once.
		Assert.True(Runner.position.z <= z - 10f);
	}
}
