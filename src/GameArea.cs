using UnityEngine;

public class GameArea : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	

	/// <summary>
	/// Empty and private, so nothing calls it from here.
	/// </summary>
	void checkColliderTone() {

	}

}
