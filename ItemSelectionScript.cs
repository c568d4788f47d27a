/*
 * A vehicle shop screen that shows one item of goItemSelection at a time, fills the spec texts
 * from that item's GetItemSpecs component, and lets the player buy it with cash stored in
 * PlayerPrefs or choose it for play. vehicleIndex_counter is the shared cursor: the forward and
 * previous handlers switch which item is active and refresh the texts, Update shows or hides the
 * arrow buttons from it every frame, and the buy and select handlers read it. Ownership is kept as
 * "car_<index>" keys, and the price charged comes from goItemSelectionPrice at the same index, not
 * from the displayed price text. A failed purchase shows an Android toast through the Java bridge.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSelectionScript : MonoBehaviour {

	/// <summary>
	/// Looked up by vehicleIndex_counter, so it needs an entry for every element of
	/// goItemSelection; for example, index 2 charges 10000, while index 0 costs nothing.
	/// </summary>
	int[] goItemSelectionPrice = new int[]{0,5000,10000,15000,20000,25000};
	public Text your_Balnce;
	/// <summary>
	/// Array order is the browsing order, and Start reads element 0, so it must not be empty and
	/// each element needs a GetItemSpecs component.
	/// </summary>
	public GameObject[] goItemSelection;
	public GameObject[] Item_Spec_Panel;

	public Text titemName;
	public Text titemPower;
	public Text titemSpeed;
	public Text titemBrake;
	public Text titemPrice;

	/// <summary>
	/// Stays within 0 to endCounter - 1 because both navigation handlers check the bounds before
	/// they move.
	/// </summary>
	int vehicleIndex_counter;
	int endCounter;

	public	GameObject Nobalance_Panel;

	public GameObject forwardButton;
	public GameObject previousButton;

	public GameObject buy_button;
	public GameObject select_button;
	private string toastString;
	private AndroidJavaObject currentActivity;

	// Use this for initialization
	void Start () {
		// The texts are filled from item 0 here, whichever item is active in the scene.
		endCounter =  goItemSelection.Length;
		titemName.text = goItemSelection[0].GetComponent<GetItemSpecs>().itemName ;
		titemPower.text = goItemSelection [0].GetComponent<GetItemSpecs> ().itemPower ;
		titemSpeed.text = goItemSelection [0].GetComponent<GetItemSpecs> ().itemSpeed;
		titemBrake.text = goItemSelection [0].GetComponent<GetItemSpecs> ().itemBrake;
		titemPrice.text = goItemSelection [0].GetComponent<GetItemSpecs> ().itemPrice;
		vehicleIndex_counter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// A missing key reads as 0, so a new player and a zero or negative balance all show "$00".
		if (PlayerPrefs.GetInt ("PlayerTotalCash") <= 0) {
			your_Balnce.text = "$00";
		} else {
			your_Balnce.text = "$" + PlayerPrefs.GetInt ("PlayerTotalCash").ToString();
		}

		// With six items the forward arrow hides at index 5 and the previous arrow at index 0.
		if (vehicleIndex_counter >= endCounter - 1) {
			forwardButton.SetActive (false);
		} else {
			forwardButton.SetActive (true);
		}
		if (vehicleIndex_counter <= 0){
			previousButton.SetActive (false);
		} else {
			previousButton.SetActive (true);
		}
	}
	public void OnSelectClick()
	{
		Application.LoadLevel ("UILevelSelection");
		PlayerPrefs.SetInt ("VehicleId",vehicleIndex_counter);
	}

	public void OnBuyClick()
	{
		int value = 0;
		// With 12000 cash at index 2 (price 10000), the check passes, 2000 is saved, and "car_2"
		// is set; with 8000 the balance stays and the toast is shown.
		if (PlayerPrefs.GetInt ("PlayerTotalCash") >= goItemSelectionPrice[vehicleIndex_counter]) {
			value = PlayerPrefs.GetInt ("PlayerTotalCash") - goItemSelectionPrice [vehicleIndex_counter];
			PlayerPrefs.SetInt ("PlayerTotalCash", value);
			select_button.SetActive (true);
			buy_button.SetActive (false);

			// The navigation handlers test only whether this key exists with HasKey, not its
			// value.
			PlayerPrefs.SetInt ("car_" + vehicleIndex_counter, 1);
		} else {
			MyShowToastMethod ();
		}

	}
	public void OnBackClick()
	{
		Application.LoadLevel ("UIMainMenu");
	}

	public void OnForwardClick()
	{
		Nobalance_Panel.SetActive (false);
		if (vehicleIndex_counter < endCounter - 1) {
			goItemSelection [vehicleIndex_counter].SetActive (false);
			vehicleIndex_counter++;
			goItemSelection [vehicleIndex_counter].SetActive (true);
			titemName.text = goItemSelection[vehicleIndex_counter].GetComponent<GetItemSpecs>().itemName ;
			titemPower.text = goItemSelection [vehicleIndex_counter].GetComponent<GetItemSpecs> ().itemPower ;
			titemSpeed.text = goItemSelection [vehicleIndex_counter].GetComponent<GetItemSpecs> ().itemSpeed;
			titemBrake.text = goItemSelection [vehicleIndex_counter].GetComponent<GetItemSpecs> ().itemBrake;
			titemPrice.text = goItemSelection [vehicleIndex_counter].GetComponent<GetItemSpecs> ().itemPrice;	
			// After a forward step the index is at least 1, so Buy is shown first and the HasKey
			// check below switches owned items to Select.
			if (vehicleIndex_counter != 0) {
				select_button.SetActive (false);
				buy_button.SetActive (true);
			}

			if(PlayerPrefs.HasKey("car_" + vehicleIndex_counter)){
				select_button.SetActive (true);
				buy_button.SetActive (false);
			}
		}
	}
	public void OnPreviousClick()
	{
		if (vehicleIndex_counter > 0) {
			goItemSelection [vehicleIndex_counter].SetActive (false);
			vehicleIndex_counter--;
			goItemSelection [vehicleIndex_counter].SetActive (true);
			titemName.text = goItemSelection[vehicleIndex_counter].GetComponent<GetItemSpecs>().itemName ;
			titemPower.text = goItemSelection [vehicleIndex_counter].GetComponent<GetItemSpecs> ().itemPower ;
			titemSpeed.text = goItemSelection [vehicleIndex_counter].GetComponent<GetItemSpecs> ().itemSpeed;
			titemBrake.text = goItemSelection [vehicleIndex_counter].GetComponent<GetItemSpecs> ().itemBrake;
			titemPrice.text = goItemSelection [vehicleIndex_counter].GetComponent<GetItemSpecs> ().itemPrice;
			// Index 0 is the free item, so stepping back to it always shows Select.
			if (vehicleIndex_counter != 0) {
				select_button.SetActive (false);
				buy_button.SetActive (true);
			} else {
				select_button.SetActive (true);
				buy_button.SetActive (false);
			}

			if (PlayerPrefs.HasKey ("car_" + vehicleIndex_counter)) {
				select_button.SetActive (true);
				buy_button.SetActive (false);
			}
		}
	}
	public void MyShowToastMethod()
	{
		showToastOnUiThread("Your Balance is Insufficient");
	}
	private void showToastOnUiThread(string toastString)
	{
		// The message goes into a field because the AndroidJavaRunnable callback takes no
		// parameters, and runOnUiThread is used because Android toasts are created on the UI
		// thread.
		AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		this.toastString = toastString;
		currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (showToast));
	}
	/// <summary>
	/// Runs on the Android UI thread and relies on currentActivity and toastString set just before
	/// by showToastOnUiThread.
	/// </summary>
	private void showToast()
	{
		Debug.Log ("Running on UI thread");
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject> ("getApplicationContext");
		AndroidJavaClass ToastBuilder = new AndroidJavaClass ("android.widget.Toast");
		AndroidJavaObject javaString = new AndroidJavaObject ("java.lang.String", toastString);
		AndroidJavaObject toast = ToastBuilder.CallStatic<AndroidJavaObject> ("makeText", context, javaString, ToastBuilder.GetStatic<int> ("LENGTH_SHORT"));
		toast.Call ("show");
	}
}
