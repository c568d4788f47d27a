/*
 * Main menu buttons: Play loads the vehicle selection scene, the store buttons open store pages,
 * Rate Us also sets isRateUsDone, and Exit swaps the game panel for a confirm panel whose Yes
 * button quits.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour {

	public GameObject exitPanel;
	public GameObject rateUsPanel;
	public GameObject gamePanel;

	// Use this for initialization
	void Start () {
	
	}



	// Update is called once per frame
	void Update () {
		// GetKey stays true while the key is held, so this runs on every such frame; setting the
		// same panels again has no further effect.
		if (Input.GetKey (KeyCode.Escape)) {
			gamePanel.SetActive (false);
			exitPanel.SetActive (true);
		}
	}
    public void OnPlayClick()
    {
        Application.LoadLevel("VehicleSelectionScene");
    }

    public void OnMoreGamesClick()
	{
        Application.OpenURL("market://search?q=pub:Sample Publisher");
	}
	public void OnRateUsClick()
	{
		PlayerPrefs.SetInt ("isRateUsDone",1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.thisgame");
	}
	public void OnExitClick()
	{
		gamePanel.SetActive (false);
		exitPanel.SetActive (true);
	}
	public void OnNoClick()
	{
		exitPanel.SetActive (false);
		gamePanel.SetActive (true);
	}
	public void OnYesClick()
	{
        Application.Quit();
	}
}
