using UnityEngine;
using GooglePlayGames;

public class AdsManager : MonoBehaviour
{
	private static AdsManager _instance = null;

	public static AdsManager getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<AdsManager>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
	}

	public void ShowPlayGameLeaderboards()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_high_scores);
	}
}
