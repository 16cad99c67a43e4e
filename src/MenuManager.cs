/*
 * Runs the main menu: persisted gold, level buttons, a booster shop and a loading panel. The money
 * property is the one path for gold changes. It saves the amount to PlayerPrefs, updates every
 * gold label and refreshes the buy/owned state of the four boosters. Each Buy method sets its
 * owned flag before deducting the cost through money, so that refresh already sees the booster as
 * owned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {
    private static MenuManager _instance;
    
    public GameObject[] screens;
    
    [Header("Panels")]
    public GameObject loadingPanel;
    public GameObject noMoneyPanel;
    
    [Space(10)]
    public Text[] totalMoneys;
    public Button[] levelButtons;
    public GameObject[] levelLocks;
    
    public GameObject[] itemsBuy;
    public int[] boosterCosts;
    public GameObject[] itemsOwned;
    public Text[] itemCosts;
    
    private int _money;
    
    public static MenuManager Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<MenuManager>();
            }

            return _instance;
        }
    }

    public int money {
         get { return _money; }
         set {
             _money = value;
             PlayerPrefs.SetInt("Gold", value);
             
             foreach(Text moneyValue in totalMoneys) {
                 moneyValue.text = value.ToString();
             }
             
             RefreshItemStatuses();
         }
    }

    void Awake() {
        // Only the first level button is enabled, and every other one shows its lock; levelLocks
        // needs at least as many entries as levelButtons.
        int unlockedLevels = 1;
        for(int i=0; i < levelButtons.Length; i++) {
            levelButtons[i].interactable = i < unlockedLevels;
            levelLocks[i].SetActive(i >= unlockedLevels);
        }
        // itemCosts must be at least as long as boosterCosts.
        for(int i=0; i < boosterCosts.Length; i++) {
            itemCosts[i].text = boosterCosts[i].ToString();
        }
        money = PlayerPrefs.GetInt("Gold", 0);
        
        // MenuWindowN defaults to 1, which shows screen 0. A value of 2 hides screen 0, opens
        // screen 1 and logs a Shop event.
        screens[0].SetActive(PlayerPrefs.GetInt("MenuWindowN", 1) == 1);
        if(PlayerPrefs.GetInt("MenuWindowN", 1) == 2) {
            screens[1].SetActive(true);
            LANRIDORFlurry.Instance.pSetEventStr("Shop");
        }
    }
    
    void Start () {
        // The panel stays up until GBNHZinit calls OnLoad, whatever its ok flag is; OnDestroy
        // removes the listener.
        loadingPanel.SetActive(true);
        GBNHZinit.AddOnLoadListener(OnLoad);
    }

    void OnDestroy() {
        GBNHZinit.RemoveOnLoadListener(OnLoad);
    }

    void OnLoad(bool ok) {
        loadingPanel.SetActive(false);
    }

    private void RefreshItemStatuses() {
        // This order fixes the index mapping (0 speedUp, 1 invisible, 2 silent, 3 invincible),
        // which matches the boosterCosts index each Buy method uses; itemsBuy and itemsOwned need
        // at least four entries.
        bool[] itemOwnedStatuses = new bool[] {
            PlayerPrefs.GetInt("speedUp", 0) == 1, PlayerPrefs.GetInt("invisible", 0) == 1,
            PlayerPrefs.GetInt("silent", 0) == 1, PlayerPrefs.GetInt("invincible", 0) == 1
        };

        for(int i = 0; i < 4; i++) {
            itemsBuy[i].SetActive(!itemOwnedStatuses[i]);
            itemsOwned[i].SetActive(itemOwnedStatuses[i]);
        }
    }
    
    public void SelectLevel(int index) {
        // Only saves the index; StartGame loads the Game scene without passing it.
        PlayerPrefs.SetInt("Level", index);
    }
    
    public void StartGame() {    
		loadingPanel.SetActive(true);
		SceneManager.LoadScene("Game");
    }

    public void BuySpeedUp() {
        // A cost equal to the current gold is affordable and leaves zero.
        if(boosterCosts[0] <= money) {
            PlayerPrefs.SetInt("speedUp", 1);
            
            GBNHZshow.Instance.Show("buyitem");
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Booster", "speedUp");
            
            money = money - boosterCosts[0];
        }
        else {
            noMoneyPanel.SetActive(true);
        }
    }

    public void BuyInvisible() {
        if(boosterCosts[1] <= money) {
            PlayerPrefs.SetInt("invisible", 1);
            
            GBNHZshow.Instance.Show("buyitem");
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Booster", "invisible");
            
            money = money - boosterCosts[1];
        }
        else {
            noMoneyPanel.SetActive(true);
        }
    }
    
    public void BuySilent() {
        if(boosterCosts[2] <= money) { 
            PlayerPrefs.SetInt("silent", 1);
            
            GBNHZshow.Instance.Show("buyitem");
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Booster", "silent");
            
            money = money - boosterCosts[2];
        }
        else {
            noMoneyPanel.SetActive(true);
        }
    }

    public void BuyInvincible() {
        if(boosterCosts[3] <= money) {
            PlayerPrefs.SetInt("invincible", 1);
            
            GBNHZshow.Instance.Show("buyitem");
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Booster", "invincible");
            
            money = money - boosterCosts[3];
        }
        else {
            noMoneyPanel.SetActive(true);
        }
    }
}
