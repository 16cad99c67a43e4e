/*
 * Toggles the in-game UI through a singleton looked up in the scene on first use. SetActiveAll
 * switches the mobile controls and every listed panel together, while the loading, win and lose
 * calls turn on their own panels.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the in-game controls and the loading, win and lose panels.
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager _instance;
    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIManager>();
            }
            return _instance;
        }
    }

    public GameObject mobileControl;
    public GameObject revealBtn;
    public GameObject[] panels;
    public GameObject loadingPanel;
    public GameObject winPanel;
    public GameObject losePanel;
    public Text causeOfDeath;

    public void Loading()
    {
        loadingPanel.SetActive(true);
    }

    public void SetActiveAll(bool active)
    {
        mobileControl.SetActive(active);
        foreach (GameObject panel in panels)
        {
            panel.SetActive(active);
        }
        // The reveal button is hidden on both calls, even when everything else is turned on, so it
        // has to be shown separately.
        revealBtn.SetActive(false);
    }

    /// <summary>
    /// Game over is split in two: this only hides the controls, and the lose panel appears only
    /// when TrueGameOver is called.
    /// </summary>
    public void InitGameOver()
    {
        SetActiveAll(false);
    }

    public void TrueGameOver()
    {
        losePanel.SetActive(true);
    }

    public void EndLevel()
    {
        SetActiveAll(false);
        winPanel.SetActive(true);
    }

    public void CauseOfDeath(string cause)
    {
        causeOfDeath.text = cause;
    }
}
