/*
 * Drives the gameplay scene's panels and reacts to level results. _EventManager's pass and fail
 * events arrive at Level_Passed and Level_Failed, which award coins, slide a result panel in from
 * off screen and then slow time with a delayed TimeScaleMethod call. After every third result,
 * while RateUs is 0, the rate panel appears first, and FailPass records which result panel to show
 * once it is dismissed. Buttons call the public methods to hide panels, restore time scale, load
 * scenes, show ads and start the remove-ads purchase.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This will mamange that which panel is to be displayed,
/// Change text , calculate the score and give this score to Data Manager
/// This is the mediator essentially bridging between Event Manager and Game Manager
/// </summary>
public class _UIController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake so other scripts can reach this controller; a later Awake replaces it.
	/// </summary>
	public static _UIController Instance;

	public MainUI_ViewPresenter mainUI_panel;
	public LevelComplete_ViewPresenter levelPassed_panel;
	public Gameover_ViewPresenter gameOver_panel;

    public GameObject pause_panel;

	public ObjectivePanel_ViewPresenter Objective_Panel;
	public GameObject Rate_US_Panel;
	/// <summary>
	/// Holds the wrapped level number that Next_Level computes.
	/// </summary>
	public static int modValue;

    /// <summary>
    /// Filled by TimeScaleMethod only while paused and read by Toggle_Pause(false) to unmute; stays
    /// null until the first pause.
    /// </summary>
    private AudioSource[] _audioSource;
	#region Panel Animation Call Method
	/// <summary>
	/// Every panel is tweened to one of these two points: on screen here, off screen at
	/// _sampleAwayPosition.
	/// </summary>
	public Transform _samplePanelPosition;
    public Transform _sampleAwayPosition;
	#endregion

	public GameObject MainCamera;

	/// <summary>
	/// True when the rate panel was opened from a pass and false from a fail, so Rateus_Panel_Away
	/// continues with the matching result panel.
	/// </summary>
	private bool FailPass;
	/// <summary>
	/// Set in Level_Failed and cleared by FailPannelAway or ReviveFunctionality.
	/// </summary>
	public static bool LvlFail;
	private void Awake()
    {
		Instance = this;
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means events reach this controller only
    /// while it is enabled.
    /// </summary>
    void OnEnable()
    {
		_EventManager.OnLevelPassed += Level_Passed;
		_EventManager.OnLevelFailed += Level_Failed;
		InAppBilling.OnPurchaseSuccess += PurchaseSuccessfull;
    }

    void OnDisable()
    {
		_EventManager.OnLevelPassed -= Level_Passed;
		_EventManager.OnLevelFailed -= Level_Failed;
		InAppBilling.OnPurchaseSuccess -= PurchaseSuccessfull;
    }
    #region Start Method
    void Start()
    {
        Debug.Log("Start of UIController called");
		FailPass = false;
		LvlFail = false;
    }
    #endregion

    #region Start Game Methods  

    /// <summary>
    /// Method called to show Main Menu in this Game
    /// </summary>
    public void Main_Menu()
    {
        SceneManager.LoadScene("MyMenu");
    }
    #endregion

    #region Level Passed Methods

    /// <summary>
    /// Method called to continue from Level Complete panel
    /// </summary>
    public void Next_Level()
    {
        Debug.Log("Current level: " + _DataManager.Instance.CurrentLevelNo);
        _DataManager.Instance.CurrentLevelNo++;
        // Wraps the incremented level into the range 0 to 6 and stores it in both places; for
        // example level 6 becomes 7, then 0.
        modValue = _DataManager.Instance.CurrentLevelNo %= 7;
		Debug.Log("Current level - After incrementing: " + _DataManager.Instance.CurrentLevelNo);
        SceneManager.LoadScene("Scene_Gameplay");
        Debug.ClearDeveloperConsole();
    }

	/// <summary>
	/// Listener for Level Passed
	/// </summary>
	void Level_Passed()
    {
		Debug.Log("Level Passed called from UIController");
		_EventManager.Instance._winCounter++;
        // Unlocks the level after the one just passed.
        _DataManager.Instance.LevelsUnlocked = _DataManager.Instance.CurrentLevelNo + 1;
        // The counter is shared with the fail path, so any third result in a row shows the rate
        // panel instead and restarts the count at 0.
        if (_EventManager.Instance._winCounter >= 3 && _DataManager.Instance.RateUs == 0)
		{
			FailPass = true;
			_EventManager.Instance._winCounter = 0;
			Rate_US_Panel.transform.DOMove(_samplePanelPosition.position, 0.4f, false);
			// The 0.7 second delay lets the 0.4 second slide finish before time is slowed.
			Invoke("TimeScaleMethod", 0.7f);
		}
        else
        {
			Level_Pass_Functionality();
        }       
    }

	/// <summary>
	/// Restores normal time, hides the rate panel, then shows the pass or fail panel chosen by
	/// FailPass.
	/// </summary>
	public void Rateus_Panel_Away()
    {
		Time.timeScale = 1f;
		Rate_US_Panel.transform.DOMove(_sampleAwayPosition.position, 0.4f, false);
		if (!FailPass)
		{
			Level_Failed_Functionality();
		}
        else
        {
			Level_Pass_Functionality();
        }
    }


	public void Level_Pass_Functionality()
    {
		// A pass adds 500 coins; a fail adds 250.
		_DataManager.Instance.Coins += 500;
		Time.timeScale = 1f;
		levelPassed_panel.transform.DOMove(_samplePanelPosition.position, 0.4f, false);
		// The ad is requested only when CurrentNo is 0.
		if (_DataManager.Instance.CurrentNo == 0)
		{
			AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		}
		Invoke("TimeScaleMethod", 0.7f);

		// The total coin count is what gets submitted as the score.
		GoogleGameCenter.Instance.OnGPSSubmitScoreClicked(_DataManager.Instance.Coins);
	}
    #endregion

    #region Level Failed Methods

    /// <summary>
    /// Method called to move away the Level Failed panel
    /// </summary>
    public void FailPannelAway()
    {
		LvlFail = false;
		Time.timeScale = 1f;
		gameOver_panel.transform.DOMove(_sampleAwayPosition.position, 0.4f, false);
    }

	/// <summary>
	/// Listener for Level Failed
	/// </summary>
	public void Level_Failed()
    {
		Debug.Log("Level Failed called from UIController");
		Debug.Log("WinCounter " + _EventManager.Instance._winCounter);
		Debug.Log("WinCounter " + _DataManager.Instance.RateUs);
		LvlFail = true;
		_EventManager.Instance._winCounter++;
		FailPass = false;
		// Unlike the pass path, this branch submits the score here, and FailPass stays false so
		// dismissal leads to the fail panel.
		if (_EventManager.Instance._winCounter >= 3 && _DataManager.Instance.RateUs == 0)
		{
			_EventManager.Instance._winCounter = 0;
			Rate_US_Panel.transform.DOMove(_samplePanelPosition.position, 0.4f, false);
			Invoke("TimeScaleMethod", 0.7f);
			GoogleGameCenter.Instance.OnGPSSubmitScoreClicked(_DataManager.Instance.Coins);
		}
		else
		{
			Level_Failed_Functionality();

		}
    }

	/// <summary>
	/// The one second delay leaves time for the 0.4 second slide before slowing time.
	/// </summary>
	void Level_Failed_Functionality()
    {
		_DataManager.Instance.Coins += 250;
		gameOver_panel.transform.DOMove(_samplePanelPosition.position, 0.4f, false);
		Invoke("TimeScaleMethod", 1f);
		_DataManager.Instance.HighScore = 250;
        if (_DataManager.Instance.CurrentNo == 0)
        {
			AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        }
	}

    #endregion

    #region Common Methods for Level Failed and Passed
    /// <summary>
    /// Common Method to move away the Level Passed and Level Failed Panels 
    /// from user sight
    /// </summary>
    public void Move_Away_Panels(string name)
    {
        // Any other name leaves every panel where it is.
        if(name == "level_passed")
        {
            levelPassed_panel.transform.DOMove(_sampleAwayPosition.position, 0.5f, false);
        }
        else if(name == "level_failed")
        {
            gameOver_panel.transform.DOMove(_sampleAwayPosition.position, 0.5f, false);
        }
        else if(name == "pause_panel")
        {
            pause_panel.transform.DOMove(_sampleAwayPosition.position, 0.5f, false);
        }
        
	}

    #endregion

	#region Revive Method

	/// <summary>
	/// This method is used when ads are finished.
	/// </summary>
    public void ReviveFunctionality()
    {
		LvlFail = false;
		Time.timeScale = 1f;
		gameOver_panel.transform.DOMove(_sampleAwayPosition.position, 0.4f, false);
	}
	#endregion

	#region MAIN GAMEPLAY METHODS
	/// <summary>
	/// Method called to start a new level
	/// </summary>
	public void Restart_Game()
    {
		SceneManager.LoadScene("Scene_Gameplay");
		AdsCounter.instance.ShowAds();

	}

	#endregion

	#region Toggle Pause
	/// <summary>
	/// Method called to toggle the pause menu and pause the game
	/// </summary>
	/// <param name="p_value"></param>
	public void Toggle_Pause(bool p_value)
    {
		if (p_value)
        {
            pause_panel.transform.DOMove(_samplePanelPosition.position, 0.4f, false);
            // The state must be GamePause when the delayed TimeScaleMethod runs, or it will not
            // mute audio.
            _GameManager.Instance.currentGameState = eGameState.GamePause;
            Invoke("TimeScaleMethod", 0.5f);
            AdsCounter.instance.ShowAds();
        }
        else
        {
            _GameManager.Instance.currentGameState = eGameState.Gameplay;
            // Cancels a slowdown still pending from a quick pause, so it cannot fire after
            // resuming.
            CancelInvoke("TimeScaleMethod");
            Time.timeScale = 1f;
            // Skipped when the game was never paused long enough for TimeScaleMethod to collect
            // sources.
            if (_audioSource != null)
            {
                for (int i = 0; i < _audioSource.Length; i++)
                {
                    _audioSource[i].mute = false;
                }
            }
            pause_panel.transform.DOMove(_sampleAwayPosition.position, 0.4f, false);
        }
    }
    #endregion       

	#region COMMON METHODS
	void ScoreUpdate()
    {
    }

	void TimeScaleMethod()
	{
        // Audio is muted only for the pause menu; result panels slow time but leave sound playing.
        if (_GameManager.Instance.currentGameState == eGameState.GamePause)
        {
            _audioSource = FindObjectsOfType<AudioSource>();
            for (int i = 0; i < _audioSource.Length; i++)
            {
                _audioSource[i].mute = true;
            }

        }

		Debug.Log("--- >>> Doing Timescale 0 :D");
		// A scale of 0.01 makes gameplay crawl without stopping completely; every close or resume
		// method sets it back to 1.
		Time.timeScale = 0.01f;
	}

	public void OK_Objective_Panel()
	{
		Time.timeScale = 1f;
		Objective_Panel.transform.DOMove(_sampleAwayPosition.position, 0.4f, false);
	}
	#endregion
	/// <summary>
	/// Method to diplay the check point and provide its objective
	/// </summary>
	public void Show_Checkpoint_Panel(string objective)
	{
		// Sets the text before sliding the panel in; OK_Objective_Panel hides it and restores
		// time.
		Objective_Panel.objective_text.text = objective;
		Objective_Panel.transform.DOMove(_samplePanelPosition.position, 0.4f, false);
	}


	public void RateUs()
	{
		// Setting RateUs to 1 stops both result handlers from showing the rate panel again.
		_DataManager.Instance.RateUs = 1;
		Rateus_Panel_Away();
	}

	public void Buy_Item()
	{
		Debug.Log("Buy Item Called");
		InAppBilling.BuyProduct("com.zalterel.removeads");
	}

	void PurchaseSuccessfull(string category, string id, float amount)
	{
		Debug.Log("Purchase Successfull called");
		// Only the remove-ads product disables ads and hides the remove-ads buttons on both result
		// panels.
		if (id == "com.zalterel.removeads")
		{
			_AdsManager.mShowAds = false;
			levelPassed_panel._removeAds.gameObject.SetActive(false);
			gameOver_panel._removeAds.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// This method is used to revive the player.
	/// </summary>
    public void Revive()
    {
		SceneManager.LoadScene("Scene_Gameplay");
		// Unlike ReviveFunctionality, which keeps the scene and hides the game over panel, this
		// reloads gameplay and shows an incentive ad.
		AdsManager.ShowGameStateAd(eGameStates.INCENTIVE);
	}
}
