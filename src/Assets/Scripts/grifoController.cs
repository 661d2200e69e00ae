/*
 * Each click toggles chorro_cerveza. Opening starts the looping beer sound and closing stops it;
 * Start makes the object match the closed state.
 */
using UnityEngine;

public class grifoController : MonoBehaviour {

	public GameObject chorro_cerveza;

	bool b_open = false;

	void Start(){
		chorro_cerveza.SetActive(b_open);
	}


	void OnMouseDown(){

		b_open = !b_open;
		chorro_cerveza.SetActive(b_open);

		if(b_open){
			SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.beer,0.0f,true,0.2f);
		}else{
			SoundManagerActivity.getInstance().StopSound(SoundManagerActivity.beer,true);
		}
	}
}
