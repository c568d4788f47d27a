// Stand-in for the vehicle physics asset's input component (EVP.VehicleStandardInput): the four inputs the
// on-screen buttons set; nothing drives a vehicle from them here.
using UnityEngine;

namespace EVP {

	public class VehicleStandardInput : MonoBehaviour {
		public float forwardInput;
		public float reverseInput;
		public float handbrakeInput;
		public float steerInput;
	}
}
