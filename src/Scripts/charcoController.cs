/*
 * Shows the sprite only when the WeatherController on "/Main" is in RAIN. The check runs on each
 * enable, so mode changes while the object is enabled do not affect it.
 */
using UnityEngine;

public class charcoController : MonoBehaviour {

	WeatherController weather_controller;

	/// <summary>
	/// Awake runs before this object's first OnEnable, so the reference is ready there.
	/// </summary>
	void Awake(){
		weather_controller = GameObject.Find("/Main").GetComponent<WeatherController>();
	
	}

	void OnEnable(){

		if(weather_controller.mode!= WeatherController.WEATHER_MODE.RAIN){
			GetComponent<SpriteRenderer>().enabled = false;
		}else{
			GetComponent<SpriteRenderer>().enabled = true;
		}
	}
}
