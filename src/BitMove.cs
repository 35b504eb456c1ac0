/*
 * Moves the object left, or down when isHorizontal is set, at 6 units per second while the game
 * isn't paused; HasTouch holds a flag.
 */
using UnityEngine;

public class BitMove : MonoBehaviour {

	public bool isHorizontal = false;
	bool hasTouch = false;



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(!GlobalVar.pause){
			Vector3 newPos = transform.position;
			if(!isHorizontal){
				newPos.x -= 6 * Time.deltaTime;
				transform.position = newPos;
			}
			else{
				newPos.y -= 6 * Time.deltaTime;
				transform.position = newPos;
			}
		}
	}

	public bool HasTouch{
		get{
			return hasTouch;
		}
		set{
			hasTouch = value;
		}
	}


}
