/*
 * Shows Heyzap interstitial ads on a countdown kept in unscaled time, so it keeps running while
 * the game is frozen. OnEnable resets the countdown to updatetime, and when showOnEnable is set,
 * Show cuts it to loadtime. Update shows an ad once the countdown drops below zero and an ad is
 * available. The listener registered in Awake freezes time and mutes audio while an ad is on
 * screen, and restores both and fetches the next ad when it hides.
 */
using UnityEngine;
using System;
using Heyzap;

public class GBNHZshow : MonoBehaviour {
	
	

	
	public float loadtime = 1;
	public float updatetime = 120;
	
	private bool isPause = false;

	public float t;
	
	
	public bool showOnEnable = true;

	void Awake() {
		
		
	HZInterstitialAd.AdDisplayListener listener = delegate( string adState, string adTag ) {
            if ( adState.Equals( "show" ) ) {
				
				PauseOn();

            }
            if ( adState.Equals( "hide" ) ) {
            	
				PauseOff();

				HZInterstitialAd.Fetch();
            }
            if ( adState.Equals( "click" ) ){

            }
            if ( adState.Equals( "failed" ) ) { }
            if ( adState.Equals( "available" ) ) { }
            if ( adState.Equals( "fetch_failed" ) ) { }
            if ( adState.Equals( "audio_starting" ) ) {  }
            if ( adState.Equals( "audio_finished" ) ) { }
        };

		HZInterstitialAd.SetDisplayListener( listener );

	}

	void OnEnable(){
	
	t = updatetime;
	
    if (showOnEnable)
    	Show();
	
	HZInterstitialAd.Fetch();
	
	}

    /// <summary>
    /// Records whether the game was already paused before the ad, so PauseOff can leave it paused.
    /// </summary>
    void PauseOn(){

        if (Time.timeScale == 0)
            isPause = true;
            
        Time.timeScale = 0;
        AudioListener.volume = 0;
    } 

    void PauseOff(){

        Time.timeScale = 1;
        if (isPause)
        {
            Time.timeScale = 0;
            isPause = false;
        }

        AudioListener.volume = 1;
    }
    
	public void Show() {
		
		Debug.Log( "Show ADS" );
		
		        t =   loadtime;

	}
	
	public void ShowNow() {
		
		Debug.Log( "Show ADS" );
		
		if (HZInterstitialAd.IsAvailable())
		{
        t = updatetime;
		HZInterstitialAd.Show();
		}

	}

	// Update is called once per frame
	void Update() {
        
	 t -= Time.unscaledDeltaTime;
		
		if( t < 0 )
		{
		    if (HZInterstitialAd.IsAvailable())
		    {
             t = updatetime;
     		 HZInterstitialAd.Show();
            }
      
		
			// With no ad available, the countdown waits until 1.2 times loadtime past zero before
			// falling back to updatetime; with loadtime 1, that is below -1.2.
			if( t < -loadtime*1.2f )
			{
				t = updatetime;
			}
			
		}
		
		
	}

}
