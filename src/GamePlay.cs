/*
 * Runs one play session of a falling-note rhythm game. Init resets the session, shuffles the
 * dancer figures and hides the combo labels. Each Update then advances a scroll distance, spawns
 * at most one note row per frame from GlobalVar.songByte, and starts the song after a short delay.
 * Note objects are recycled through a static stack shared with RemoveBit. Pause, resume, fail,
 * finish and exit all toggle the same buttons, ads and animators, and most session state lives in
 * GlobalVar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class GamePlay : MonoBehaviour
{
	private const float TIMEWAIT = 0.11f;
	private const float SOUNDPLAYWAIT = 1.8f;
	public GameObject bit;

	public GameObject HealthBar;
	public GameObject MakIjah;
	public GameObject WaterSplash;
	public GameObject BG_Paused;
	public GameObject[] WayangOrang;
	public GameObject[] FlashingCombo;
	public GameObject[] starFailed;
	public GameObject[] starHealth;
	public GUIText[] resultScreen;
	public GUIText[] comboText;

	public GameObject screenLoading;
	private GameObject[] buttongone;
	private int index;
	private float tempCounterForSong;

	private bool soundPlayed;
	/// <summary>
	/// Pool of deactivated note objects. It is static so RemoveBit can be called without an
	/// instance, and Init replaces it on every scene load.
	/// </summary>
	private static Stack unusedBits;
	/// <summary>
	/// Scroll distance in world units, growing at 6 units per second while not paused.
	/// </summary>
	private float far;
	private float finish;
	private GameObject bgsound;
	public GameObject admobBanner;
	private ArrayList listWayang = new ArrayList();

	void Start()
	{
		Init();
	}

	void Init()
	{
		CheckGoogleAnalytics();

		// Stored in the shared UI settings for other UI code to read.
		Common.UISetting.scaleValue = Screen.width / Common.UISetting.defHeight;
		bgsound=GameObject.FindGameObjectWithTag ("bgSound");
		// Stops the menu's background audio so only the song clip is heard; an object tagged
		// bgSound must exist or this throws.
		bgsound.audio.Stop();

		Common.App.GetInstance().main = this;

		WaterSplash.SetActive(false);
		MakIjah.SetActive (false);
		GlobalVar.pause = false;

		unusedBits = new Stack();
		// Allows the scroll to run past the last note row: each row sits 0.695 units apart, so 100
		// rows end at 69.5 units and play finishes at 84.5.
		finish = GlobalVar.songByte.Length * 0.695f + 15; 
		// The clip is only assigned here and is started in Update after SOUNDPLAYWAIT seconds.
		GetComponent<AudioSource>().clip = GlobalVar.curSong;
		
		GlobalVar.songStar = 0;
		far = 0;
		index = 0;
		listWayang.Add (0);
		listWayang.Add (1);
		listWayang.Add (2);
		listWayang.Add (3);
		listWayang.Add (4);
		listWayang.Add (5);

		// Picks a random remaining figure each pass and places it at x = -2.2 + i*0.8. The list
		// holds 6, 5, 4 items on the first three passes, so those figures stay visible; from the
		// fourth pass the count is below 4, so the last three placed are hidden. The local index
		// here is not the row field.
		for(int i=0;i<6;i++)
		{
			int randNew = UnityEngine.Random.Range(1,listWayang.Count+1);
			int index = (int)listWayang[randNew-1];
			Vector3 temp = WayangOrang[index].transform.position;
			temp.x = -2.2f + (i*0.8f);
			WayangOrang[index].transform.position = temp;
			if(listWayang.Count<4)
			{
				WayangOrang[index].SetActive(false);
			}
			listWayang.RemoveAt (randNew-1);
		}
		missCombo ();
		admobBanner.GetComponent<AdMobBanner>().HideBanner();
	}

	/// <summary>
	/// Spawns the note row at the current row index, about 8 units above the scroll position. The
	/// low four bits choose the lanes: 8, 4, 2, 1 map left to right to x -2.2, -0.7, 0.8, 2.3. For
	/// example, 9 spawns notes in the outer two lanes. Names encode row and lane.
	/// </summary>
	void AddingBit()
	{
		// Past the end of the song nothing is spawned, but Update keeps scrolling until finish.
		if (index >= GlobalVar.songByte.Length)
			return;

		Vector3 pos = new Vector3(0, 8+index*0.695f-far, 0);
		byte lanes = GlobalVar.songByte[index];

		if (lanes > 0)
		{
			if((lanes & 8) > 0)
			{
				GameObject newBit;
				newBit = CreateBit();
				pos.x = -2.2f;
				newBit.transform.position = pos;
				newBit.name = "Bit_"+index+"_4";
			}
			if((lanes & 4) > 0)
			{
				GameObject newBit;
				newBit = CreateBit();
				pos.x = -0.7f;
				newBit.transform.position = pos;
				newBit.name = "Bit_"+index+"_3";
			}
			if((lanes & 2) > 0)
			{
				GameObject newBit;
				newBit = CreateBit();
				pos.x = 0.8f;
				newBit.transform.position = pos;
				newBit.name = "Bit_"+index+"_2";
			}
			if((lanes & 1) > 0)
			{
				GameObject newBit;
				newBit = CreateBit();
				pos.x = 2.3f;
				newBit.transform.position = pos;
				newBit.name = "Bit_"+index+"_1";
			}
		}
	}

	void Update()
	{
		
		if (GlobalVar.pause)
			return;

		CheckDeviceButton();
		UpdateHealthBar();
		
		far += 6f * Time.deltaTime;
		
		// At most one row is spawned per frame. At 6 units per second a row falls due about every
		// 0.116 s, so a slow frame lets rows lag until later frames catch up.
		if (far >= index*0.695f)
		{
			AddingBit();
			index++;
		}

		// Pause is set before EndingGame so the early return in Update keeps the ending from
		// running again next frame.
		if (far >= finish)
		{
			GlobalVar.pause = true;
			Debug.Log("Finish");
			EndingGame();
		}
		
		// Delays the song by 1.8 seconds after the scene starts so it lines up with the notes
		// spawned above the screen.
		if (!soundPlayed)
		{
			tempCounterForSong += Time.deltaTime;
			if (tempCounterForSong >= SOUNDPLAYWAIT)
			{
				GetComponent<AudioSource>().Play();
				soundPlayed = true;
			}
		}
	}
	
	/// <summary>
	/// Reuses a pooled note if one exists and otherwise instantiates the prefab. In either case it
	/// clears HasTouch so a recycled note can be hit again.
	/// </summary>
	GameObject CreateBit()
	{
		GameObject created;
		
		if (unusedBits.Count > 0)
		{
			created = unusedBits.Pop() as GameObject;
			created.SetActive(true);
		}
		else
		{
			created = Instantiate(bit) as GameObject;
		}
		created.GetComponent<BitMove>().HasTouch = false;
		return created;
	}

	/// <summary>
	/// Combo values 1 to 4 fire the matching flash animation; any other value shows nothing.
	/// </summary>
	public void ShowCombo(int combo)
	{
		if (combo == 1)
			FlashingCombo [0].GetComponent<Animator>().SetTrigger ("play");
		if (combo == 2)
			FlashingCombo [1].GetComponent<Animator>().SetTrigger ("play");
		if (combo == 3)
			FlashingCombo [2].GetComponent<Animator>().SetTrigger ("play");
		if (combo == 4)
			FlashingCombo [3].GetComponent<Animator>().SetTrigger ("play");
	}

	/// <summary>
	/// Freezes every dancer animator and the tagged performer. BackBtnGone also stores the back
	/// buttons that GameResume later re-enables.
	/// </summary>
	public void GamePaused()
	{
		GetComponent<AudioSource>().Pause();
		BG_Paused.SetActive(true);
		admobBanner.GetComponent<AdMobBanner>().ShowBanner();
		foreach (GameObject wayang in WayangOrang)
		{
			wayang.GetComponent<Animator>().enabled = false;
		}
		GameObject personWayang = GameObject.FindGameObjectWithTag("Wayang");
		personWayang.GetComponent<Animator>().enabled = false;
		BackBtnGone();
		missCombo();
	}

	/// <summary>
	/// Undoes GamePaused. It depends on buttongone having been filled by BackBtnGone first.
	/// </summary>
	public void GameResume()
	{
		// Before the delayed start the song is left to Update, so it starts once and on time.
		if (soundPlayed)
			GetComponent<AudioSource>().Play();
		BG_Paused.SetActive(false);
		admobBanner.GetComponent<AdMobBanner>().HideBanner();
		foreach (GameObject wayang in WayangOrang)
		{
			wayang.GetComponent<Animator>().enabled = true;
		}
		GameObject personWayang = GameObject.FindGameObjectWithTag("Wayang");
		personWayang.GetComponent<Animator>().enabled = true;
		GameObject[] btnClick = GameObject.FindGameObjectsWithTag("hit");
		foreach (GameObject hitButton in btnClick)
		{
			hitButton.GetComponentInChildren<SpriteRenderer>().enabled=true;
		}
		foreach (GameObject backButton in buttongone)
		{
			backButton.SetActive(true);
		}
	}

	/// <summary>
	/// The counters are reset within this same call, so the reloaded scene starts from zero combos
	/// and 100 health.
	/// </summary>
	public void RestartGame()
	{
		Application.LoadLevel("TestPlayArea");
		GlobalVar.comboBox = 0;
		GlobalVar.maxCombo = 0;
		GlobalVar.coolTone = 0;
		GlobalVar.goodTone = 0;
		GlobalVar.badTone = 0;
		GlobalVar.missTone = 0;
		GlobalVar.countCombo = 0;
		GlobalVar.healtBar = 100;
	}

	/// <summary>
	/// Returns a note to the pool. Deactivating it first means CreateBit must reactivate it on
	/// reuse.
	/// </summary>
	public static void RemoveBit(GameObject bits)
	{
		bits.SetActive(false);

		unusedBits.Push(bits);
	}

	void UpdateHealthBar()
	{
		// Health is a float, so there is no integer truncation. Width 1.66 means 300 health; the
		// starting 100 gives about 0.553.
		HealthBar.transform.localScale = new Vector3(((GlobalVar.healtBar/300)*1.66f),1,1);
	}

	/// <summary>
	/// Each star is drawn on screen above its threshold (145, 220, 280) and otherwise moved 10
	/// units right, out of view. For example, 230 health shows the first two stars.
	/// </summary>
	public void starHealthBar()
	{
		if (GlobalVar.healtBar > 145)
		{
			starHealth[0].transform.position = new Vector3 (0f, 1.4f, 1f);
		}
		else
		{
			starHealth[0].transform.position = new Vector3 (10f, 1.4f, 1f);
		}
		if (GlobalVar.healtBar > 220)
		{
			starHealth[1].transform.position = new Vector3 (1.2f, 1.4f, 1f);
		}
		else
		{
			starHealth[1].transform.position = new Vector3 (11.2f, 1.4f, 1f);
		}
		if (GlobalVar.healtBar > 280)
		{
			starHealth[2].transform.position = new Vector3 (2.4f, 1.4f, 1f);
		}
		else
		{
			starHealth[2].transform.position = new Vector3 (12.4f, 1.4f, 1f);
		}
	}

	/// <summary>
	/// The guard makes repeated calls no-ops. The bar turns red while this object is shown.
	/// </summary>
	public void MakIjahShowOut()
	{
		if (MakIjah.activeInHierarchy)
			return;

		MakIjah.SetActive(true);
		HealthBar.GetComponent<SpriteRenderer>().color = Color.red;
	}

	public void MakIjahGone()
	{
		if (!MakIjah.activeInHierarchy)
			return;

		MakIjah.SetActive(false);
		HealthBar.GetComponent<SpriteRenderer>().color = Color.white;
	}

	/// <summary>
	/// Picks the leaderboard from song index 0 to 7 and level 0 to 2. Any other value submits
	/// nothing.
	/// </summary>
	private void SubmitScore(int score)
	{
		GooglePlayServiceController GameController = GameObject.FindGameObjectWithTag("googleplayService").GetComponent<GooglePlayServiceController>();
		// kesulitan
		byte songlevel = GlobalVar.songlevel;
		// song
		byte songIndex = GlobalVar.songIndex;

		switch(songIndex)
		{
		case 0:
			switch(songlevel)
			{
			case 0:
				GameController.SubmitHighscore(score,"leaderboard_dung_indung_easy");
				break;
			case 1:
				GameController.SubmitHighscore(score,"leaderboard_dung_indung_medium");
				break;
			case 2:
				GameController.SubmitHighscore(score,"leaderboard_dung_indung_hard");
				break;
			}
			break;
		case 1:
			switch(songlevel)
			{
			case 0:
				GameController.SubmitHighscore(score,"leaderboard_malam_ramadhan_easy");
				break;
			case 1:
				GameController.SubmitHighscore(score,"leaderboard_malam_ramadhan_medium");
				break;
			case 2:
				GameController.SubmitHighscore(score,"leaderboard_malam_ramadhan_hard");
				break;
			}
			break;
		case 2:
			switch(songlevel)
			{
			case 0:
				GameController.SubmitHighscore(score,"leaderboard_ya_allah_easy");
				break;
			case 1:
				GameController.SubmitHighscore(score,"leaderboard_ya_allah_medium");
				break;
			case 2:
				GameController.SubmitHighscore(score,"leaderboard_ya_allah_hard");
				break;
			}
			break;
		case 3:
			switch(songlevel)
			{
			case 0:
				GameController.SubmitHighscore(score,"leaderboard_lir_ilir_easy");
				break;
			case 1:
				GameController.SubmitHighscore(score,"leaderboard_lir_ilir_medium");
				break;
			case 2:
				GameController.SubmitHighscore(score,"leaderboard_lir_ilir_hard");
				break;
			}
			break;
		case 4:
			switch(songlevel)
			{
			case 0:
				GameController.SubmitHighscore(score,"leaderboard_barokah_easy");
				break;
			case 1:
				GameController.SubmitHighscore(score,"leaderboard_barokah_medium");
				break;
			case 2:
				GameController.SubmitHighscore(score,"leaderboard_barokah_hard");
				break;
			}
			break;
		case 5:
			switch(songlevel)
			{
			case 0:
				GameController.SubmitHighscore(score,"leaderboard_itiraf_easy");
				break;
			case 1:
				GameController.SubmitHighscore(score,"leaderboard_itiraf_medium");
				break;
			case 2:
				GameController.SubmitHighscore(score,"leaderboard_itiraf_hard");
				break;
			}
			break;
		case 6:
			switch(songlevel)
			{
			case 0:
				GameController.SubmitHighscore(score,"leaderboard_astagfirullah_easy");
				break;
			case 1:
				GameController.SubmitHighscore(score,"leaderboard_astagfirullah_medium");
				break;
			case 2:
				GameController.SubmitHighscore(score,"leaderboard_astagfirullah_hard");
				break;
			}
			break;
		case 7:
			switch(songlevel)
			{
			case 0:
				GameController.SubmitHighscore(score,"leaderboard_marhaban_easy");
				break;
			case 1:
				GameController.SubmitHighscore(score,"leaderboard_marhaban_medium");
				break;
			case 2:
				GameController.SubmitHighscore(score,"leaderboard_marhaban_hard");
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Shows the result screen by moving it to the origin, then scores the run. Example: 10 cool, 5
	/// good, 2 bad, max combo 4 and 3 combos give 60+15+2+40+15 = 132. Misses add nothing.
	/// </summary>
	public void EndingGame()
	{
		audio.Stop();
		admobBanner.GetComponent<AdMobBanner>().ShowBanner();
		GameObject ResultScreen = GameObject.FindGameObjectWithTag ("ResultScreen");
		ResultScreen.transform.position = new Vector3 (0f, 0f, 0f);
		ResultScreen.GetComponent<ResultBanner> ().showResult ();
		missCombo();
		BackBtnGone();

		int tempScore = GlobalVar.coolTone * 6 + GlobalVar.goodTone * 3 + GlobalVar.badTone * 1 + GlobalVar.maxCombo * 10  + GlobalVar.countCombo * 5;
		SubmitScore (tempScore);
		GlobalVar.countPlay ++;
	}

	/// <summary>
	/// Hides back buttons and hit-button sprites. It keeps the found back buttons because inactive
	/// objects can no longer be found by tag.
	/// </summary>
	void BackBtnGone()
	{
		buttongone = GameObject.FindGameObjectsWithTag("BackButton");
		foreach (GameObject backButton in buttongone)
		{
			backButton.SetActive(false);
		}
		GameObject[] btnClick = GameObject.FindGameObjectsWithTag("hit");
		foreach (GameObject hitButton in btnClick)
		{
			hitButton.GetComponentInChildren<SpriteRenderer>().enabled=false;
		}
	}

	/// <summary>
	/// Moves both combo labels into view and writes the number into the second one.
	/// </summary>
	public void changeText(int textCombo)
	{
		comboText[0].transform.position = new Vector3(0.5f, 0.4f, 0);
		comboText[1].transform.position = new Vector3(0.5f, 0.33f, 0);
		comboText[1].text = ""+textCombo;
		comboText[0].GetComponent<AlphaComboText>().turnOn();
		comboText[1].GetComponent<AlphaComboText>().turnOn();
	}

	/// <summary>
	/// Moves the labels 10 units right to hide them; Init calls this so they start hidden.
	/// </summary>
	public void missCombo()
	{
		comboText[0].transform.position = new Vector3(10f, 0.4f, 0);
		comboText[1].transform.position = new Vector3(10f, 0.33f, 0);
	}

	/// <summary>
	/// Setting pause stops scrolling and spawning in Update. Unlike EndingGame, no score is
	/// submitted and no result screen is shown.
	/// </summary>
	public void FailedGame()
	{
		audio.Stop();
		GlobalVar.pause = true;
		this.WaterSplash.SetActive (true);
		BackBtnGone ();
	}

	/// <summary>
	/// Resets the counters and saves before leaving. Invoke names changeScreen by string, so
	/// renaming that method breaks the scene change after 1 second.
	/// </summary>
	public void exitGame()
	{
		BG_Paused.SetActive(false);
		screenLoading.SetActive (true);
		GameObject ResultScreen = GameObject.FindGameObjectWithTag ("ResultScreen");
		ResultScreen.transform.position = new Vector3 (8f, 0f, 0f);
		GlobalVar.comboBox = 0;
		GlobalVar.maxCombo = 0;
		GlobalVar.coolTone = 0;
		GlobalVar.goodTone = 0;
		GlobalVar.badTone = 0;
		GlobalVar.missTone = 0;
		GlobalVar.countCombo = 0;
		GlobalVar.songStar = 0;
		GlobalVar.healtBar = 100;
		SaveLoad.Save ();
		Invoke ("changeScreen", 1.0f);
	}

	/// <summary>
	/// Pause is raised before GamePaused so Update stops from the next frame.
	/// </summary>
	private void CheckDeviceButton()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GlobalVar.pause = true;
			GamePaused();
		}
	}

	public void changeScreen()
	{
		Application.LoadLevel("LevelChooser");
	}

	/// <summary>
	/// Returns at once when no analytics instance exists, then logs one screen name per song and
	/// level pair, like SubmitScore.
	/// </summary>
	private void CheckGoogleAnalytics()
	{
		if(!GoogleAnalytics.instance)return;
		// kesulitan
		byte songlevel = GlobalVar.songlevel;
		// song
		byte songIndex = GlobalVar.songIndex;

		switch(songIndex)
		{
		case 0:
			switch(songlevel)
			{
			case 0:
				GoogleAnalytics.instance.LogScreen("ScreenSongDungIndungEasy");
				break;
			case 1:
				GoogleAnalytics.instance.LogScreen("ScreenSongDungIndungMedium");
				break;
			case 2:
				GoogleAnalytics.instance.LogScreen("ScreenSongDungIndungHard");
				break;
			}
			break;
		case 1:
			switch(songlevel)
			{
			case 0:
				GoogleAnalytics.instance.LogScreen("ScreenSongMalamRamadhanEasy");
				break;
			case 1:
				GoogleAnalytics.instance.LogScreen("ScreenSongMalamRamadhanMedium");
				break;
			case 2:
				GoogleAnalytics.instance.LogScreen("ScreenSongMalamRamadhanHard");
				break;
			}
			break;
		case 2:
			switch(songlevel)
			{
			case 0:
				GoogleAnalytics.instance.LogScreen("ScreenSongYaAllahEasy");
				break;
			case 1:
				GoogleAnalytics.instance.LogScreen("ScreenSongYaAllahMedium");
				break;
			case 2:
				GoogleAnalytics.instance.LogScreen("ScreenSongYaAllahHard");
				break;
			}
			break;
		case 3:
			switch(songlevel)
			{
			case 0:
				GoogleAnalytics.instance.LogScreen("ScreenSongLirIlirEasy");
				break;
			case 1:
				GoogleAnalytics.instance.LogScreen("ScreenSongLirIlirMedium");
				break;
			case 2:
				GoogleAnalytics.instance.LogScreen("ScreenSongLirIlirHard");
				break;
			}
			break;
		case 4:
			switch(songlevel)
			{
			case 0:
				GoogleAnalytics.instance.LogScreen("ScreenSongBarokahEasy");
				break;
			case 1:
				GoogleAnalytics.instance.LogScreen("ScreenSongBarokahMedium");
				break;
			case 2:
				GoogleAnalytics.instance.LogScreen("ScreenSongBarokahHard");
				break;
			}
			break;
		case 5:
			switch(songlevel)
			{
			case 0:
				GoogleAnalytics.instance.LogScreen("ScreenSongITirafEasy");
				break;
			case 1:
				GoogleAnalytics.instance.LogScreen("ScreenSongITirafMedium");
				break;
			case 2:
				GoogleAnalytics.instance.LogScreen("ScreenSongITirafHard");
				break;
			}
			break;
		case 6:
			switch(songlevel)
			{
			case 0:
				GoogleAnalytics.instance.LogScreen("ScreenSongAstagfirullahEasy");
				break;
			case 1:
				GoogleAnalytics.instance.LogScreen("ScreenSongAstagfirullahMedium");
				break;
			case 2:
				GoogleAnalytics.instance.LogScreen("ScreenSongAstagfirullahHard");
				break;
			}
			break;
		case 7:
			switch(songlevel)
			{
			case 0:
				GoogleAnalytics.instance.LogScreen("ScreenSongMarhabanhEasy");
				break;
			case 1:
				GoogleAnalytics.instance.LogScreen("ScreenSongMarhabanhMedium");
				break;
			case 2:
				GoogleAnalytics.instance.LogScreen("ScreenSongMarhabanhHard");
				break;
			}
			break;
		}

	}
}
