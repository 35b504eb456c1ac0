using UnityEngine;

public class ResultBanner : MonoBehaviour {

	public void showResult()
	{
		GamePlay main = Common.App.GetInstance().main;
		main.resultScreen[0].text = ""+GlobalVar.coolTone;
		main.resultScreen[1].text = ""+GlobalVar.goodTone;
		main.resultScreen[2].text = ""+GlobalVar.badTone;
		main.resultScreen[3].text = ""+GlobalVar.missTone;
		main.resultScreen[4].text = ""+GlobalVar.maxCombo;

		// The stars that starHealthBar shows: one each above health 145, 220 and 280.
		main.starHealthBar();
		GlobalVar.songStar = 0;
		if (GlobalVar.healtBar > 145)
			GlobalVar.songStar = 1;
		if (GlobalVar.healtBar > 220)
			GlobalVar.songStar = 2;
		if (GlobalVar.healtBar > 280)
			GlobalVar.songStar = 3;

		// Only songs 0 to 7 at difficulty 0 to 2 have a place to keep the best.
		if (GlobalVar.songIndex < GlobalVar.songSave.GetLength(0) && GlobalVar.songlevel < GlobalVar.songSave.GetLength(1)
			&& GlobalVar.songStar > GlobalVar.songSave[GlobalVar.songIndex, GlobalVar.songlevel])
		{
			GlobalVar.songSave[GlobalVar.songIndex, GlobalVar.songlevel] = GlobalVar.songStar;
		}
	}
}
