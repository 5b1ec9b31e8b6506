/*
 * Starts the Heyzap SDK when the scene starts, opens its mediation test suite if testAds is set,
 * then prefetches an interstitial ad.
 */
using UnityEngine;
using Heyzap;

public class GBNHZinit : MonoBehaviour {
	public bool testAds;

	void Start() {
			
 		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", 1);
		Debug.Log("HEYZAP IS LOADED");
		
		
		 if( testAds )
		 	HeyzapAds.ShowMediationTestSuite();
			
            HZInterstitialAd.Fetch();
            
 	}
	
}
