// Stand-in for the AdMob banner plug-in: no ad is fetched or shown; it keeps whether the banner shows.
using UnityEngine;

public class AdMobBanner : MonoBehaviour
{
	public bool showing;

	public void ShowBanner()
	{
		showing = true;
	}

	public void HideBanner()
	{
		showing = false;
	}
}
