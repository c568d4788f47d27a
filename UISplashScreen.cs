using UnityEngine;
using System.Collections;

public class UISplashScreen : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
	void Start () {
		// Waits 2 seconds of scaled time before opening the main menu, so a timeScale of 0 would
		// hold the splash.
		StartCoroutine (NextScene (2.0f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator NextScene (float waitTime)
	{
		Debug.Log ("I am in this method");
		yield return new WaitForSeconds (waitTime);
		Application.LoadLevel ("UIMainMenu");
	}
}
