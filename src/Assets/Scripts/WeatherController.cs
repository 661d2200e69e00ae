/*
 * Switches the scene and main-menu visuals between sun, rain and night. changeMode first hides
 * every weather element, then shows only the chosen mode's set and tints both skies, so nothing
 * from the old mode stays visible. Scene elements are turned off with SetActive, while main-menu
 * elements are hidden by CanvasGroup alpha so they stay active. Other scripts, such as
 * charcoController, read mode. Start applies SUN.
 */
using UnityEngine;

public class WeatherController : MonoBehaviour {

	public enum WEATHER_MODE{SUN, RAIN, NIGHT};

	public GameObject rain;
	public GameObject clouds;
	public GameObject moon;
	public GameObject stars;
	public GameObject dark_clouds;
	public GameObject flying_ember;

	public GameObject clouds_mainmenu;
	public GameObject moon_mainmenu;
	public GameObject stars_mainmenu;
	public GameObject dark_clouds_mainmenu;
	public GameObject gaviota_mainmenu;

	public SpriteRenderer sky;

	public UnityEngine.UI.Image sky_mainmenu;

	public Color rain_color;
	public Color sun_color;
	public Color night_color;

	public WEATHER_MODE mode;

	public void changeMode(WEATHER_MODE _mode){
		
		// Hiding everything first is what clears the previous mode; each branch below only turns
		// things on.
		stars.SetActive(false);
		rain.SetActive(false);
		moon.SetActive(false);
		clouds.SetActive( false );
		dark_clouds.SetActive( false );
		flying_ember.SetActive( false);
		clouds_mainmenu.GetComponent<CanvasGroup>().alpha = 0.0f;
		moon_mainmenu.GetComponent<CanvasGroup>().alpha = 0.0f;
		stars_mainmenu.GetComponent<CanvasGroup>().alpha = 0.0f;
		dark_clouds_mainmenu.GetComponent<CanvasGroup>().alpha = 0.0f;
		gaviota_mainmenu.GetComponent<CanvasGroup>().alpha = 0.0f;
	
		mode = _mode;
		if(_mode == WEATHER_MODE.SUN){
			sky.color = sun_color;
			sky_mainmenu.color =  sun_color;
			clouds.SetActive( true );
			clouds_mainmenu.GetComponent<CanvasGroup>().alpha = 1.0f;
			gaviota_mainmenu.GetComponent<CanvasGroup>().alpha = 1.0f;
		}else if( _mode == WEATHER_MODE.RAIN){
			sky.color = rain_color;
			sky_mainmenu.color =  rain_color;
			rain.SetActive( true );
			clouds.SetActive( true );
			clouds_mainmenu.GetComponent<CanvasGroup>().alpha = 1.0f;
			dark_clouds.SetActive( true );
			dark_clouds_mainmenu.GetComponent<CanvasGroup>().alpha = 1.0f;
		}else if( _mode == WEATHER_MODE.NIGHT){
			sky.color = night_color;
			sky_mainmenu.color =  night_color;
			stars.SetActive( true );
			stars_mainmenu.GetComponent<CanvasGroup>().alpha = 1.0f;
			moon.SetActive( true );
			moon_mainmenu.GetComponent<CanvasGroup>().alpha = 1.0f;
		}

	}

	void Start(){
		changeMode(WEATHER_MODE.SUN);
	}

	void Update(){
		// GetKey is true for every frame a key is held, so changeMode runs again each frame; W is
		// tested first and wins over E and R.
		if(Input.GetKey(KeyCode.W)){
			changeMode(WEATHER_MODE.NIGHT);
		}else if( Input.GetKey(KeyCode.E)){
			changeMode(WEATHER_MODE.SUN);
		}else if( Input.GetKey(KeyCode.R)){
			changeMode(WEATHER_MODE.RAIN);
		}
	}
}
