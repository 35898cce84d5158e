using UnityEngine;

public class GameManager : MonoBehaviour
{
	public GAMESTATE gameState;

	public float currentspawnTime = 2f;

	/// <summary>
	/// Seconds a power lasts for each upgrade level.
	/// </summary>
	public float powerupDuration = 5f;

	/// <summary>
	/// Seconds left of each power; a power is active while its time is above 0.
	/// </summary>
	public float magnetTime;

	public float doubleCoinsTime;

	public float doubleScoreTime;

	private static GameManager _instance = null;

	public static GameManager getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<GameManager>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
		gameState = GAMESTATE.READYTOSTART;
	}

	private void Update()
	{
		magnetTime -= Time.deltaTime;
		doubleCoinsTime -= Time.deltaTime;
		doubleScoreTime -= Time.deltaTime;
	}

	public void StartGame()
	{
		gameState = GAMESTATE.PLAYING;
		PlayerController.getInstance.StartRunning();
		HurdlesSpawner.getInstance.StartSpawningHurdles();
	}

	/// <summary>
	/// Takes the price off the saved "totalcoins" when there are enough; otherwise changes nothing.
	/// </summary>
	public bool DeductCoins(int price)
	{
		int coins = PlayerPrefs.GetInt("totalcoins", 0);
		if (coins < price)
		{
			AudioManager.getInstance.PlayEffect(SOUNDEFFECT.NOCOINS);
			return false;
		}
		PlayerPrefs.SetInt("totalcoins", coins - price);
		PlayerPrefs.Save();
		return true;
	}

	/// <summary>
	/// Each power lasts its upgrade level, saved by UpgradeTab, times powerupDuration.
	/// </summary>
	public void ActivateMagnetPower()
	{
		magnetTime = PlayerPrefs.GetInt("magnet", 1) * powerupDuration;
	}

	public void ActivateDoubleCoinsPower()
	{
		doubleCoinsTime = PlayerPrefs.GetInt("doublecoins", 1) * powerupDuration;
	}

	public void ActivateDoubleScorePower()
	{
		doubleScoreTime = PlayerPrefs.GetInt("doublescore", 1) * powerupDuration;
	}
}
