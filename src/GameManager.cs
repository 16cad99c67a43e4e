/*
 * Runs one level: saves gold to PlayerPrefs and mirrors it on every bound Text, counts a mission
 * timer that pays income at each new minute, shows one not-yet-found secret object, and handles
 * losing, winning, restarting and leaving. GameOver starts a three-second countdown, during which
 * FixedUpdate turns the camera toward watching monsters, before TrueGameOver freezes time.
 * LevelComplete freezes time too, so each scene-loading method first sets Time.timeScale back to
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    private static GameManager _instance;
    /// <summary>
    /// Caches the first FindObjectOfType result; it stays null while no GameManager is in the
    /// scene.
    /// </summary>
    public static GameManager Instance 
    {
        get 
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }


    public int gameLevel;
    private int _money; 
    /// <summary>
    /// Writes through to PlayerPrefs "Gold" and to every totalMoneys text, so the display and the
    /// saved value change together.
    /// </summary>
    public int money  
    {
        get { return _money;}
        set
        {
            _money = value;
            PlayerPrefs.SetInt("Gold", value);
            foreach (Text t in totalMoneys)
            {
                t.text = value.ToString();
            }
        }
    }
    
    private int _levelIncome;
    /// <summary>
    /// Assignment adds instead of replacing: setting 5 with income 10 and money 100 yields income
    /// 15 and money 105. Setting 0 only refreshes the incomeMoneys texts.
    /// </summary>
    public int autoCountingIncome
    {
        get { return _levelIncome; }
        set
        {
            _levelIncome += value;
            money += value;
            foreach (Text t in incomeMoneys)
            {
                t.text = _levelIncome.ToString();
            }
        }
    }
    
    public GameObject timedMessage;
    public GameObject msgDoorLocked;
    public GameObject msgDoorUnlocked;

    public Text[] totalMoneys;
    public Text[] incomeMoneys;
    public Text[] timers;
    public Text scerets;

    public bool runTimer = false;
    private double timeInSeconds = 0;
    private TimeSpan currentMissionTime;
    private int previousMinutes = 0;

    int shownSecret;
    public List<GameObject> MonstersFound;
    public List<GameObject> notMonstersFound;
    /// <summary>
    /// Saved found flags per slot, with 0 meaning not found; its Count decides how many slots Start
    /// reads.
    /// </summary>
    public List<int> notMonstersFoundint;
    int col;
    // Use this for initialization
    void Awake ()
    {
        money = PlayerPrefs.GetInt("Gold", 0);
        _levelIncome = 0;
        autoCountingIncome = 0;
        gameLevel = 1; 
        

    }

    //          level     1    2    3
    int[] levelrewards = {70,  70,  70};

    void Start()
    {
        //Flurry
        LANRIDORFlurry.Instance.pSetEventStr("Start Level " + PlayerPrefs.GetInt("Level", 1));
        TutorialManager.Instance.ShowStartGame();
        timeInSeconds = 0;
        previousMinutes = 0;
        runTimer = true;
        for (int i = 0; i < notMonstersFoundint.Count; i++)
        {
            notMonstersFoundint[i] = PlayerPrefs.GetInt("monster" + i, 0);
        }
        // MonstersFound gets the unfound objects in slot order.
        for (int i = 0; i < notMonstersFoundint.Count; i++)
        {
            if (notMonstersFoundint[i] == 0)
            {
                MonstersFound.Add(notMonstersFound[i]);
            }
        }
        foreach (var r in notMonstersFound)
        {
            r.SetActive(false);
        }
        if (MonstersFound.Count > 0)
        {

            // The int overload excludes the maximum, so 3 unfound secrets give 0, 1 or 2.
            // notMonstersFound needs an element at index 5.
            shownSecret = UnityEngine.Random.RandomRange(0, MonstersFound.Count);
            notMonstersFound[5].SetActive(false);
            MonstersFound[shownSecret].SetActive(true);
            
        }

        else
        {
            shownSecret = 5;
            notMonstersFound[shownSecret].SetActive(true);
       
        }
        

    }

    float trueGameOverTimer;
    void FixedUpdate()
    {
        if (trueGameOverTimer > 0)
        {
            foreach (MonsterMind monster in PlayerMovement.Instance.active)
            {
                if(monster.watchOnMe)
                {
                    Vector3 relativePos = monster.GetComponentInChildren<MonsterVision>().transform.position - PlayerMovement.Instance.GetComponentInChildren<Camera>().gameObject.transform.position;
                    Quaternion rotation = Quaternion.LookRotation(relativePos);  
                    // The Lerp factor Time.time / 1000 grows with play time: at 50 seconds, each
                    // physics step closes 5% of the remaining angle.
                    PlayerMovement.Instance.GetComponentInChildren<Camera>().gameObject.transform.rotation = Quaternion.Lerp(PlayerMovement.Instance.GetComponentInChildren<Camera>().gameObject.transform.rotation, rotation, Time.time / 1000f);
                }
            }
        }
    }

    // Update is called once per frame
    void Update () 
    {
        if(runTimer)
        {
            timeInSeconds += Time.deltaTime;
            currentMissionTime = TimeSpan.FromSeconds(timeInSeconds);
            string answer = string.Format("{0:D2}:{1:D2}",currentMissionTime.Minutes,currentMissionTime.Seconds);
            // TimeSpan.Minutes is the 0–59 component, so this fires at each minute boundary,
            // including the wrap from 59 to 0. For example, at 60 s it becomes 1, and 5 is paid
            // through the adding setter.
            if(currentMissionTime.Minutes != previousMinutes) 
            {
                previousMinutes = currentMissionTime.Minutes;
                autoCountingIncome = 5;
                timedMessage.SetActive(true);
            }
            foreach(Text t in timers)
            {
                t.text = answer;
            }
        }
        
        if (trueGameOverTimer > 0)
        {
            trueGameOverTimer -= Time.deltaTime;
            if (trueGameOverTimer <= 0)
            {
                TrueGameOver();
            }
        }
    }

    /// <summary>
    /// Saves menu window 1 (ToShop saves 2) and undoes any freeze left by a win or loss. It picks
    /// the event suffix by checking fromPause first, then whether the timer is still running.
    /// </summary>
    public void ToMenu(bool fromPause = false)
    {
        PlayerPrefs.SetInt("MenuWindowN", 1);
        Time.timeScale = 1;
        UIManager.Instance.Loading();
        if (fromPause)LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu PW");
        else if (runTimer) LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu WW");
        else LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu LW");
        SceneManager.LoadScene("Menu");
    
    }

    public void ToShop(bool fromPause = false)
    {
        PlayerPrefs.SetInt("MenuWindowN", 2);
        Time.timeScale = 1;
        UIManager.Instance.Loading();
        if (fromPause)LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu PW");
        else if (runTimer) LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu WW");
        else LANRIDORFlurry.Instance.pSetEventStr("Tap Main Menu LW");
        SceneManager.LoadScene("Menu");

    }

    public void Restart(bool fromPause = false)
    {
        Time.timeScale = 1;
        UIManager.Instance.Loading();
        if (fromPause)LANRIDORFlurry.Instance.pSetEventStr("Tap Restart PW");
        else if (runTimer) LANRIDORFlurry.Instance.pSetEventStr("Tap Restart WW");
        else LANRIDORFlurry.Instance.pSetEventStr("Tap Restart LW");
        //Flurry 
        LANRIDORFlurry.Instance.pSetEventStr("Replay Level " + gameLevel);
        
        // Saves the current level so the reloaded Game scene replays it.
        PlayerPrefs.SetInt("Level", gameLevel);
        SceneManager.LoadScene("Game");
    }

    public void GameOver()
    {
        runTimer = false;
        UIManager.Instance.InitGameOver();
        trueGameOverTimer = 3;
    }

    void TrueGameOver()
    {
        GBNHZshow.Instance.Show("lose");
        //Flurry
        LANRIDORFlurry.Instance.pSetEventStr("Lose Level " + gameLevel); 
        UIManager.Instance.TrueGameOver();
        Time.timeScale = 0;

    } 

    public void LevelComplete(int level)
    {
        if (gameLevel != level) return;
        
           // The found count is slots minus unfound: 6 slots with 4 unfound gives "YOU FOUND 2 / 5
           // SECRETS" and saves the shown slot as found. With none unfound, the difference is at
           // least 6, so MonstersFound[shownSecret] is not read.
           if (notMonstersFound.Count - MonstersFound.Count < 4)
           {
               scerets.text = "YOU FOUND " + (notMonstersFound.Count - MonstersFound.Count) + " / 5 SECRETS";
               PlayerPrefs.SetInt("monster" + notMonstersFound.IndexOf(MonstersFound[shownSecret]), 1);
               
           }
           else scerets.text = "YOU FOUND ALL SECRETS";
  
        GBNHZshow.Instance.Show("win");
        //Flurry
        LANRIDORFlurry.Instance.pSetEventStr("Win Level " + gameLevel); 
        
        Time.timeScale = 0; 
        // Indexed by level - 1, so only levels 1–3 are valid; each currently pays 70.
        autoCountingIncome = levelrewards[level - 1];
        PlayerAudio.Instance.PlayLevelComplete();
        UIManager.Instance.EndLevel();
        // MaxLevel only rises. Level is capped at 3, so winning level 3 queues level 3 again.
        PlayerPrefs.SetInt("MaxLevel",Mathf.Max( gameLevel+1, PlayerPrefs.GetInt("MaxLevel", 1)));
        PlayerPrefs.SetInt("Level", Mathf.Min(gameLevel + 1, 3));
    } 

}
