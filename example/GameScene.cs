using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld.Water;

/// <summary>
/// What Unity's scene file would hold, built in code and loaded: the runner, the camera, the
/// managers, the road, the hurdles, the title, the gameplay UI, the shop and the water.
/// </summary>
public class GameScene
{
	public PlayerController player;
	public SmoothFollowCSharp follow;
	public HurdlesSpawner spawner;
	public TitleHandler title;
	public Button privacyButton;
	public UpgradeTab[] tabs;

	public GameScene(int seed = 1)
	{
		UnityEngine.Random.InitState(seed);
		var controller = Add<CharacterController>("Runner");
		controller.gameObject.tag = "Player";
		controller.center = new Vector3(0f, 1f, 0f);
		var animator = controller.gameObject.AddComponent<PlayerAnimator>();
		animator.playerAnimator = controller.gameObject.AddComponent<Animator>();
		player = controller.gameObject.AddComponent<PlayerController>();
		player.playXPositions = new float[] { -2.5f, 0f, 2.5f };
		player.laneShiftTime = 5f;
		player.jumpHeight = 2.5f;
		player.jumpSpeed = 0.25f;
		player.runningColliderHeight = 2f;
		player.runningColliderCenter = 1f;
		player.rollingColliderHeight = 1f;
		player.rollingColliderCenter = 0.5f;
		controller.gameObject.AddComponent<TouchControls>();

		follow = Add<SmoothFollowCSharp>("Camera");
		follow.transform.position = new Vector3(0f, 3f, -8f);
		follow.target = player.transform;
		follow.yOffset = -3f;

		Add<GameManager>("GameManager");
		var audio = Add<AudioManager>("AudioManager");
		audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
		audio.soundEffects = Enum.GetNames(typeof(SOUNDEFFECT)).Select(name => new AudioClip { name = name }).ToArray();
		Add<AdsManager>("AdsManager");

		var tile = Prefab<Tile>("Tile");
		tile.tileLength = 20f;
		Add<RoadManager>("RoadManager").tilePrefabs = new Tile[] { tile };

		spawner = Add<HurdlesSpawner>("HurdlesSpawner");
		spawner.laneXPositions = new float[] { -2.5f, 0f, 2.5f };
		spawner.PowerupSpawnTime = 0.2f;
		spawner.barrierhurdles = Hurdles("Barrier");
		spawner.vehiclehurdles = Hurdles("Vehicle");
		spawner.movingVehiclehurdles = Hurdles("MovingVehicle");
		spawner.movingVehiclehurdles[0].gameObject.AddComponent<VehicleAI>().speed = 5f;
		spawner.busStophurdles = Hurdles("BusStop");
		spawner.rampHurdles = Hurdles("Ramp");
		spawner.coinPatterns = Hurdles("Coins");
		spawner.Powerups = Enum.GetValues<POWERUP>().Select(type =>
		{
			Hurdle powerup = Hurdles(type.ToString())[0];
			powerup.gameObject.AddComponent<Powerup>().powerupType = type;
			var trigger = powerup.gameObject.AddComponent<BoxCollider>();
			trigger.isTrigger = true;
			trigger.center = new Vector3(0f, 1f, 0f);
			trigger.size = new Vector3(2f, 2f, 2f);
			return powerup;
		}).ToArray();

		title = Add<TitleHandler>("Title");
		title.totalCoins = Add<Text>("Coins", title.transform);
		title.bestScore = Add<Text>("BestScore", title.transform);
		title.playButton = Add<Button>("Play", title.transform);
		title.shopBtn = Add<Button>("Shop", title.transform);
		title.meBtn = Add<Button>("Me", title.transform);
		title.leaderboardsBtn = Add<Button>("Leaderboards", title.transform);
		privacyButton = Add<Button>("Privacy", title.transform);
		privacyButton.onClick.AddListener(title.OnClickPrivacyPolicy);
		title.gameplayUI = new GameObject("GameplayUI");
		title.shopUI = new GameObject("Shop");
		title.shopUI.SetActive(false);
		tabs = Enum.GetValues<POWERUP>().Select(type =>
		{
			UpgradeTab tab = Add<UpgradeTab>(type.ToString(), title.shopUI.transform);
			tab.type = type;
			tab.updgradeBtn = tab.gameObject.AddComponent<Button>();
			tab.priceTxt = Add<Text>("Price", tab.transform);
			tab.upgradeLevels = Enumerable.Range(1, 9).Select(level => Child("Level" + level, tab.transform)).ToArray();
			return tab;
		}).ToArray();

		var water = Add<WaterBase>("Water");
		water.sharedMaterial = new Material();
		water.gameObject.AddComponent<GerstnerDisplace>();
		Transform light = new GameObject("Light").transform;
		light.rotation = Quaternion.Euler(new Vector3(50f, -30f, 0f));
		water.gameObject.AddComponent<SpecularLighting>().specularLight = light;

		Engine.Load();
	}

	static GameObject Child(string name, Transform parent)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		return gameObject;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component => Child(name, parent).AddComponent<T>();

	/// <summary>
	/// An inactive object that only SimplePool copies.
	/// </summary>
	static T Prefab<T>(string name) where T : Component
	{
		T prefab = Add<T>(name);
		prefab.gameObject.SetActive(false);
		return prefab;
	}

	static Hurdle[] Hurdles(string name)
	{
		Hurdle hurdle = Prefab<Hurdle>(name);
		hurdle.xOffset = 0.5f;
		hurdle.length = 10f;
		hurdle.offset = 5f;
		return new Hurdle[] { hurdle };
	}
}
