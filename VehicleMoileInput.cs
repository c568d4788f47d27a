/*
 * Passes on-screen control values to a VehicleStandardInput taken from gamemanager in Start; left
 * and right both set steerInput, so the value passed decides direction, and the handbrake also
 * zeroes forward and reverse input.
 */
using UnityEngine;
using EVP;

public class VehicleMoileInput : MonoBehaviour {

	VehicleStandardInput VehicleStandardInput_script;
	public GameObject gamemanager;

	// Use this for initialization
	void Start () {
		VehicleStandardInput_script = gamemanager.GetComponent<VehicleStandardInput> ();	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public  void OnAcceleration(float val )
	{
		VehicleStandardInput_script.forwardInput = val;
	}
	public void OnReverse (float val)
	{
		VehicleStandardInput_script.reverseInput = val;
	}
   
	public void OnHandbreak(float val)
	{
		VehicleStandardInput_script.handbrakeInput = val;
		VehicleStandardInput_script.reverseInput = 0f;
		VehicleStandardInput_script.forwardInput = 0f;
	}

	public void OnLeft ( float val)
	{
		VehicleStandardInput_script.steerInput = val;
	}

	public void OnRight ( float val)
	{
		VehicleStandardInput_script.steerInput = val;
	}
}
