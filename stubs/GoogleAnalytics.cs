// Stand-in for the Google Analytics plug-in: nothing is sent; it keeps the screens logged, in order.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public List<string> screens = new List<string>();

	// The one in the scene, none when there is none.
	public static GoogleAnalytics instance => Host.Find<GoogleAnalytics>();

	public void LogScreen(string title)
	{
		screens.Add(title);
	}
}
