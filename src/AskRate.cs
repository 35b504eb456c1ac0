/*
 * Shows an Android rate-us popup when the play count is exactly 5 and no rating is recorded, and
 * sets hasRate once the player rates or declines.
 */
using UnityEngine;

public class AskRate : MonoBehaviour {

	void Start () {
		if(GlobalVar.countPlay == 5 && GlobalVar.hasRate == 0){
			OpenRatePopup();
		}
	}
	
	void Update () {
		
	}	

	public void OpenRatePopup()
	{
		Debug.Log ("Rate us");
		AndroidRateUsPopUp alert = AndroidRateUsPopUp.Create("Rate Us Please", "You like the game? Rate us please.", "market://details?id=com.example.rampakramadhan", "Rate", "Later", "Sorry");
		alert.addEventListener("complete", OnRatePopUpClose);    
	}	
	
	private void OnRatePopUpClose(CEvent e) {
		
		((AndroidRateUsPopUp) e.dispatcher).removeEventListener("complete", OnRatePopUpClose);
		
		string result_string = e.data.ToString();
		// Any other result leaves hasRate at 0, but because Start checks for exactly 5, the popup
		// only reopens when countPlay is 5 again.
		if(result_string.Equals(AndroidDialogResult.RATED.ToString())) {
			GlobalVar.hasRate = 1;
			AndroidMessage.Create("Thank you", "Thank you for your rate.", "Ok");
		} else if(result_string.Equals(AndroidDialogResult.DECLINED.ToString())) {
			GlobalVar.hasRate = 1;
		}
		
	}	
}
