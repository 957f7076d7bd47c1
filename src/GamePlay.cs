/*
 * Runs one gameplay scene. Start reads the chosen car and level from PlayerPrefs, keeps only those
 * objects, places the car, and sets the countdown, the enemy counter and the help screen. Progress
 * arrives through public calls from other scripts (ReduceObjects, EnemyCheck, ReduceScale) and
 * through UI button handlers. Many steps are chained with Invoke delays so animations can play
 * before screens change. The end paths GameComplete, GameOver and TimesUp each clear Timer, and
 * reloading the scene is how a level is replayed or advanced; unlocks, coins, sound and the rate
 * prompt live in PlayerPrefs keys.
 */
using UnityEngine;
using Invector.CharacterController;
using UnityEngine.UI;
using Invector;
using UnityEngine.Advertisements;

public class GamePlay : MonoBehaviour {

	public GameObject[] Players;
	public GameObject RCCCanvas;
	public int carNo,LevelNo;
	/// <summary>
	/// Timer gates the countdown in Update. OkClick, ResumeClick and ResumeLevel set it; pausing,
	/// replaying and the end screens clear it.
	/// </summary>
	public bool isJump,Timer;
	public AudioSource Roar;
	public Text time;
	public Text GameCompleteCoin,coin;
	public GameObject cam,LevelHelpCompleteScreen;
	public Text LevelCompleteText;

	/// <summary>
	/// fail and timesof record which reward the pending rewarded ad should grant. HandleShowResult
	/// reads them when the ad finishes.
	/// </summary>
	public static bool fail = false;
	public SelectedLevelInfo[] LevelsInfo;
	public SelectedLevelInfo LevelInfo;
	public GameObject[] Levels;
	public GameObject SelectedLevel,SelectedCar;
	public int Enemies;

	public GameObject[] Stars;
	public float timer;
	public GameObject Times;
	public static bool timesof;
	public int coins;
	public GameObject FailedScreen,PauseScreen, TimesUpScreen,LevelCompleteScreen,Loading;
	public GameObject RateUS;
	public Transform Scale;
	public GameObject EnemyCount, EnemyHealth;//Enemy Counter
	public bool SmallEnemy;

    public GameObject LevelHelp;
    public int TotalEnemies;

	public bl_MiniMap map;

	public bool EndEnim;
	public bool Kicks,LevelCompleteCheck;

	private bool CheckEnemyDead;
	public Text Count;

	/// <summary>
	/// These are running totals of destroyed objects per kind, compared against the level's targets
	/// in ReduceObjects.
	/// </summary>
	public int Car, Signboard, Streetels, BusStop, Containers, Benches, MetalFence, Fence, Streetlamps, Trees, Humans;



	/// <summary>
	/// The order matters here: SelectCar must set SelectedCar before LevelModeSelect positions it.
	/// SetTimer runs once to draw the starting time before Timer is set.
	/// </summary>
	void Start ()
	{
		isJump = true;
		LevelCompleteCheck = true;
		carNo = PlayerPrefs.GetInt ("Car");

		LevelNo = PlayerPrefs.GetInt ("LevelNo");
		CheckEnemyDead = false;
		StartScreen ();
		SelectCar ();
		LevelModeSelect ();
		SetTimer ();
	}



	public void StartScreen()
	{
		LevelHelpCompleteScreen.SetActive (false);
		EndEnim = true;
		SmallEnemy = true;
		Kicks = true;
		coin.text = PlayerPrefs.GetInt ("Coins").ToString ();

		LevelHelp.SetActive (true);

		fail = false;
		timesof = false;

		RateUS.SetActive (false);
		Loading.SetActive (false);
		FailedScreen.SetActive (false);
		TimesUpScreen.SetActive (false);
		LevelCompleteScreen.SetActive (false);
		PauseScreen.SetActive (false);
		TotalEnemies = 0;
		EnemyCount.SetActive (false);
		EnemyHealth.SetActive (false);

	}


	/// <summary>
	/// Each reported count is added to its running total. The level is complete once every total
	/// reaches its LevelInfo target: with a target of 3 trees and 0 of everything else, the third
	/// reported tree triggers completion.
	/// </summary>
	public void ReduceObjects(int Car, int Signboard, int Streetels,int BusStop, int Containers, int Benches, int MetalFence, int Fence, int Streetlamps, int Trees, int Humans)												
	{
		
		this.Car += Car;
		this.Signboard += Signboard;
		this.Streetels += Streetels;
		this.BusStop += BusStop;
		this.Containers += Containers;
		this.Benches += Benches;
		this.MetalFence += MetalFence;
		this.Fence += Fence;
		this.Streetlamps += Streetlamps;
		this.Trees += Trees;
		this.Humans += Humans;

		// LevelCompleteCheck makes this fire only once, so later reports do not schedule
		// GameComplete again.
		if (this.Car >= LevelInfo.Car && this.Signboard >= LevelInfo.Signboard && this.Streetels >= LevelInfo.Streetels && this.BusStop >= LevelInfo.BusStop && this.Containers >= LevelInfo.Containers && this.Benches >= LevelInfo.Benches && this.MetalFence >= LevelInfo.MetalFence && this.Fence >= LevelInfo.Fence && this.Streetlamps >= LevelInfo.Streetlamps && this.Trees >= LevelInfo.Trees && this.Humans >= LevelInfo.Humans && LevelCompleteCheck) {

			LevelCompleteCheck = false;
			RCCCanvas.SetActive (false);
			cam.SetActive (false);
			Invoke ("GameComplete", 3f);
		}

	}



	public void FlightConversion()
	{
	}

	public void CarEnterCall()
	{
	}
	/// <summary>
	/// isJump blocks new jumps until CancelJump runs 0.7 s later. JumpCheck is held only for the
	/// first 0.3 s.
	/// </summary>
	public void JumpClick()
	{
		if (isJump) {
			SelectedCar.GetComponent<Animation> ().CrossFade ("idle");
			SelectedCar.GetComponent<vThirdPersonController> ().JumpCheck = true;
			SelectedCar.GetComponent<vThirdPersonController> ().JumpAnimationCheck = true;
			isJump = false;
			Invoke ("CancelUp", 0.3f);
			Invoke ("CancelJump", 0.7f);
		}
	}
	public void CancelUp()
	{
		SelectedCar.GetComponent<vThirdPersonController> ().JumpCheck = false;
	}
	public void CancelJump()
	{
		SelectedCar.GetComponent<vThirdPersonController> ().JumpAnimationCheck = false;
		// Each jump ends by calling ExplosiveForce on the player.
		SelectedCar.GetComponent<playerFail> ().ExplosiveForce ();
		isJump = true;
	}
	public void CarExitCall()
	{
	}
	public void SimpleConversion()
	{
	}
	public void EnableHit()
	{
		Debug.Log ("Enable Hit is called");
		SelectedCar.GetComponent<PlayerWeapon3rdPerson> ().Attack = true;
		SelectedCar.GetComponent<vThirdPersonController> ().Flying = false;
		SelectedCar.GetComponent<Animation> ().CrossFade ("bite");
		// The roar starts only if it is not already playing, so repeated hits do not restart the
		// sound.
		if (!Roar.isPlaying) {
				Roar.Play ();
		}
		SelectedCar.GetComponent<Animation> ().wrapMode = WrapMode.Once;
	}
	public void DisableHit()
	{
		Debug.Log ("Disable Hit is called");
		// This is skipped while CheckEnemyDead is set, so the attack pose from EnemyCheck is kept
		// until ResumePanel clears that flag.
		if (!CheckEnemyDead) {
				Roar.Stop ();
				SelectedCar.GetComponent<PlayerWeapon3rdPerson> ().Attack = false;
				SelectedCar.GetComponent<vThirdPersonController> ().Flying = true;
		}
	}
	public void LevelModeSelect ()
	{
		// The level at index LevelNo is kept and the others are destroyed. SetLevelProperties then
		// reads LevelsInfo at the same index, so both arrays must share one order.
		for (int i = 0; i < Levels.Length; i++) {
			if (i == LevelNo) {

				SelectedLevel = Levels [i];

			} else {
				Destroy (Levels [i]);
			}
		}
		SelectedLevel.SetActive (true);
		SetLevelProperties ();
	}
	public void SetLevelProperties()
	{
		
		LevelInfo = LevelsInfo [LevelNo];
		SelectedCar.transform.position = LevelInfo.position.position;
		SelectedCar.transform.rotation = LevelInfo.position.rotation;

		timer = LevelInfo.Time;
		if (LevelInfo.isSmallEnemy) {
			EnemyCount.SetActive (true);
			// The enemy total is the number of objects tagged Respawn found at this point.
			TotalEnemies = GameObject.FindGameObjectsWithTag ("Respawn").Length;
			Enemies = TotalEnemies;
		}
		if (LevelInfo.isbigEnemy) {
			EnemyHealth.SetActive (true);
		}
	}
	void DeActivePlayer()
	{
		SelectedCar.SetActive (true);
		SimpleConversion ();
	}
	void ActiveParticles()
	{
	}
	void CancelParticles()
	{
	}
	public void OkClick()
	{
		Timer = true;
		LevelHelp.SetActive (false);
	}


	/// <summary>
	/// The counter shows remaining/total, and the coin balance is re-read every frame.
	/// </summary>
	void Update ()
	{
		Count.text = Enemies.ToString () + "/" + TotalEnemies.ToString ();
		coin.text = PlayerPrefs.GetInt ("Coins").ToString ();
		if (Timer) {
			SetTimer ();
		}
	}
	public void SetAngle()
	{
		SelectedCar.GetComponent<Animation> ().CrossFade ("bite");
			SelectedCar.GetComponent<Animation> ().wrapMode = WrapMode.Once;
	}
	/// <summary>
	/// Called when an enemy dies. It hides the controls and camera and plays the attack pose.
	/// CheckEnemyDead keeps DisableHit from undoing that pose until ResumePanel runs at 4 s.
	/// </summary>
	public void EnemyCheck()
	{
		RCCCanvas.SetActive (false);
		CheckEnemyDead = true;
		Enemies--;
		cam.SetActive (false);

		SelectedCar.GetComponent<PlayerWeapon3rdPerson> ().Attack = true;
		SelectedCar.GetComponent<vThirdPersonController> ().Flying = false;
			 
		SelectedCar.GetComponent<EstablishStat> ().EnablePlayer ();

		SelectedCar.GetComponent<Animation> ().CrossFade ("bite");
		Invoke ("SetAngle", 0.5f);
			SelectedCar.GetComponent<Animation> ().wrapMode = WrapMode.Once;
			Invoke ("ResumePanel", 4f);
		// On the last enemy, GameComplete runs at 4.5 s, after ResumePanel has restored the camera
		// and controls at 4 s.
		if (Enemies == 0) {
			Invoke ("GameComplete", 4.5f);
		}

	}

	public void ResumePanel()
	{
		CheckEnemyDead = false;
		RCCCanvas.SetActive (true);
		cam.SetActive (true);

		SelectedCar.GetComponent<EstablishStat> ().DisablePlayer ();
		SelectedCar.GetComponent<PlayerWeapon3rdPerson> ().Attack = false;
		SelectedCar.GetComponent<vThirdPersonController> ().Flying = true;
	}

	public void NextCLick()
	{
		// LevelNo moves on only if CurrentLevel shows a higher level is unlocked. Otherwise the
		// same level reloads.
		if (PlayerPrefs.GetInt ("CurrentLevel") > PlayerPrefs.GetInt ("LevelNo")) {
			PlayerPrefs.SetInt ("LevelNo", PlayerPrefs.GetInt ("LevelNo") + 1);
		}

		Loading.SetActive (true);
		Application.LoadLevel ("GamePlay");
		CallingAdds.instance.intersetial ();
	}
	public void SkipLevelCLick()
	{
		// fail marks the rewarded ad as a level skip. SkipLevel runs only after the ad finishes.
		fail = true;
		ShowUnityRewardedAd();
	}
	public void SkipLevel()
	{
		// Skipping never moves CurrentLevel past TotalLevels - 1. As in NextCLick, LevelNo then moves on
		// when a higher level is unlocked.
		if (PlayerPrefs.GetInt ("CurrentLevel") >= PlayerPrefs.GetInt ("TotalLevels") - 1) {
			PlayerPrefs.SetInt ("CurrentLevel", PlayerPrefs.GetInt ("CurrentLevel"));
		} else {
			PlayerPrefs.SetInt ("CurrentLevel", PlayerPrefs.GetInt ("CurrentLevel") + 1);
		}
		if (PlayerPrefs.GetInt ("CurrentLevel") > PlayerPrefs.GetInt ("LevelNo")) {
			PlayerPrefs.SetInt ("LevelNo", PlayerPrefs.GetInt ("LevelNo") + 1);
		}
		FailedScreen.SetActive (false);
		Loading.SetActive (true);
		Application.LoadLevel ("GamePlay");
		CallingAdds.instance.intersetial ();

	}
	public void LevelComplete()
	{
		SelectedCar.SetActive (false);
        LevelCompleteText.text = LevelInfo.LevelEndText;
        LevelHelpCompleteScreen.SetActive (true);
		

	}
	public void OKAnimCLick()
	{
		LevelHelpCompleteScreen.SetActive (false);
		LevelInfo.LevelAnimation.SetActive (true);
		Invoke ("GameComplete", 3f);
		CallingAdds.instance.intersetial ();
	}
	public void GameComplete()
	{
		RCCCanvas.SetActive (true);
		cam.SetActive (true);
		SelectedCar.SetActive (false);
		Timer = false;
		// LevelNo is zero-based, so the rate prompt can appear from the fourth level on.
		if (LevelNo >= 3) {

			RateImage ();
		}
		// The next level is unlocked only when the highest unlocked level is played and it is not
		// the last. With TotalLevels 10, CurrentLevel 4 and LevelNo 4, CurrentLevel becomes 5;
		// replaying LevelNo 2 leaves it at 4.
		if (PlayerPrefs.GetInt ("CurrentLevel") < PlayerPrefs.GetInt ("TotalLevels") - 1 && PlayerPrefs.GetInt ("LevelNo") >= PlayerPrefs.GetInt ("CurrentLevel")) {
			PlayerPrefs.SetInt ("CurrentLevel", PlayerPrefs.GetInt ("CurrentLevel") + 1);
		} else {
			PlayerPrefs.SetInt ("CurrentLevel", PlayerPrefs.GetInt ("CurrentLevel"));
		}
		LevelCompleteScreen.SetActive (true);
		ShowStar ();
		CallingAdds.instance.intersetial ();
	}
	public void ShowStar()
	{
		// Every completion adds 400 coins, replays included.
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins")+ 400);
        coin.text = PlayerPrefs.GetInt("Coins").ToString ();
	}
	public void GameOver()
	{
		Timer = false;
		FailedScreen.SetActive (true);
		CallingAdds.instance.intersetial ();

	}
	public void TimesUp()
	{
		Timer = false;
		// This mutes audio regardless of the Sound preference. ResumeLevel restores it only when
		// Sound is 0.
		AudioListener.volume = 0;
		SelectedCar.SetActive (false);
		TimesUpScreen.SetActive (true);
		CallingAdds.instance.intersetial ();
	}
	public void SelectCar()
	{
		// This uses the same keep-one, destroy-the-rest pattern as LevelModeSelect, with the Car
		// preference as the index.
		for (int i = 0; i < Players.Length; i++) {
			if (i == carNo) {

				SelectedCar = Players [i];

			} else {
				Destroy (Players [i]);
			}
		}
		SelectedCar.SetActive (true);
	}
	public void PauseClick()
	{
		Timer = false;
		// Audio is muted or restored only when the Sound preference is 0.
		if (PlayerPrefs.GetInt ("Sound") == 0)	AudioListener.volume = 0;
		PauseScreen.SetActive (true);
		CallingAdds.instance.intersetial ();
	}
	public void ReplayClick()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0)	AudioListener.volume = 1;
		Timer = false;
		Loading.SetActive (true);
		Application.LoadLevel ("GamePlay");
		CallingAdds.instance.intersetial ();
	}
	public void MainMenuClick()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0)	AudioListener.volume = 1;

		Loading.SetActive (true);
		Application.LoadLevel ("MainMenu");
		CallingAdds.instance.intersetial ();
	}
	public void ResumeClick()
	{
		Timer = true;
		if (PlayerPrefs.GetInt ("Sound") == 0)	AudioListener.volume = 1;
		PauseScreen.SetActive (false);
	}
	public void ReduceScale(float val)
	{	
		// The health bar's x scale shrinks by val. Below zero, the death animation starts and
		// GameOver follows 3 s later. EndEnim stops it from triggering twice. From x = 25, two
		// kicks of 13 leave -1 and end the game.
		if (EndEnim) {
			Scale.localScale -= new Vector3 (val, 0, 0);
			if (Scale.localScale.x < 0) {
				SelectedCar.GetComponent<Animator> ().SetBool ("dead", true);
				EndEnim = false;
				Invoke ("GameOver", 3f);
			}
		}

	}
	public void GameFinishYes()
	{
		SelectedCar.GetComponent<vThirdPersonController> ().Flying = false;
		SelectedCar.GetComponent<Animation> ().CrossFade ("die");
		// ClampForever holds the last frame of the die animation until GameOver appears.
		SelectedCar.GetComponent<Animation> ().wrapMode = WrapMode.ClampForever;
		Invoke ("GameOver", 3f);
	}
	public void RateImage()
	{
		// The rate prompt is shown only while the RateUs preference is 0.
		if (PlayerPrefs.GetInt("RateUs")==0) 
		{
			RateUS.SetActive (true);
		}
			else 
		{
			RateUS.SetActive (false);
		}
	}
	public void LaterClick()
	{
		RateUS.SetActive (false);
	}
	public void RateUsClick()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.app");
		Invoke ("LaterClick", 0.5f);
	}
	public void LevelResumeClick()
	{
		// timesof marks the rewarded ad as a time extension, which ResumeLevel grants.
		timesof = true;
		ShowUnityRewardedAd();
	}
	public void PunchClick()
	{
	
	}
	public void KickClick()
	{
		
	}
	void CancelKick()
	{
	}
	public void EnablePlayer()
	{
		// Only the first set Resc flag, checked in order 1 to 4, picks the helper index.
		// DisablePlayer clears that flag, so the next enable and disable pair moves on to the next
		// helper.
		if (LevelInfo.Resc1) {
			SelectedCar.GetComponent<PlayerEnable> ().EnableHelper (0);

		} else if (LevelInfo.Resc2) {
			SelectedCar.GetComponent<PlayerEnable> ().EnableHelper (1);

		} else if (LevelInfo.Resc3) {
			SelectedCar.GetComponent<PlayerEnable> ().EnableHelper (2);
		} else if (LevelInfo.Resc4) {
			SelectedCar.GetComponent<PlayerEnable> ().EnableHelper (3);
		}
	} 
	public void DisablePlayer()
	{
		if (LevelInfo.Resc1) {
			LevelInfo.Resc1 = false;
			SelectedCar.GetComponent<PlayerEnable> ().DisableHelper (0);
		} else if (LevelInfo.Resc2) {
			LevelInfo.Resc2 = false;
			SelectedCar.GetComponent<PlayerEnable> ().DisableHelper (1);

		} else if (LevelInfo.Resc3) {
			LevelInfo.Resc3 = false;
			SelectedCar.GetComponent<PlayerEnable> ().DisableHelper (2);
		} else if (LevelInfo.Resc4) {
			LevelInfo.Resc4 = false;
			SelectedCar.GetComponent<PlayerEnable> ().DisableHelper (3);
		}
	}
	public void ComboKickClick()
	{
		// Kicks blocks another combo kick until CancelComboKick runs 1 s later.
		if (Kicks) {
			Kicks = false;
			SelectedCar.GetComponent<Animator> ().SetBool ("ComboKick", true);
			Invoke ("CancelComboKick", 1f);
		}
	}
	void CancelComboKick()
	{
		Kicks = true;
		SelectedCar.GetComponent<Animator> ().SetBool ("ComboKick", false);
	}
	void CancelPunch()
	{
	}
	public void AnimationHandlerClick()
	{
	}
	void CancelAnim()
	{
	}
	public void ResumeLevel()
	{
		Timer = true;
        SelectedCar.SetActive(true);
        // A resumed level gets 50 seconds, whatever the level's own time was.
        timer = 50;
        if (PlayerPrefs.GetInt("Sound") == 0) AudioListener.volume = 1;
        TimesUpScreen.SetActive(false);
	}
    void ShowVungleRewardedAd()
    {
    }
    void ShowUnityRewardedAd()
    {
        // The result callback is attached only on this path. If the video is not ready, the other
        // method is called and the flags stay set.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else ShowVungleRewardedAd();
    }
    void HandleShowResult(ShowResult result)
    {
        // Only a finished ad grants a reward. fail is checked before timesof, so each ad grants at
        // most one reward. Skipped or failed ads leave the flags set.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (fail) {
					SkipLevel ();
					fail = false;
				} else if (timesof) {
					timesof = false;
					ResumeLevel ();
				}
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    /// <summary>
    /// The countdown is split into whole minutes and seconds. At timer 125.7 it shows 02:05. At
    /// -0.5 the cast gives 0, so it still shows 00:00; at -1.2 sec becomes -1 and TimesUp fires,
    /// which also clears Timer so this stops running.
    /// </summary>
    public void SetTimer()
	{
		
		timer -= Time.deltaTime;
		int minute = (int)timer / 60;
		int sec= (int)timer % 60;

		if (minute <= 0 && sec < 0) {
			
			TimesUp ();
		} else {
			string m;
			string s;
			if (minute >= 10) {
				m = minute.ToString ();
			} else {
				m = "0" + minute.ToString ();
			}
			if (sec >= 10) {
				s = sec.ToString ();
			} else {
				s = "0" + sec.ToString ();
			}

			time.text = m + ":" + s;
		}
	}

	void Awake()
	{
		
		// Awake runs before Start, so the interstitial starts loading before any screen asks to
		// show it.
		CallingAdds.instance.intersetialload ();
	}

}
