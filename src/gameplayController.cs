/*
 * Sets up a driving level when the scene starts. It reads the chosen level, car, mode, environment
 * and traffic from _DataManager and PlayerPrefs, turns on only the matching level and car objects,
 * and moves the car to that level's spawn point. It then runs a countdown that ticks once per
 * second and raises _EventManager.OnLevelFailed when time runs out. Every frame, Update refreshes
 * the speed, coin and score texts. SelectedLevel must be read before ManageLevels and ManageCars,
 * because both of them and SpawnPosition index arrays by it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Firebase.Analytics;

public class gameplayController : MonoBehaviour {
	/// <summary>
	/// The first instance to wake keeps this slot, and later instances do not overwrite it.
	/// </summary>
	public static gameplayController instance;
	public GameObject[] Levels, Cars, LevelPositions, Env, EnvironmentPosition, OnewayTraffic, TwowayTraffic;
	public Material[] DTime;
	public Text CoinsUI;
	public Text ScoreAchieved, SpeedText;
	public GameObject timePannel, TimeFillImageParent;

	public int SelectedLevel, CarPref;
	int Mode, Environment, DayTime, Traffic;
	public GameObject SelectedCar, ControlsMode, MainCamera;
	public Transform DefaultPosition;

	//Weather stuff
	public GameObject RainEffect, SnowEffect;
	public Image TimeFillImage;
	/// <summary>
	/// Counts the total level time in seconds. StartTimer splits it into minutes and seconds.
	/// </summary>
	public static int levelTimer;
	Text _timerText;
	public int minutes, seconds;
	Text timer_Text;

	/// <summary>
	/// Fetches the timer label from the main UI panel the first time it is needed and caches it in
	/// _timerText.
	/// </summary>
	Text TimerText {
		get {
			if (_timerText.IsNull ()) {
				_timerText = _UIController.Instance.mainUI_panel.Timer_Text;
			}
			return _timerText;
		}
	}

	void Awake(){
		if (instance == null) {
			instance =  this;
		}

	}

	void Start () {
		// With 500 seconds, StartTimer sets minutes 8 and seconds 20, so the label shows 08:20.
		levelTimer = 500;
		print ("Destroy load value" + _DataManager.Instance.loadNo);


		RCC_Settings.instance.useSteeringWheelForSteering = false;
		RCC_Settings.instance.useAccelerometerForSteering = false;

		SnowEffect.SetActive (false);
		RainEffect.SetActive (false);

		Debug.Log ("gameplay controller start called");
		SelectedLevel = _DataManager.Instance.CurrentLevelNo;
		Debug.Log ("Selected Level" + _DataManager.Instance.CurrentLevelNo);
		CarPref = _DataManager.Instance.CurrentCarNo;
		Debug.Log ("Car pref : " + _DataManager.Instance.CurrentCarNo);
		Mode = PlayerPrefs.GetInt ("Mode");
		Environment = PlayerPrefs.GetInt ("Environment", 0);
		Debug.Log ("Environment Selected" + Environment);


		// Overwrites the stored high score with 10000 on every level start.
		_DataManager.Instance.HighScore =10000;

		Traffic = PlayerPrefs.GetInt ("Traffic");
		ManageLevels ();
		ManageCars ();
		// Calling Timer directly after StartTimer ticks once straight away, so the label drops
		// from 08:20 to 08:19 before the repeating calls begin one second later.
		StartTimer ();
		Timer ();

		switch (SelectedLevel) {
		case 0:
			Debug.Log ("in Case  1");

			break;
		case 1:
			Debug.Log ("in Case  2");
			break;
		case 2:
			Debug.Log ("in Case  3");
			break;
		case 3:
			Debug.Log ("in Case  4");
			break;
		case 4:

			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			break;
		case 8:
			break;
		case 9:

			break;
		}

		// This clamp runs after the level and spawn point are already chosen, so it only affects
		// later reads of SelectedLevel.
		if (SelectedLevel > 7) {
			SelectedLevel = 0;
		}

	}


	/// <summary>
	/// Only Cars[CarPref] is activated. SelectedCar is assigned before SpawnPosition, which moves
	/// it. If CarPref matches no index, every car is hidden and SelectedCar is left unchanged.
	/// </summary>
	void ManageCars () {
		for (int i = 0; i < Cars.Length; i++) {
			if (i == CarPref) {
				Cars [i].SetActive (true);
				SelectedCar = Cars [i];
				SpawnPosition ();
			} else {
				Cars [i].SetActive (false);
			}




		}
	}

	void ManageLevels () {
		for (int i = 0; i < Levels.Length; i++) {
			if (i == SelectedLevel) {
				Levels [i].SetActive (true);
			} else {
				Levels [i].SetActive (false);
			}
	

		}
	}

	/// <summary>
	/// Shows only Env[Environment] and moves the car to that environment's spawn point. This
	/// replaces whatever position SpawnPosition gave it.
	/// </summary>
	void EnvironmentSelection(){
		Debug.Log ("In environment Selection");
		for (int i = 0; i < Env.Length; i++) {
			if (i == Environment) {
				Debug.Log ("In environment Selection if parrt" + i);
				Env [i].SetActive (true);
				SelectedCar.transform.position = EnvironmentPosition [i].transform.position;
				SelectedCar.transform.rotation = EnvironmentPosition [i].transform.rotation;
			} else {
				Debug.Log ("In environment Selection else parrt" + i);
				Env [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Only the entry at index DayTime becomes the skybox. Every other index only logs.
	/// </summary>
	void timeModeSelection(){
		for (int i = 0; i < DTime.Length; i++) {
			if (i == DayTime) {
				RenderSettings.skybox = DTime [i];
			} else {
				Debug.Log ("Nothing Selected");
			}
		}
	}

	void trafficSelection(){
		
		// Mode 1 with Traffic 1 hides the one-way traffic objects. Any other combination hides the
		// two-way traffic objects.
		if (Mode == 1) {
			
			if (Traffic == 1) {
				for (int i = 0; i < OnewayTraffic.Length; i++) {
					OnewayTraffic [i].SetActive (false);
				}
			} else {
				for (int i = 0; i < TwowayTraffic.Length; i++) {
					TwowayTraffic [i].SetActive (false);
				}
			}

		} else {
			for (int i = 0; i < TwowayTraffic.Length; i++) {
				TwowayTraffic [i].SetActive (false);
			}
		}

	}

	/// <summary>
	/// Tick trace from 00:00: seconds wraps to 59 and minutes becomes -1, and the label is not
	/// updated. On the next tick the outer check fails, the repeating call is cancelled, and the
	/// level fails. Failure therefore fires one second after 00:00 is shown.
	/// </summary>
	void Timer(){
		if (minutes >= 0 && seconds>=0) {
			
			seconds--;
			if (seconds < 0) {
				minutes--;
				seconds = 59;
			}

			// Applies in the final 20 seconds (00:19 down to 00:00). The label turns red and the
			// fill image parent pulses on every tick.
			if (minutes <= 0 && seconds < 20) {
				TimerText.color = Color.red;
				TimeFillImageParent.transform.DOPunchScale (new Vector3 (TimerText.transform.localScale.x + 0.02f, TimerText.transform.localScale.y + 0.02f), 0.3f, 1, 0.2f);
			}

			if (minutes >= 0) {
				
				TimerText.text = minutes.ToString ("00") + ":" + seconds.ToString ("00");

			}
		}else{
			Debug.Log ("Level Failed");
			CancelInvoke ("Timer");
			_EventManager.OnLevelFailed.Invoke ();

		}
	}

	public void StartTimer()
	{
		// The level label shows this GameObject's name.
		_UIController.Instance.mainUI_panel.LevelText.text = gameObject.name;
		minutes = levelTimer / 60;
		seconds = levelTimer % 60;
		TimerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");

		// The first repeating tick comes one second after this call.
		InvokeRepeating("Timer", 1f, 1f);
	}

	void MapActive(){
		MainCamera.SetActive (true);
	}

	void Update () {
		SpeedText.text = RCC_DashboardInputs.mySpeed.ToString ();
		CoinsUI.text = _DataManager.Instance.Coins.ToString ();
		// Parking mode shows progress as score/target, for example 3/5. Race mode shows the score
		// alone.
		if (Mode == 0) {//Parking Mode
			
			ScoreAchieved.text = ReverseParkCheck.Score.ToString () + "/" + ReverseParkCheck.TargetScore.ToString ();

		} else {//Race Mode
			
			ScoreAchieved.text = ReverseParkCheck.Score.ToString ();

		}
			
	}

	/// <summary>
	/// In each case the car is placed on LevelPositions[SelectedLevel]. Level 9 also shows only
	/// Env[1]. For a level above 9, the car is not moved.
	/// </summary>
	void SpawnPosition () {
		Debug.Log ("In spawn position");
		switch (SelectedLevel) {
		case 0:
			Debug.Log ("Case 0");
			SelectedCar.transform.position = LevelPositions [SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions [SelectedLevel].transform.rotation;
			break;
		case 1:
			Debug.Log ("Case 1");
			SelectedCar.transform.position = LevelPositions [SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions [SelectedLevel].transform.rotation;
			break;
		case 2:
			Debug.Log ("Case 2");
			SelectedCar.transform.position = LevelPositions [SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions [SelectedLevel].transform.rotation;
			break;
		case 3:
			Debug.Log ("Case 3");
			SelectedCar.transform.position = LevelPositions [SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions [SelectedLevel].transform.rotation;
			break;
		case 4:
			Debug.Log ("Case 4");
			SelectedCar.transform.position = LevelPositions [SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions [SelectedLevel].transform.rotation;
			break;
		case 5:
			Debug.Log ("Case 5");
			SelectedCar.transform.position = LevelPositions [SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions [SelectedLevel].transform.rotation;
			break;
		case 6:
			Debug.Log ("Case 6");
			SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
			break;
		case 7:
			Debug.Log ("Case 7");
			SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
			break;
		case 8:
			Debug.Log ("Case 8");
			SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
			break;
		case 9:
			Debug.Log ("Case 9");
			Env [0].SetActive (false);
			Env [1].SetActive (true);
			Env [2].SetActive (false);
			SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
			SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
			break;

		}

	}

	/// <summary>
	/// Sets the time scale back to normal speed and sets loadNo to 1.
	/// </summary>
	public void ObjectivePannelCheck(){
		Time.timeScale = 1;
		_DataManager.Instance.loadNo = 1;
	}
}
