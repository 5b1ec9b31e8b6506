/*
 * Singleton that drives a level's play, pause, win and lose states and their UI panels. Pause, Win
 * and Lose set Time.timeScale to 0, swap the active panels and pause the listed audio sources, and
 * Resume reverses a pause. Win and Lose both end in ResaltDisplay, which fills the result panel.
 * AddMoney counts a kill and adds money to both the level tally and the saved MagazinBihaviour
 * total.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

	public enum GameState { 

		pause, 
		play,
		lose,
		win
	}




	/// <summary>
	/// Assigned in Awake; EndPoint reaches the controller through it.
	/// </summary>
	public static GameController instance;


	public Text textMoney;

	public GameObject  objTextLoad;


	public GameObject objPause;
	public GameObject objWin;
	public GameObject objLose;
	public GameObject objGame;
	
	public GameObject objBtnNextLavel;

	[Header("TextLose")]
	public GameObject objPanelResult;
	public Text textDistance;
	public Text textLoseMoney;
	public Text textKills;
	
	
	[Space(15)]
	public AudioSource[] audioSources;

	public GameState state;
	public int countKills;
	public int countMoney;
	public float countMeters;

	[HideInInspector]
	public CarUserControl scriptCar;


public Text textLoseReason;
    private void Awake()
	{
		instance = this;


		if (textMoney != null)
			textMoney.text = MagazinBihaviour.moneyCount.ToString();
		

		state = GameState.play;
		// A scene loaded after a frozen pause, win or lose would otherwise start with time
		// stopped.
		Time.timeScale = 1;
	}






	private void Update()
	{
	}

    public void Pause()
	{
		state = GameState.pause;
		Time.timeScale = 0;

		objGame.SetActive(false);

		objPause.SetActive(true);

		OffSounds();
	}
	public void LoaeLavel(string str)
	{
		SceneManager.LoadScene(str);
	}


	public void Reload()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		Time.timeScale = 1;
	}


	public void Menu()
	{
		SceneManager.LoadScene("menu");
		Time.timeScale = 1;
	}


	public void Resume()
	{
		
		
		Time.timeScale = 1;
		objPause.SetActive(false);
		objGame.SetActive(true);
		 OnSources();
		
		state = GameState.play;
	}

	public void Win()
	{


		Time.timeScale = 0;
		objWin.SetActive(true);
		OffSounds();

		// Finishing the Forest scene stores the DesertLavel flag in PlayerPrefs.
		if (SceneManager.GetActiveScene().name == "Forest"){ PlayerPrefs.SetInt ("DesertLavel", 1); }
			
		state = GameController.GameState.win;
		
		objGame.SetActive(false);
		
		if (objBtnNextLavel != null) { objBtnNextLavel.SetActive(true);}
		
		ResaltDisplay();
		
	}
	
	public void Lose()
	{
		
		// Returns early on repeated calls, so the lose panel, sounds and reason are set only once.
		if (state == GameState.lose) return;

		Time.timeScale = 0;
		objLose.SetActive(true);
		
		objGame.SetActive(false);
		OffSounds();
		
		state = GameController.GameState.lose;

	// A fuel value of zero or less gives the fuel reason; any other value means time ran out.
	if (scriptCar.currFuel <= 0)
			{
			textLoseReason.text = "OUT OF FUEL";
			} else {
			textLoseReason.text = "TIME IS OVER";
			}
		
		ResaltDisplay();
		
	}
	
	private void ResaltDisplay ()
	{
		objPanelResult.SetActive(true);

		textKills.text = "Kills "+countKills.ToString();
		textLoseMoney.text = "Money "+countMoney.ToString();

		// countMeters takes the Player's x position, but the displayed distance comes from
		// PlayerBihaviour.GetDist rounded to one decimal.
		countMeters = GameObject.FindGameObjectWithTag("Player").transform.position.x;
		
		textDistance.text = "Distance "+System.Math.Round(PlayerBihaviour.instance.GetDist(),1).ToString () ;
		
	}

	

	private void OffSounds()
	{
		foreach( AudioSource source in audioSources )
		{
			source.Pause();
		}
	}
	private void OnSources()
	{
		foreach( AudioSource source in audioSources )
		{
			source.Play();
		}
	}

	public void AddMoney(int count)
	{
		countKills++;
		 countMoney += count;
		 
		MagazinBihaviour.moneyCount +=count;
		PlayerPrefs.SetInt("Money", MagazinBihaviour.moneyCount);
	}

	public void NextLavel()
	{
		SceneManager.LoadScene("Desert");
	}
}
