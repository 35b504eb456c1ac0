/*
 * Fades the SpriteRenderer through a color cached at Start; turnOn restores full opacity.
 */
using UnityEngine;

public class AlphaSprite : MonoBehaviour {

	private Color alphaColor;
	
	void Start () {
		alphaColor = GetComponent<SpriteRenderer>().color;
	}
	
	// Update is called once per frame
	void Update () {
		// At 3 per second, an alpha of 1 reaches 0 after about 0.33 seconds.
		alphaColor.a -= 3*Time.deltaTime;
		GetComponent<SpriteRenderer>().color = alphaColor;
	}

	public void turnOn(){
		alphaColor.a = 1;
		GetComponent<SpriteRenderer>().color = alphaColor;
	}
}
