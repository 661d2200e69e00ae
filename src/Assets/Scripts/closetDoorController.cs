/*
 * A click activates oposite_door, deactivates this door, and plays the closet-door sound at volume
 * 0.3.
 */
using UnityEngine;

public class closetDoorController : MonoBehaviour {

	public GameObject oposite_door;
	void OnMouseDown(){

		oposite_door.SetActive(true);
		gameObject.SetActive(false);

		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.closet_door,0.0f,false,0.3f);
	}

}
