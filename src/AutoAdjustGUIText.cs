/*
 * Scales the GUIText's font size once at Start by the UI scale value times 2.2.
 */
using UnityEngine;

public class AutoAdjustGUIText : MonoBehaviour {

	public Vector2 PositionOnEditor;
	GUIText skin;
	
	void Start () {
		
		skin = GetComponent<GUIText>();
		skin.fontSize = Mathf.RoundToInt(skin.fontSize * Common.UISetting.scaleValue*2.2f);
		
	}
	
	void Update () {
		
	}
}
