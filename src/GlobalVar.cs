/*
 * Static fields shared across scenes: the chosen song, its note rows, and the session counters
 * that GamePlay reads and resets.
 */
using UnityEngine;

public class GlobalVar  {

    public static byte[] songByte;
    public static string songString;
    public static string songName;
    public static byte songlevel;
    public static byte songStar;
    public static byte songIndex;
    public static AudioClip curSong;

	public static byte holder = 0;
	/// <summary>
	/// GamePlay scales the bar against 300 and shows stars above 145, 220 and 280.
	/// </summary>
	public static float healtBar = 100;
	public static int comboBox = 0;
	public static int maxCombo = 0;
	public static int coolTone = 0;
	public static int goodTone = 0;
	public static int badTone = 0;
	public static int missTone = 0;
	public static int countCombo = 0;
	public static int countMiss = 0;
	public static byte[,] songSave = new byte[8,3];
	public static bool pause = false;
	public static int curLevel = 0;
	public static bool showGreeting = false;
	public static byte hasRate = 0;
	public static int countPlay = 0;

}
