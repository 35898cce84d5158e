/*
 * Title screen that shows the saved coin total and best score, wires its buttons in Awake, and
 * switches to gameplay when Play is tapped. OnEnable refreshes both labels and hides the gameplay
 * UI each time the screen appears, and Update keeps the coin label in step with PlayerPrefs. Play
 * and Shop play a tap sound, then wait 0.25 seconds through Invoke before changing panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleHandler : MonoBehaviour {

	public GameObject gameplayUI;
	public GameObject shopUI;
    public Text totalCoins;
    public Text bestScore;
    public Button playButton;
	public Button leaderboardsBtn;
	public Button meBtn;
	public Button shopBtn;

	/// <summary>
	/// Last coin total shown; Update compares it with PlayerPrefs and rewrites the label only when
	/// the stored value changes.
	/// </summary>
	int myCoins;

	// Use this for initialization
	void OnEnable () {
		
        totalCoins.text = PlayerPrefs.GetInt("totalcoins", 0).ToString();
        bestScore.text = PlayerPrefs.GetInt("bestscore", 0).ToString();

        gameplayUI.SetActive(false);

		myCoins = PlayerPrefs.GetInt("totalcoins",0);
	
	}

    void Awake()
	{
		playButton.onClick.AddListener(OnClickPlay);
		leaderboardsBtn.onClick.AddListener(OnClickLeaderboards);
		meBtn.onClick.AddListener(OnClickMe);
		shopBtn.onClick.AddListener(OnClickShop);

	}
	
	void Start () {
		
	}

	void Update()
	{
		if(myCoins != PlayerPrefs.GetInt("totalcoins",0))
		{
			myCoins = PlayerPrefs.GetInt("totalcoins",0);
		
			totalCoins.text = PlayerPrefs.GetInt("totalcoins",0).ToString();
		}
	}

	private void OnClickPlay()
	{
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
		Invoke("StartGame", 0.25f);
	}

	private void StartGame()
	{
		this.gameObject.SetActive(false);
		gameplayUI.SetActive(true);
		GameManager.getInstance.StartGame();
	}

	public void OnClickPrivacyPolicy()
	{
		Application.OpenURL("http://studio.example/privacy-policy.html");
	}

	private void OnClickMe()
	{
		PlayerController.getInstance.playerAnimator.PlayAnimation(ANIMATIONS.DANCE);
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
	}

	private void OnClickLeaderboards()
	{
		AdsManager.getInstance.ShowPlayGameLeaderboards();
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
	}

	private void OnClickShop()
	{
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
		Invoke("OpenShopPopUp", 0.25f);
	}

	private void OpenShopPopUp()
	{
		shopUI.SetActive(true);
	}
}
