/*
 * Fades the GUIText's alpha by 3 per second each frame; turnOn resets it to fully opaque.
 */
using UnityEngine;

public class AlphaComboText : MonoBehaviour {

	private Color alphaColor;
	
	void Start () {

	}
	
	void Update () {
		alphaColor = guiText.color;
		alphaColor.a -= 3*Time.deltaTime;
		guiText.color = alphaColor;
	}

	public void turnOn(){
		alphaColor = guiText.color;
		alphaColor.a = 1;
		guiText.color = alphaColor;
	}
}
