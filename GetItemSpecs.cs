/*
 * Holds one shop item's specs as text; Scenes fills one per vehicle object.
 */
using UnityEngine;

public class GetItemSpecs : MonoBehaviour {

	public string itemName;
	public string itemPower;
	public string itemSpeed;
	public string itemBrake;
	public string itemPrice;
}
