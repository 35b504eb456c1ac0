/*
 * Builds the play-area scene out of blank GameObjects, so that GamePlay finds the objects, tags
 * and components it looks up. Build clears the scene, stores the song rows and their song and
 * difficulty in GlobalVar, then fills the GamePlay component's fields. It runs no frame, so Start
 * only runs on the caller's first Host.Frame.
 */
using UnityEngine;

/// <summary>
/// The scene "TestPlayArea" as the engine would load it, of blank placeholder objects (no art).
/// </summary>
public static class TestPlayArea
{
	public static GamePlay Build(byte[] song, byte songIndex, byte songlevel)
	{
		// Comes first because every new GameObject adds itself to Host.scene, and NewScene empties
		// the scene, the pending Invokes and the time.
		Host.NewScene();
		GlobalVar.songByte = song;
		GlobalVar.songIndex = songIndex;
		GlobalVar.songlevel = songlevel;
		GlobalVar.curSong = new AudioClip();

		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		Tagged("bgSound").AddComponent<AudioSource>().Play();
		Tagged("Wayang").AddComponent<Animator>();
		Tagged("BackButton");
		// Each pass makes its own "hit" object with one SpriteRenderer child, so the scene holds
		// four hit objects.
		for (int i = 0; i < 4; i++)
			new GameObject("Sprite").AddComponent<SpriteRenderer>().transform.parent = Tagged("hit").transform;
		Tagged("ResultScreen").AddComponent<ResultBanner>().transform.position = new Vector3(8, 0, 0);
		Tagged("googleplayService").AddComponent<GooglePlayServiceController>();

		// Host.Prefab keeps this object out of the scene, so only its clones update and are found
		// by the "Bit" tag; Instantiate copies the tag and the components.
		GameObject bit = Host.Prefab("Bit");
		bit.tag = "Bit";
		bit.AddComponent<BitMove>().isHorizontal = true;
		bit.AddComponent<SpriteRenderer>();

		GameObject gamePlay = new GameObject("GamePlay");
		gamePlay.AddComponent<AudioSource>();
		GamePlay play = gamePlay.AddComponent<GamePlay>();
		play.bit = bit;
		play.HealthBar = new GameObject("HealthBar");
		play.HealthBar.AddComponent<SpriteRenderer>();
		play.MakIjah = new GameObject("MakIjah");
		play.WaterSplash = new GameObject("WaterSplash");
		play.BG_Paused = new GameObject("BG_Paused");
		play.BG_Paused.SetActive(false);
		play.WayangOrang = Objects("WayangOrang", 6);
		play.FlashingCombo = Objects("FlashingCombo", 4);
		play.starHealth = Objects("starHealth", 3);
		play.resultScreen = new GUIText[5];
		for (int i = 0; i < 5; i++)
			play.resultScreen[i] = new GameObject("resultScreen").AddComponent<GUIText>();
		play.comboText = new GUIText[2];
		for (int i = 0; i < 2; i++)
		{
			play.comboText[i] = new GameObject("comboText").AddComponent<GUIText>();
			play.comboText[i].gameObject.AddComponent<AlphaComboText>();
		}
		play.screenLoading = new GameObject("screenLoading");
		play.screenLoading.SetActive(false);
		play.admobBanner = new GameObject("admobBanner");
		play.admobBanner.AddComponent<AdMobBanner>();
		return play;
	}

	static GameObject Tagged(string tag)
	{
		GameObject tagged = new GameObject(tag);
		tagged.tag = tag;
		return tagged;
	}

	/// <summary>
	/// Makes count objects named name plus index (starHealth0 to starHealth2 for a count of 3),
	/// each with an Animator.
	/// </summary>
	static GameObject[] Objects(string name, int count)
	{
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			objects[i] = new GameObject(name + i);
			objects[i].AddComponent<Animator>();
		}
		return objects;
	}
}
