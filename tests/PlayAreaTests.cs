/*
 * Drives the play area from TestPlayArea frame by frame through Host and checks the outcome on the
 * placeholder objects and in GlobalVar: positions, texts, animator triggers, leaderboards, logged
 * screens and the save file. Each test starts from NewPlay, which resets the static GlobalVar and
 * builds a new scene.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine and GlobalVar are static: one test at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayAreaTests
{
	/// <summary>
	/// Puts GlobalVar back to a fresh start: health 100, every counter 0 and an empty 8 × 3 star
	/// table, which is the size ResultBanner checks song index and difficulty against. ScriptTests
	/// uses it too.
	/// </summary>
	internal static void ResetGlobalVar()
	{
		GlobalVar.healtBar = 100;
		GlobalVar.comboBox = GlobalVar.maxCombo = GlobalVar.coolTone = GlobalVar.goodTone = GlobalVar.badTone = GlobalVar.missTone = GlobalVar.countCombo = GlobalVar.countPlay = 0;
		GlobalVar.songSave = new byte[8, 3];
		GlobalVar.songStar = GlobalVar.hasRate = GlobalVar.holder = 0;
		GlobalVar.pause = false;
	}

	/// <summary>
	/// The single frame after Build runs every behaviour's Start, so the test acts on a scene that
	/// has already started.
	/// </summary>
	static GamePlay NewPlay(byte songIndex, byte songlevel, params byte[] song)
	{
		ResetGlobalVar();
		GamePlay play = TestPlayArea.Build(song, songIndex, songlevel);
		Host.Frame();
		return play;
	}

	/// <summary>
	/// Runs at most 2000 default frames, about 33.3 s of game time, then asserts, so a condition
	/// that is never met fails the test instead of looping forever.
	/// </summary>
	static void FramesUntil(System.Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++)
			Host.Frame();
		Assert.True(done());
	}

	/// <summary>
	/// FindGameObjectWithTag skips inactive objects, so this returns null for a hidden object such
	/// as a paused BackButton.
	/// </summary>
	static GameObject Tagged(string tag)
	{
		return GameObject.FindGameObjectWithTag(tag);
	}

	static Dictionary<string, int> Leaderboards()
	{
		return Tagged("googleplayService").GetComponent<GooglePlayServiceController>().highscores;
	}

	/// <summary>
	/// The rows 8, 4, 2, 1, 15 are expected to spawn one bit per set lane, named Bit_row_lane: mask
	/// 8 is lane 4, mask 1 is lane 1, and mask 15 gives all four lanes from 4 down to 1.
	/// </summary>
	[Fact]
	public void PlaysASongToItsEnd()
	{
		GamePlay play = NewPlay(2, 1, 8, 4, 2, 1, 15);
		Assert.Equal(new[] { "ScreenSongYaAllahMedium" }, GoogleAnalytics.instance.screens);
		GameObject[] active = play.WayangOrang.Where(w => w.activeInHierarchy).ToArray();
		Assert.Equal(new[] { -2.2f, -1.4f, -0.6f }, active.Select(w => w.transform.position.x).OrderBy(x => x), new FloatEqual());

		Dictionary<string, Vector3> spawned = new Dictionary<string, Vector3>();
		double songStart = -1;
		AudioSource song = play.GetComponent<AudioSource>();
		// Set before the song ends, so the result screen and the leaderboard score are taken from
		// these counters.
		GlobalVar.coolTone = 10; GlobalVar.goodTone = 5; GlobalVar.badTone = 2; GlobalVar.missTone = 1; GlobalVar.maxCombo = 8; GlobalVar.countCombo = 3;
		while (!GlobalVar.pause)
		{
			foreach (GameObject bit in GameObject.FindGameObjectsWithTag("Bit").Where(b => !spawned.ContainsKey(b.name)))
				spawned[bit.name] = bit.transform.position;
			if (songStart < 0 && song.isPlaying)
				songStart = Host.time;
			Host.Frame();
		}
		Assert.Equal(new[] { "Bit_0_4", "Bit_1_3", "Bit_2_2", "Bit_3_1", "Bit_4_4", "Bit_4_3", "Bit_4_2", "Bit_4_1" }, spawned.Keys);
		Assert.All(spawned, s => Assert.InRange(s.Value.y, 7.89f, 8.01f));
		// Lanes 4 to 1 sit 1.5 apart, at x −2.2, −0.7, 0.8 and 2.3.
		Assert.Equal(new[] { -2.2f, -0.7f, 0.8f, 2.3f, -2.2f, -0.7f, 0.8f, 2.3f }, spawned.Values.Select(p => p.x), new FloatEqual());
		Assert.InRange(songStart, 1.8, 1.82);
		// Dividing the bounds by 6 gives an end between about 3.079 s and 3.098 s of game time.
		Assert.InRange(Host.time * 6, 5 * 0.695 + 15, 5 * 0.695 + 15.11);

		Assert.Equal(new Vector3(0, 0, 0), Tagged("ResultScreen").transform.position);
		Assert.Equal(new[] { "10", "5", "2", "1", "8" }, play.resultScreen.Select(t => t.text));
		Assert.True(play.admobBanner.GetComponent<AdMobBanner>().showing);
		Assert.False(song.isPlaying);
		Assert.Equal(172, Leaderboards()["leaderboard_ya_allah_medium"]);
		Assert.Equal(1, GlobalVar.countPlay);
	}

	/// <summary>
	/// At 0.1 s a frame a bit moves 0.6, along y while isHorizontal is true and along x when it is
	/// false. The test expects it to stop while paused, and a removed bit to come back as the next
	/// spawned bit.
	/// </summary>
	[Fact]
	public void BitsFallAndComeBackFromThePool()
	{
		NewPlay(0, 0, 8, 0, 0, 0, 8);
		GameObject first = Tagged("Bit");
		Vector3 start = first.transform.position;
		Host.Frame(0.1f);
		Assert.Equal(start.y - 0.6f, first.transform.position.y, 4);
		first.GetComponent<BitMove>().isHorizontal = false;
		Host.Frame(0.1f);
		Assert.Equal(start.x - 0.6f, first.transform.position.x, 4);
		GlobalVar.pause = true;
		Host.Frame(0.1f);
		Assert.Equal(start.x - 0.6f, first.transform.position.x, 4);

		GlobalVar.pause = false;
		first.GetComponent<BitMove>().HasTouch = true;
		GamePlay.RemoveBit(first);
		Assert.False(first.activeInHierarchy);
		FramesUntil(() => Tagged("Bit") != null);
		Assert.Same(first, Tagged("Bit"));
		// The fifth row, whose index is 4, has mask 8, so the reused object is renamed for lane 4
		// and its HasTouch is cleared.
		Assert.Equal("Bit_4_4", first.name);
		Assert.False(first.GetComponent<BitMove>().HasTouch);
	}

	[Fact]
	public void EscapePausesAndResumeUndoesIt()
	{
		GamePlay play = NewPlay(0, 0, 8);
		AudioSource song = play.GetComponent<AudioSource>();
		FramesUntil(() => song.isPlaying);
		// Moves the combo texts into view first, so the pause is seen to move them out to x 10.
		play.changeText(3);
		// The Escape key is down only in this frame; Host.Frame clears Input.down afterwards.
		Host.Frame(0.1f, KeyCode.Escape);

		Assert.True(GlobalVar.pause);
		Assert.False(song.isPlaying);
		Assert.True(play.BG_Paused.activeInHierarchy);
		Assert.True(play.admobBanner.GetComponent<AdMobBanner>().showing);
		Assert.All(play.WayangOrang.Append(Tagged("Wayang")), w => Assert.False(w.GetComponent<Animator>().enabled));
		Assert.Null(Tagged("BackButton"));
		GameObject[] hits = GameObject.FindGameObjectsWithTag("hit");
		Assert.All(hits, h => Assert.False(h.GetComponentInChildren<SpriteRenderer>().enabled));
		Assert.All(play.comboText, t => Assert.Equal(10f, t.transform.position.x));

		play.GameResume();
		Assert.True(song.isPlaying);
		Assert.False(play.BG_Paused.activeInHierarchy);
		Assert.False(play.admobBanner.GetComponent<AdMobBanner>().showing);
		Assert.All(play.WayangOrang.Append(Tagged("Wayang")), w => Assert.True(w.GetComponent<Animator>().enabled));
		Assert.NotNull(Tagged("BackButton"));
		Assert.All(hits, h => Assert.True(h.GetComponentInChildren<SpriteRenderer>().enabled));
	}

	/// <summary>
	/// Starts from counters at 4 and health 250, so the reset to 0 and 100 can be told apart from
	/// the starting values.
	/// </summary>
	[Fact]
	public void RestartAsksForThePlayAreaAndResetsTheCounters()
	{
		GamePlay play = NewPlay(0, 0, 8);
		GlobalVar.comboBox = GlobalVar.maxCombo = GlobalVar.coolTone = GlobalVar.goodTone = GlobalVar.badTone = GlobalVar.missTone = GlobalVar.countCombo = 4;
		GlobalVar.healtBar = 250;
		play.RestartGame();
		Assert.Equal("TestPlayArea", Host.levelAsked);
		Assert.All(new[] { GlobalVar.comboBox, GlobalVar.maxCombo, GlobalVar.coolTone, GlobalVar.goodTone, GlobalVar.badTone, GlobalVar.missTone, GlobalVar.countCombo }, c => Assert.Equal(0, c));
		Assert.Equal(100, GlobalVar.healtBar);
	}

	[Fact]
	public void ExitSavesAndLeavesForTheLevelChooserASecondLater()
	{
		// Song 1 at difficulty 2 with health 230 earns 2 stars, since 230 is above 220 and not
		// above 280.
		GamePlay play = NewPlay(1, 2, 8);
		GlobalVar.coolTone = GlobalVar.maxCombo = GlobalVar.countCombo = 4;
		GlobalVar.healtBar = 230;
		play.EndingGame();
		// Set after EndingGame and before exitGame, so that the save written on exit holds it.
		GlobalVar.hasRate = 1;
		double exitTime = Host.time;
		play.exitGame();

		Assert.True(play.screenLoading.activeInHierarchy);
		Assert.Equal(8f, Tagged("ResultScreen").transform.position.x);
		Assert.All(new[] { GlobalVar.maxCombo, GlobalVar.coolTone, GlobalVar.countCombo, GlobalVar.songStar }, c => Assert.Equal(0, c));
		Assert.Equal(100, GlobalVar.healtBar);
		using (BinaryReader save = new BinaryReader(File.OpenRead(Path.Combine(Application.persistentDataPath, SaveLoad.FILENAME))))
		{
			// foreach over the 8 × 3 table writes its bytes row by row, so song 1 at difficulty 2
			// is byte 1 × 3 + 2 = 5. The one hasRate byte and the countPlay Int32 follow.
			byte[] stars = save.ReadBytes(24);
			Assert.Equal(2, stars[1 * 3 + 2]);
			Assert.Equal(2, stars.Sum(s => s));
			Assert.Equal(1, save.ReadByte());
			Assert.Equal(1, save.ReadInt32());
		}

		Assert.Null(Host.levelAsked);
		FramesUntil(() => Host.levelAsked != null);
		Assert.Equal("LevelChooser", Host.levelAsked);
		// The loading level is asked for about 1 s after exit; the extra 0.11 s allows for Invokes
		// only running at whole frames.
		Assert.InRange(Host.time - exitTime, 1.0, 1.11);
	}

	[Fact]
	public void FailingStopsThePlay()
	{
		GamePlay play = NewPlay(0, 0, 8, 8, 8, 8);
		AudioSource song = play.GetComponent<AudioSource>();
		FramesUntil(() => song.isPlaying);
		play.FailedGame();
		Vector3[] before = GameObject.FindGameObjectsWithTag("Bit").Select(b => b.transform.position).ToArray();
		Host.Frame(0.1f);

		Assert.False(song.isPlaying);
		Assert.Equal(before, GameObject.FindGameObjectsWithTag("Bit").Select(b => b.transform.position));
		Assert.True(play.WaterSplash.activeInHierarchy);
		Assert.Null(Tagged("BackButton"));
	}

	[Fact]
	public void ComboFlashesAndFades()
	{
		GamePlay play = NewPlay(0, 0, 8);
		play.ShowCombo(3);
		// ShowCombo(3) is expected to fire "play" once, on the third FlashingCombo only.
		Assert.Equal(new[] { 0, 0, 1, 0 }, play.FlashingCombo.Select(f => f.GetComponent<Animator>().triggers.Count(t => t == "play")));

		play.changeText(12);
		Assert.Equal("12", play.comboText[1].text);
		Assert.All(play.comboText, t => Assert.Equal(0.5f, t.transform.position.x));
		Assert.All(play.comboText, t => Assert.Equal(1f, t.color.a));
		Host.Frame(0.3f);
		// After 0.3 s the alpha is expected between 0.05 and 0.15, and after another 0.04 s at or
		// below 0.
		Assert.All(play.comboText, t => Assert.InRange(t.color.a, 0.05f, 0.15f));
		Host.Frame(0.04f);
		Assert.All(play.comboText, t => Assert.True(t.color.a <= 0));
		play.missCombo();
		Assert.All(play.comboText, t => Assert.Equal(10f, t.transform.position.x));
	}

	[Fact]
	public void HealthShowsOnTheBarAndStars()
	{
		GamePlay play = NewPlay(0, 0, 8);
		// Health 100 gives a scale of 0.553 and health 300 gives 1.66; both fit a scale of health
		// × 0.00553.
		Assert.Equal(0.553f, play.HealthBar.transform.localScale.x, 3);
		GlobalVar.healtBar = 300;
		Host.Frame(0.1f);
		Assert.Equal(1.66f, play.HealthBar.transform.localScale.x, 3);

		// A star at x 0, 1.2 or 2.4 is shown; the same star moved 10 further right is hidden.
		float[][] starX = { new[] { 10f, 11.2f, 12.4f }, new[] { 0f, 11.2f, 12.4f }, new[] { 0f, 1.2f, 12.4f }, new[] { 0f, 1.2f, 2.4f } };
		// Each group tests both sides of a boundary: 145 gives 0 stars, 146 and 220 give 1, 221
		// and 280 give 2, and 281 gives 3.
		float[][] health = { new[] { 145f }, new[] { 146f, 220f }, new[] { 221f, 280f }, new[] { 281f } };
		for (int stars = 0; stars < 4; stars++)
			foreach (float h in health[stars])
			{
				GlobalVar.healtBar = h;
				play.starHealthBar();
				Assert.Equal(starX[stars], play.starHealth.Select(s => s.transform.position.x), new FloatEqual());
			}

		play.MakIjahShowOut();
		Assert.True(play.MakIjah.activeInHierarchy);
		Assert.Equal(Color.red, play.HealthBar.GetComponent<SpriteRenderer>().color);
		play.MakIjahGone();
		Assert.False(play.MakIjah.activeInHierarchy);
		Assert.Equal(Color.white, play.HealthBar.GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void LeaderboardAndAnalyticsTablesAndSongsOutsideThem()
	{
		NewPlay(7, 2, 8).EndingGame();
		Assert.Equal(new[] { "ScreenSongMarhabanhHard" }, GoogleAnalytics.instance.screens);
		Assert.Equal(new[] { "leaderboard_marhaban_hard" }, Leaderboards().Keys);

		// Song 8 is outside the tables, so no screen is logged and no score is submitted, yet
		// countPlay still becomes 1.
		NewPlay(8, 0, 8).EndingGame();
		Assert.Empty(GoogleAnalytics.instance.screens);
		Assert.Empty(Leaderboards());
		Assert.Equal(1, GlobalVar.countPlay);
	}

	[Fact]
	public void ResultKeepsTheBestStars()
	{
		// A saved 2 stars must survive a 1-star result (health 150) and be replaced by a 3-star
		// one (health 290).
		GamePlay play = NewPlay(3, 0, 8);
		GlobalVar.songSave[3, 0] = 2;
		GlobalVar.healtBar = 150;
		play.EndingGame();
		Assert.Equal(1, GlobalVar.songStar);
		Assert.Equal(2, GlobalVar.songSave[3, 0]);
		GlobalVar.healtBar = 290;
		play.EndingGame();
		Assert.Equal(3, GlobalVar.songStar);
		Assert.Equal(3, GlobalVar.songSave[3, 0]);
	}

	/// <summary>
	/// Floats within 0.001 are counted as equal. GetHashCode returns 0 for every value, so values
	/// that are nearly equal never land in different hash buckets.
	/// </summary>
	class FloatEqual : IEqualityComparer<float>
	{
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 0.001f; }
		public int GetHashCode(float f) { return 0; }
	}
}
