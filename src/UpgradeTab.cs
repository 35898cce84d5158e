/*
 * Displays and sells upgrades for one power-up, chosen by type, whose level is stored in
 * PlayerPrefs and defaults to 1 when unset. OnEnable reads the level and redraws the tab. The
 * button, wired in Awake, tries to deduct level × 500 coins; on success it raises the stored
 * level, then redraws with the new level and price.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeTab : MonoBehaviour
{
    public POWERUP type;
    public Button updgradeBtn;
    public Text priceTxt;

    public GameObject[] upgradeLevels;
    public void InitializeUpgradeTab(int level, int price)
    {
        // The first level markers light up and the rest are hidden; for example, level 3 activates
        // indices 0 to 2.
        for (int i = 0; i < upgradeLevels.Length; i++)
        {
            if(i < level)
            {
                upgradeLevels[i].SetActive(true);
            }
            else
            {
                upgradeLevels[i].SetActive(false);
            }
        }
        priceTxt.text = price.ToString();

        // From level 9 up, the Button component is disabled and the price text becomes "Full".
        if(level >= 9)
        {
            updgradeBtn.enabled = false;
            priceTxt.text = "Full";
        }
    }
    private void OnEnable()
    {
        int level = 1;
        int basePrice = 500;

        switch (type)
        {
            case POWERUP.MAGNET:
                level = PlayerPrefs.GetInt("magnet", 1);
                // The price scales with the current level; for example, level 2 costs 1000.
                basePrice = level * 500;
                break;

            case POWERUP.DOUBLECOINS:
                level = PlayerPrefs.GetInt("doublecoins", 1);
                basePrice = level * 500;
                break;

            case POWERUP.DOUBLESCORE:
                level = PlayerPrefs.GetInt("doublescore", 1);
                basePrice = level * 500;
                break;
        }

        InitializeUpgradeTab(level, basePrice);
    }

    private void Awake()
    {
        updgradeBtn.onClick.AddListener(OnClickUpgrade);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    void OnClickUpgrade()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
        int level = 1;
        int price = 500;
        switch (type)
        {
            case POWERUP.MAGNET:
                level = PlayerPrefs.GetInt("magnet", 1);
                price = level * 500;
                // The level is saved only if DeductCoins reports success; otherwise the stored
                // level stays as it was.
                if (GameManager.getInstance.DeductCoins(price))
                {
                    level++;
                    PlayerPrefs.SetInt("magnet", level);

                    AudioManager.getInstance.PlayEffect(SOUNDEFFECT.POWERUPPICKUP);
                }
                // The tab is redrawn either way, with the price of the next purchase: level 2
                // bought becomes level 3 at 1500.
                InitializeUpgradeTab(level, level*500);
                break;

            case POWERUP.DOUBLECOINS:
                level = PlayerPrefs.GetInt("doublecoins", 1);
                price = level * 500;
                if (GameManager.getInstance.DeductCoins(price))
                {
                    level++;
                    PlayerPrefs.SetInt("doublecoins", level);
                    AudioManager.getInstance.PlayEffect(SOUNDEFFECT.POWERUPPICKUP);
                }
                InitializeUpgradeTab(level, level * 500);
                break;

            case POWERUP.DOUBLESCORE:
                level = PlayerPrefs.GetInt("doublescore", 1);
                price = level * 500;
                if (GameManager.getInstance.DeductCoins(price))
                {
                    level++;
                    PlayerPrefs.SetInt("doublescore", level);
                    AudioManager.getInstance.PlayEffect(SOUNDEFFECT.POWERUPPICKUP);
                }
                InitializeUpgradeTab(level, level * 500);
                break;
        }
    }
}
