/*
 * Loads one Heyzap rewarded ad for a button and then destroys its own GameObject. Awake sets a
 * loadtime countdown and fetches an ad. Update, on unscaled time, shows the ad once it is
 * available, or gives up when the countdown passes zero, and calls the button's EndLoading in
 * either case. The listener registered in Start pauses the game during the ad, and when the ad
 * hides it adds 30 through MagazinBihaviour.Reward if rewardType is 0.
 */
using UnityEngine;
using System;
using Heyzap;

public class GBNHZshowReward : MonoBehaviour {
	
	
    public  GameObject btn;
    public  int rewardType;


	private bool isPause = false;

	private float t;
	
	private bool showOnEnable = true;

	private float loadtime =3.5f;
	private float updatetime = 10000;

    // Use this for initialization
     void Awake() {
	 ShowReward();   
     }

	void Start() {
		
		 print("Start");
		 
		  HZIncentivizedAd.AdDisplayListener listener = delegate( string adState, string adTag ) {
          
if(adState.Equals("show")){
				
	PauseOn();
}

if(adState.Equals("hide")){
            	
	PauseOff();
	
	if (rewardType == 0){
		
		MagazinBihaviour.instance.Reward(30);
		
	} else if (rewardType == 1)
	{
		
	}
	
		
	PauseOff();

} 
            if( adState.Equals("click") ) { }
            if( adState.Equals("failed") ) { }
            if( adState.Equals("available") ) { }
            if( adState.Equals("fetch_failed") ) { }
            if( adState.Equals("audio_starting") ) { }
            if( adState.Equals("audio_finished") ) { }

        };

		HZIncentivizedAd.SetDisplayListener( listener );


		}

    void PauseOn(){

        // isPause is recomputed on every show, so it reflects only whether time was already frozen
        // at that moment.
        isPause = Time.timeScale == 0;
        Time.timeScale = 0;
        AudioListener.volume = 0;
    } 

    void PauseOff(){

        Time.timeScale = 1;
        if (isPause)
        {
            Time.timeScale = 0;
        }

        AudioListener.volume = 1;
    }
    
	public void ShowReward() {
		
	    t =   loadtime;
		HZIncentivizedAd.Fetch();

	}

	// Update is called once per frame
	void Update() {
        
	 t -= Time.unscaledDeltaTime;
		// Checks start only below 2, so with loadtime 3.5 an ad can be shown no sooner than 1.5
		// seconds after ShowReward.
		if( t < 2 )
		{
		
	if( t < 0 )
		 { 
			btn.GetComponent<GBNHZbtnReward>().EndLoading();
			Destroy(this.gameObject);
		}
		
		    if(HZIncentivizedAd.IsAvailable())
		    {
             t = updatetime;    
     		 HZIncentivizedAd.Show(); 
     		 btn.GetComponent<GBNHZbtnReward>().EndLoading();
     		Destroy(this.gameObject);
     		
     		}

           
         
      
		}
	
		
	}

}
