// Stand-in for the ConsoliAds ad SDK: a banner request only logs "ad: banner N"; no ad is shown.
using UnityEngine;

public class ConsoliAds {

	public static ConsoliAds Instance = new ConsoliAds ();

	public void ShowBanner (int index) { Engine.Print ("ad: banner " + index); }
}
