// Does the host's part for the play area: builds the scene, plays the song given on the command line to
// its end in frames of 1/60 s, and prints what happened.
// Usage: PlayArea <song index> <difficulty> <lane mask of each row>...   e.g. PlayArea 0 1 8 4 2 1 15 0 3
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

byte[] numbers = args.Select(byte.Parse).ToArray();
if (numbers.Length < 2)
{
	Console.WriteLine("Usage: PlayArea <song index> <difficulty> <lane mask of each row>...");
	return 1;
}
GamePlay play = TestPlayArea.Build(numbers.Skip(2).ToArray(), numbers[0], numbers[1]);
AudioSource song = play.GetComponent<AudioSource>();
HashSet<string> seen = new HashSet<string>();
bool playing = false;
do
{
	string time = Host.time.ToString("0.000") + " s: ";
	Host.Frame();
	string[] spawned = GameObject.FindGameObjectsWithTag("Bit").Select(b => b.name).Where(seen.Add).ToArray();
	if (spawned.Length > 0)
		Console.WriteLine(time + "spawned " + string.Join(" ", spawned));
	if (song.isPlaying && !playing)
		Console.WriteLine(time + "song started");
	playing = song.isPlaying;
} while (!GlobalVar.pause);
Console.WriteLine(Host.time.ToString("0.000") + " s: play ended");

Console.WriteLine("result: cool " + play.resultScreen[0].text + ", good " + play.resultScreen[1].text + ", bad " + play.resultScreen[2].text
	+ ", miss " + play.resultScreen[3].text + ", max combo " + play.resultScreen[4].text + "; stars " + GlobalVar.songStar);
var leaderboards = GameObject.FindGameObjectWithTag("googleplayService").GetComponent<GooglePlayServiceController>().highscores;
foreach (var board in leaderboards)
	Console.WriteLine("score " + board.Value + " submitted to " + board.Key);
if (leaderboards.Count == 0)
	Console.WriteLine("no score submitted: no leaderboard for song " + GlobalVar.songIndex + " at difficulty " + GlobalVar.songlevel);
return 0;
