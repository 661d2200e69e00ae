/*
 * Main-menu panel whose buttons start scene loading through MainActivity and cycle the weather
 * mode of the WeatherController on /Main, swapping the button sprite to match.
 */
using UnityEngine;

public class MainGUI : Gui
{
	private WeatherController weather_controller;
	public UnityEngine.UI.Image weather_btn_image;
	public Sprite sun_sprite;
	public Sprite cloud_sprite;
	public Sprite night_sprite;

	public override void show () {
		base.show ();

	}

	public override void hide () {
		base.hide ();
	}

	/// <summary>
	/// Declaring Awake here hides Gui.Awake, so this empty method runs instead and the base one,
	/// which gathers children and calls hide, does not run for this panel.
	/// </summary>
	void Awake ()
	{
		
	}
	void Start () {
		weather_controller = GameObject.Find ("/Main").GetComponent<WeatherController> ();
	}

	public void LoadScene(int id_scene){
		MainActivity.getInstance ().loadSceneById (id_scene);
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0.0f, false, 1.0f);
	}

	public void changeMode(){
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click2, 0.0f, false, 1.0f);
		// Cycles SUN → RAIN → NIGHT → SUN and shows the sprite of the mode being entered; any
		// other mode only plays the click.
		if (weather_controller.mode == WeatherController.WEATHER_MODE.SUN) {
			weather_btn_image.sprite = cloud_sprite;
			weather_controller.changeMode(WeatherController.WEATHER_MODE.RAIN);
		} else if (weather_controller.mode == WeatherController.WEATHER_MODE.RAIN) {
			weather_btn_image.sprite = night_sprite;
			weather_controller.changeMode(WeatherController.WEATHER_MODE.NIGHT);
		} else if (weather_controller.mode == WeatherController.WEATHER_MODE.NIGHT) {
			weather_btn_image.sprite = sun_sprite;
			weather_controller.changeMode(WeatherController.WEATHER_MODE.SUN);
		} 
	}
}
