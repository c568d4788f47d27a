/*
 * An in-game HUD that polls static flags in GamePlayValues every frame and, the first time one is
 * set, freezes time and shows the paused, completed or failed panel. isMessageShown latches so a
 * panel is shown only once, and each button that leaves a panel clears the static flags and the
 * latch and sets Time.timeScale back to 1. Level progress lives in PlayerPrefs: completion writes
 * levelNumber + 1 and raises unlockedLevels when that number goes past it. The driving buttons
 * write values into a VehicleStandardInput fetched from gameManager in Start, so they rely on
 * Start having run.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
using UnityEngine.SceneManagement;

public class UINController : MonoBehaviour {

	public Sprite[] musicImages;
	public GameObject gamePaused;
	public GameObject levelCompleted;
	public GameObject levelFailed;
	public GameObject gamePlay;

	/// <summary>
	/// Cash from PlayerPrefs "PlayerTotalCash", read again before each panel is shown so it
	/// reflects changes made during the level.
	/// </summary>
	int scoreValue;
	public Text scoreText;
	public Text pausedScoreText;
	public Text failedScoreText;
	public Text completedScoreText;

	int unLockedLevels;
	int levelNo;
	/// <summary>
	/// Latch so the panel code in Update runs once per pause, completion or failure rather than
	/// every frame.
	/// </summary>
	bool isMessageShown = false;

	bool isPaused;
	/// <summary>
	/// Set when the completed panel appears; when it is set the pause panel shows total cash
	/// instead of LevelManagerScript.levelCash.
	/// </summary>
	bool isCompleted = false;

	VehicleStandardInput vehicleStandardInput;
	public	GameObject gameManager;
	// Use this for initialization
	void Start () {
		// Time.timeScale is global and survives scene loads, so a level entered after a frozen
		// panel would otherwise stay paused.
		Time.timeScale = 1;

		vehicleStandardInput = gameManager.GetComponent<VehicleStandardInput> ();

		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		levelNo = PlayerPrefs.GetInt ("levelNumber");
		scoreValue = PlayerPrefs.GetInt ("PlayerTotalCash");
		scoreText.text = scoreValue.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		// The checks run in the order paused, completed, failed, so when two flags are set on the
		// same frame only the first is handled.
		if (GamePlayValues.isGamePaused && !isMessageShown) {
			isMessageShown = true;
			Time.timeScale = 0;
			scoreValue = PlayerPrefs.GetInt ("PlayerTotalCash");
			if (isCompleted) {
				pausedScoreText.text = scoreValue.ToString ();
			} else {
				pausedScoreText.text = "$" + LevelManagerScript.levelCash.ToString();
			}
			gamePlay.SetActive (false);
			gamePaused.SetActive (true); 
		} else if (GamePlayValues.islevelCompleted && !isMessageShown) {
			isMessageShown = true;
			Time.timeScale = 0;
			isCompleted = true;
			scoreValue = PlayerPrefs.GetInt ("PlayerTotalCash");
			completedScoreText.text = "$" + scoreValue.ToString();
			levelCompleted.SetActive (true);
			// For example, with levelNo 3 and unlockedLevels 3, levelNumber becomes 4 and
			// unlockedLevels becomes 4; with unlockedLevels 5 it stays 5.
			PlayerPrefs.SetInt ("levelNumber",levelNo+1);
			if((levelNo+1)>unLockedLevels)
			{
				PlayerPrefs.SetInt ("unlockedLevels",(levelNo+1));
			}
		}  else if (GamePlayValues.isLevelFailed && !isMessageShown) {
			isMessageShown = true;
			Time.timeScale = 0;
			scoreValue = PlayerPrefs.GetInt ("PlayerTotalCash");
			failedScoreText.text = "$" + scoreValue.ToString();
			levelFailed.SetActive (true);
		} 
	}


	public void OnMenuClick()
	{
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
        isCompleted = false;
		isPaused = false;
		isMessageShown = false;

		// Restored before the load because the pause left it at 0 and the new scene would inherit
		// that.
		Time.timeScale = 1;
		gamePaused.SetActive (false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);

		Application.LoadLevel ("UIMainMenu");
	}
	public void OnRestartClick()
	{
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
        isCompleted = false;
        isPaused = false;
		isMessageShown = false;

		Time.timeScale = 1;
		gamePaused.SetActive (false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);
		gamePlay.SetActive (true);
	    
		// Reloads the current scene by build index, so it restarts whichever level scene is
		// running.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}
	public void OnResumeClick()
	{
		isCompleted = false;
		isPaused = false;
		isMessageShown = false;

        Time.timeScale = 1;
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		gamePaused.SetActive (false);
		gamePlay.SetActive (true);
	}

	/// <summary>
	/// The three control modes are exclusive, and the chosen mode's button is made non-interactable
	/// as its marker; GameObject.Find needs active objects with exactly these names.
	/// </summary>
	public void OnButtonControlClick()
	{
		GamePlayValues.isButtonsConrtol = true;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = false;
		GameObject.Find ("Buttons").GetComponent<Button> ().interactable = false;
		GameObject.Find ("Steering").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Accelerometer").GetComponent<Button> ().interactable = true;
	}
	public void OnSteeringControlClick()
	{
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = true;
		GamePlayValues.isAccelerometerConrtol = false;
		GameObject.Find ("Buttons").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Steering").GetComponent<Button> ().interactable = false;
		GameObject.Find ("Accelerometer").GetComponent<Button> ().interactable = true;
	}
	public void OnAccelerometerControlClick()
	{
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = true;
		GameObject.Find ("Buttons").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Steering").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Accelerometer").GetComponent<Button> ().interactable = false;
	}

	public void OnMusicOnClick()
	{
		GamePlayValues.isMusicOn = !GamePlayValues.isMusicOn;
		// musicImages[0] is shown when music is on and musicImages[1] when it is off.
		GameObject.Find ("On").GetComponent<Button> ().image.overrideSprite = GamePlayValues.isMusicOn?musicImages[0]:musicImages[1];
	}

	public void OnMoreGamesClick()
	{
		Application.OpenURL ("market://search?q=pub:Sample Publisher");
	}

	public void OnNextClick()
	{
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		isMessageShown = false;
        isCompleted = false;
		Time.timeScale = 1;
		levelNo = PlayerPrefs.GetInt ("levelNumber");
		Application.LoadLevel ("VehicleSelectionScene");
	}

	/// <summary>
	/// Clears the flags and the latch but leaves Time.timeScale at 0; OnNextVideoCompleted restores
	/// it.
	/// </summary>
	public void OnNextVideoClick()
	{
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		isMessageShown = false;
		isCompleted = false;
    }

    public void OnNextVideoCompleted(string str)
    {
        // Uses the levelNo read in Start, so after completion has already written levelNo + 1 this
        // writes the same values again rather than advancing twice.
        PlayerPrefs.SetInt("levelNumber", levelNo + 1);
        if ((levelNo + 1) > unLockedLevels)
        {
            PlayerPrefs.SetInt("unlockedLevels", (levelNo + 1));
        }

        print("KSAds I am in video completed");
        Time.timeScale = 1;
        levelNo = PlayerPrefs.GetInt("levelNumber");
        Application.LoadLevel("ItemSelectionScene");
    }

	public void OnPauseClick()
	{
		// Only raises the flag; the pause panel and the time freeze appear on the next Update.
		GamePlayValues.isGamePaused = true;
		isPaused = true;
        isCompleted = false;
    }

	public void OnCameraClick()
	{
    }
	public void OnRespawnClick()
	{

	}
	/// <summary>
	/// Zeroing forward and reverse input makes the brake override any throttle still held.
	/// </summary>
	public void OnBrakeClick(float val)
	{
		vehicleStandardInput.handbrakeInput = val;
		vehicleStandardInput.reverseInput = 0f;
		vehicleStandardInput.forwardInput = 0f;
	}
	public void OnRaceClick(float val)
	{
		vehicleStandardInput.forwardInput = val;
	}
	public void OnReverseClick(float val)
	{
		vehicleStandardInput.reverseInput = val;
	}
	/// <summary>
	/// Left and right both write steerInput, so the direction comes from the value each button
	/// passes.
	/// </summary>
	public void OnLeftClick(float val)
	{
		vehicleStandardInput.steerInput = val;
	}
	public void OnRightClick(float val)
	{
		vehicleStandardInput.steerInput = val;
	}
}
