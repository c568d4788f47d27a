/*
 * A vehicle shop that steps through the children of vehicles by vehicleId 0 to 5, with cash held
 * in _Constants.TotalCash and saved under "TotalXps". Update rebuilds the button state every
 * frame: the arrows follow the id bounds, and for ids 1 to 5 the flags "R1" to "R5" decide whether
 * Select or Buy is shown, with an owned vehicle also written as the chosen character. BuyButton
 * charges a fixed price per id and sets the owned flag, or shows a short dialog through the Buy
 * coroutine when it cannot. Id 0 is free and is handled by SetDefaultVehicle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class _Character : MonoBehaviour {

	public GameObject vehicles;
	int vehicleId;
	public GameObject nextVehicle;
	public GameObject previousVehicle;
	public GameObject VehicleSelectButton;
	public GameObject Buy_Button;
	public Text cash;
	public GameObject BuyDialog;
	public GameObject SufficientBuy;
	public Text BuyText;






	/// <summary>
	/// Labels indexed by vehicleId; element 0 is the label shown for an owned vehicle, and the
	/// other entries are the prices shown for ids 1 to 5.
	/// </summary>
	static string[] unlock;
	static string[] unlock2;
	void Start () {
		Time.timeScale = 1f;

		// Seeds the saved cash with 0 on first run so TotalCash starts from a stored value.
		if (!PlayerPrefs.HasKey ("TotalXps")) {
			PlayerPrefs.SetInt ("TotalXps", 0);
		}

		_Constants.TotalCash = PlayerPrefs.GetInt ("TotalXps");
		

		unlock = new string[]{"SELECTED","5000","10000","15000","20000","25000"};
		SetDefaultVehicle();
		
		ConsoliAds.Instance.ShowBanner(0);
	}


	void Update () 
	{
		cash.text = _Constants.TotalCash.ToString();
		// Id 5 is the last vehicle, so vehicles needs at least six children for the navigation
		// indexes.
		if (vehicleId == 5)
		{
			if(nextVehicle.activeSelf)
			{
				nextVehicle.SetActive(false);
			}
		}
		else
		{
			nextVehicle.SetActive(true);
		}
		// At id 0 SetDefaultVehicle runs every frame, reactivating child 0 and writing character 0
		// each time.
		if(vehicleId==0)
		{
			SetDefaultVehicle();
			if(previousVehicle.activeSelf)
		{	previousVehicle.SetActive(false);
			Buy_Button.SetActive(false);
			VehicleSelectButton.SetActive(true);
		}
		}
		else
		{
			previousVehicle.SetActive(true);
			// A missing "R" key reads as 0, so a vehicle that was never bought falls through to
			// the Buy state.
			if(PlayerPrefs.GetInt ("R1") == 1 && vehicleId==1)
			{
				BuyText.text = unlock[0];
				VehicleSelectButton.SetActive(true);
				Buy_Button.SetActive(false);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
			}
			else if(PlayerPrefs.GetInt ("R2") == 1 && vehicleId==2)
			{
				BuyText.text = unlock[0];
				VehicleSelectButton.SetActive(true);
				Buy_Button.SetActive(false);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
			}
			else if(PlayerPrefs.GetInt ("R3") == 1 && vehicleId==3)
			{
				BuyText.text = unlock[0];
				VehicleSelectButton.SetActive(true);
				Buy_Button.SetActive(false);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
			}
			else if(PlayerPrefs.GetInt ("R4") == 1 && vehicleId==4)
			{
				BuyText.text = unlock[0];
				VehicleSelectButton.SetActive(true);
				Buy_Button.SetActive(false);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
			}
			else if(PlayerPrefs.GetInt ("R5") == 1 && vehicleId==5)
			{
				BuyText.text = unlock[0];
				VehicleSelectButton.SetActive(true);
				Buy_Button.SetActive(false);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
			}
			else
			{
				VehicleSelectButton.SetActive(false);
				Buy_Button.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Started by name from BuyButton; shows the dialog for three seconds of scaled time, which
	/// Start sets to run at normal speed.
	/// </summary>
	IEnumerator Buy()
	{
		BuyDialog.SetActive(true);
		yield return new WaitForSeconds (3.0f);
		BuyDialog.SetActive(false);
		StopCoroutine("Buy");
	}

	public void OnBuyClick()
	{
		SufficientBuy.SetActive(true);
	}

	public void Buycancel()
	{
		SufficientBuy.SetActive(false);
	}

	public void BuyButton()
	{
		if(vehicleId==1)
		{
			// With 7000 cash at id 1, 2000 is saved and "R1" is set; with less than 5000, or with
			// R1 already set, the dialog is shown and nothing is charged.
			if(_Constants.TotalCash >= 5000 && PlayerPrefs.GetInt ("R1") != 1)
			{
				_Constants.TotalCash = _Constants.TotalCash - 5000;

				PlayerPrefs.SetInt ("TotalXps", _Constants.TotalCash);
				PlayerPrefs.SetInt ("R1",1);
				SufficientBuy.SetActive(false);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
			
			}
			else
			{
				StartCoroutine("Buy");
				SufficientBuy.SetActive(false);
			}
		}
		else if(vehicleId == 2)
		{
			
			if(_Constants.TotalCash >= 10000 && PlayerPrefs.GetInt ("R2") != 1)
			{
				_Constants.TotalCash = _Constants.TotalCash - 10000;
				PlayerPrefs.SetInt ("R2",1);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
				PlayerPrefs.SetInt ("TotalXps", _Constants.TotalCash);
				SufficientBuy.SetActive(false);
				
			}
			else
			{
				StartCoroutine("Buy");
				SufficientBuy.SetActive(false);
			}
		}
		else if(vehicleId == 3)
		{
			
			if(_Constants.TotalCash >= 15000 && PlayerPrefs.GetInt ("R3") != 1)
			{
				_Constants.TotalCash = _Constants.TotalCash - 15000;
				PlayerPrefs.SetInt ("R3",1);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
				PlayerPrefs.SetInt ("TotalXps", _Constants.TotalCash);
				SufficientBuy.SetActive(false);
				
			}
			else
			{
				StartCoroutine("Buy");
				SufficientBuy.SetActive(false);
			}
		}
		else if(vehicleId == 4)
		{
			
			if(_Constants.TotalCash >= 20000 && PlayerPrefs.GetInt ("R4") != 1)
			{
				_Constants.TotalCash = _Constants.TotalCash - 20000;
				PlayerPrefs.SetInt ("R4",1);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
				PlayerPrefs.SetInt ("TotalXps", _Constants.TotalCash);
				SufficientBuy.SetActive(false);
				
			}
			else
			{
				StartCoroutine("Buy");
				SufficientBuy.SetActive(false);
			}
		}
		else if(vehicleId == 5)
		{
			
			if(_Constants.TotalCash >= 25000 && PlayerPrefs.GetInt ("R5") != 1)
			{
				_Constants.TotalCash = _Constants.TotalCash - 25000;
				PlayerPrefs.SetInt ("R5",1);
				PlayerPrefs.SetInt(_Constants.Character, vehicleId);
				PlayerPrefs.SetInt ("TotalXps", _Constants.TotalCash);
				 SufficientBuy.SetActive(false);

			

			}
			else
			{
				StartCoroutine("Buy");
				SufficientBuy.SetActive(false);
			}

		}

	}

	/// <summary>
	/// Shows child 0, resets the id and label, and stores vehicle 0 as the chosen character.
	/// </summary>
	void SetDefaultVehicle()
	{
		vehicles.transform.GetChild (0).gameObject.SetActive (true);
		vehicleId = 0;
		BuyText.text = unlock[0];
		PlayerPrefs.SetInt(_Constants.Character, vehicleId);
	}

	public void OnSelect()
	{
        _Constants.Adcheck = true;
        Application.LoadLevel("UILevelSelection");
	}
	public void OnBack()
	{
		Application.LoadLevel ("UIMainMenu");
	}

	public void OnNextVehicle()
	{
		Buycancel ();
		if (nextVehicle.activeSelf) {
			// Moves only while the next arrow is visible, which Update hides at id 5; for example,
			// going from id 2 to 3 hides child 2, shows child 3 and sets the label to "15000".
			vehicleId++;
			if(vehicleId<=5)
			{
				BuyText.text = unlock[vehicleId];
				vehicles.transform.GetChild(vehicleId-1).gameObject.SetActive(false);
				vehicles.transform.GetChild(vehicleId).gameObject.SetActive(true);
			}

		}
	}

	public void OnPreviousVehicle()
	{   
		Buycancel ();
		if (previousVehicle.activeSelf) {
			// Mirror of OnNextVehicle: going from id 1 to 0 hides child 1, shows child 0 and sets
			// the label to unlock[0].
			vehicleId--;
			if(vehicleId>=0)
			{
				BuyText.text = unlock[vehicleId];
				vehicles.transform.GetChild(vehicleId+1).gameObject.SetActive(false);
				vehicles.transform.GetChild(vehicleId).gameObject.SetActive(true);
			}
		}
	}
}
