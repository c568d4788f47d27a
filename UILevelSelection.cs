using UnityEngine;

public class UILevelSelection : MonoBehaviour {

	public GameObject levelsSelection;
	public int totalLevels;
	public bool isLevelClicked = false;
	public GameObject loadingScreen;
	int unLockedLevels;
	int levelNo;
    int oldLevel = -1;

	// Use this for initialization
	void Start () {
		// A missing key reads as 0, and this is turned into 1 so the first level is always
		// playable.
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");

		Debug.Log ("-------------------   " + unLockedLevels);
		if(unLockedLevels==0) PlayerPrefs.SetInt("unlockedLevels",1); // It will unlock first Level only
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		// Starts at child 1 because the first level has no lock to remove. Child i is level i+1.
		// After the last level is completed the count is one past the last button, so it stops there.
		for (int i = 1; i < unLockedLevels && i < levelsSelection.transform.childCount; i++) {
            levelsSelection.transform.GetChild(i).FindChild("Lock").gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
    
	}
	/// <summary>
	/// levelNo is 1-based, and child levelNo-1 is that level's button. A locked level is still
	/// highlighted, but it cannot be started.
	/// </summary>
	public void OnLevelClick(int levelNo)
	{
		isLevelClicked = false;
		levelsSelection.transform.GetChild ((levelNo - 1)).FindChild ("Selected").gameObject.SetActive (true);
		// Only the previous highlight is cleared. Clicking the same level twice keeps it
		// highlighted.
		if (oldLevel == -1 || oldLevel != levelNo)
		{
			if (oldLevel > -1) levelsSelection.transform.GetChild ((oldLevel - 1)).FindChild ("Selected").gameObject.SetActive (false);
			oldLevel = levelNo;
		}
		
		
		if (levelNo <= unLockedLevels) {
			isLevelClicked = true;
			PlayerPrefs.SetInt("levelNumber",levelNo);
		}
	}

	public void OnNextClick()
	{
		// Next does nothing until an unlocked level has been clicked, and the flag is cleared so a
		// double tap does not load twice.
		if (isLevelClicked) {
			isLevelClicked = false;
			loadingScreen.SetActive (true);
            Application.LoadLevel("GamePlay");
		}
	}

	public void OnBackClick()
	{
        Application.LoadLevel("VehicleSelectionScene");
	}
	public void OnImageClicked(int iconNo)
	{
		if (iconNo == 1) {
            Application.OpenURL ("market://details?id=com.example.game1"); //Transport Horse
		} else if (iconNo == 2) {
            Application.OpenURL ("market://details?id=com.example.game2");		// Robber City
		} 
		else if (iconNo == 3) {
            Application.OpenURL ("market://details?id=com.example.game3"); // Angry Bull
		}
		else if (iconNo == 4) {
            Application.OpenURL ("market://details?id=com.example.game4");  // Ambulance
		}
		else if (iconNo == 5) {
            Application.OpenURL ("market://details?id=com.example.game5");     // Horse Racing
		}
	}
}
