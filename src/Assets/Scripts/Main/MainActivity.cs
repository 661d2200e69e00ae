/*
 * Central controller that wires the app together and moves between the main menu and five playable
 * scenes. Start looks up the shared objects, builds the Scene definitions and initializes the
 * camera, sound and template activities. loadSceneById fades to black, swaps the menu for the
 * scene GUI, re-applies weather and ambience, and points drag-drop and the camera at the chosen
 * Scene; backToMain fades back to the menu. Both wait 0.5 s after CameraActivity.fade, so the swap
 * happens while the screen is fully black.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class MainActivity : Activity {
	protected static MainActivity _instance;
	private Scenes_GO_references GO_references;
	private Scene current_scene;
	public GameObject current_main_parent;
	private SceneGUI Scene_GUI;
	private MainGUI Main_GUI;
	private WeatherController weather_controller;
	public DragDropManager dragdrop_manager;
	public ScrollCamera scroll_camera;

	private Scene ship_interior_scene;
	private Scene ship_exterior_scene;
	private Scene cellar_interior_scene;
	private Scene island_scene;
	private Scene island_scene2;

	/// <summary>
	/// Set only once an ad has actually been shown and never reset, so ShowAd shows at most one ad
	/// per run.
	/// </summary>
	private bool b_add_show = false;
	
	// Constructor
	public MainActivity(){
		
	}
	
	/**
	 * Singleton Object
	 * @return MainActivity
	 **/
	public static MainActivity getInstance(){
		
		// Creates a host GameObject on first use, registers the component with ActivityManager and
		// adds it to the exception list; later calls return the same instance.
		if(_instance==null){
			_instance = new GameObject("MainActivity").gameObject.AddComponent<MainActivity>();
			ActivityManager.getInstance().register(_instance);
			moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		
		return _instance;
	}
	
	/**
	 * Activity initializer
     * @return bool Return true if the activity was correctly initialized
	 */
	public override bool init()
	{	
		// Opening is idempotent: an activity already opened or opening is left as it is, and the
		// result is true in every case.
		if(_state==State.OPENED || _state==State.OPENING){
			return true;
		}
		setState = State.OPENED;
		return true;
	}
	
	/**
	 * Activity finisher
     * @return bool Return true if the activity was correctly finished
	 */
	public override bool finish()
	{
		if(_state==State.CLOSED || _state==State.CLOSING){
			return true;
		}
		setState = State.CLOSED;
		return true;
	}

	void defineScenes(){
		// Each Scene gets its top-left and bottom-right camera limits, a zoom flag and an initial
		// zoom of 8. Only the ship exterior allows zoom, and both island scenes share the same
		// limits. The name must match a root object, because loadScene looks up "/<name>/Objects".
		ship_interior_scene = new Scene ("Ship_interior", new Vector2 (-19.16f, 7.35f), new Vector2 (18f, -7.8f), false, 8.0f);
		ship_interior_scene.exclusive_GO.Add(GO_references.ship_interior);

		ship_exterior_scene = new Scene ("Ship_exterior", new Vector2 (-8f, 26.5f), new Vector2 (59.46f, -18.9f), true, 8.0f);
		ship_exterior_scene.exclusive_GO.Add(GO_references.ship_exterior);

		cellar_interior_scene = new Scene ("Cellar_interior", new Vector2 (-15.97f, 6.35f), new Vector2 (14.73f, -6.72f), false, 8.0f);
		cellar_interior_scene.exclusive_GO.Add(GO_references.cellar_interior);

		island_scene = new Scene ("Island", new Vector2 (-16.6f, 7.66f), new Vector2 (78.27f, -7.95f), false, 8.00f);
		island_scene.exclusive_GO.Add (GO_references.island);

		island_scene2 = new Scene ("Island2", new Vector2 (-16.6f, 7.66f), new Vector2 (78.27f, -7.95f), false, 8.00f);
		island_scene2.exclusive_GO.Add (GO_references.island2);
	}

	void Start () {
		GO_references = GameObject.Find ("/Main").GetComponent<Scenes_GO_references> ();
		scroll_camera = GameObject.Find ("/Main Camera").GetComponent<ScrollCamera> ();
		dragdrop_manager = GameObject.Find("/Main").GetComponent<DragDropManager> ();
		Scene_GUI = GameObject.Find ("/Canvas/SceneGUI").GetComponent<SceneGUI> ();
		Main_GUI = GameObject.Find ("/Canvas/MainGUI").GetComponent<MainGUI> ();
		weather_controller = GameObject.Find ("/Main").GetComponent<WeatherController> ();

		// defineScenes reads GO_references, so it must run after the lookups above.
		defineScenes ();

		CameraActivity.getInstance ().init ();
		SoundManagerActivity.getInstance ().init ();
		TemplatesActivity.getInstance ().init ();
		AppPlayerPrefs.checkFirstInit ();
		StartCoroutine (waitforWavesSound());

		Analytics.GetInstance ().SendScreen ("Ini app");
	}

	IEnumerator waitforWavesSound(){
		yield return new WaitForSeconds(1);
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.waves, 0, true, 0.3f);
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.music, 0, true, 1.0f);
	}
	
	public void loadScene(Scene scene){
		SoundManagerActivity.getInstance ().StopAllSounds ();
		SoundManagerActivity.getInstance ().StopAllMusic ();
		
		// Only activates this scene's own objects; the callers run GO_references.hideReferences
		// before this.
		for (int i = 0; i < scene.exclusive_GO.Count; i++) {
			scene.exclusive_GO[i].SetActive(true);
		}
		// Clears any object still being dragged so a drag cannot carry into the new scene.
		dragdrop_manager.dragging_object = null;

		// Example: for the island scene this finds "/Island/Objects"; updateMainParent runs after
		// this assignment.
		current_main_parent = GameObject.Find("/"+scene.name+"/Objects");

		dragdrop_manager.updateMainParent ();
		scroll_camera.define_Limits (scene.limit_top_left, scene.limit_bottom_right);
		scroll_camera.setCameraParams (scene.ini_zoom, scene.b_zoom);
	}

	public IEnumerator backToMain(){
		SoundManagerActivity.getInstance ().StopAllSounds ();
		CameraActivity.getInstance ().fade(0);
		
		yield return new WaitForSeconds (0.5f);

		GO_references.hideReferences ();
		Scene_GUI.hide ();
		Main_GUI.show ();
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.waves, 0, true, 0.3f);
		SoundManagerActivity.getInstance ().PlayMusic (SoundManagerActivity.music, 0, true, 1.0f);
	}

	public void showCharactersBox(){
		GO_references.character_box.SetActive (true);
		scroll_camera.desiredDistance = 8.0f;
		// Keeps x and z and sets y to 0, then places the camera transform there directly, with the
		// distance set to 8.
		scroll_camera.desired_position = new Vector3 (scroll_camera.desired_position.x, 0, scroll_camera.desired_position.z);
		scroll_camera.transform.position = scroll_camera.desired_position;
	}

	public void hideCharactersBox(){
		GO_references.character_box.GetComponent<CharacterBoxController>().hideBox();
	}

	public void AddToCharacterBox(GameObject character){
		GO_references.character_box.GetComponent<CharacterBoxController>().addCharacter(character);
	}

	public void loadSceneById(int id_scene){
		StartCoroutine (loadSceneWait (id_scene));
	}
	
	IEnumerator loadSceneWait(int id_scene){
		CameraActivity.getInstance().fade(0);
		yield return new WaitForSeconds(0.5f);

		// If Advertisement is not ready, the flag stays false and the next scene load tries again.
		if (!b_add_show) {
				ShowAd ();
		}

		Main_GUI.hide ();
		GO_references.hideReferences ();

		// Passing the current mode re-applies it rather than switching. The branches below adjust
		// it per scene: rain goes off indoors, and embers come on for the islands at night. The
		// rain sound starts in RAIN mode for every scene, interiors included.
		weather_controller.changeMode (weather_controller.mode);
		if (weather_controller.mode == WeatherController.WEATHER_MODE.RAIN) {
			SoundManagerActivity.getInstance().PlaySound (SoundManagerActivity.rain, 0, true, 0.1f);
		}

		Analytics.GetInstance ().SendScreen ("Load Scene "+id_scene);

		// Ids 1 to 5 map to ship exterior, ship interior, cellar, island and second island; any
		// other id loads no Scene but still shows the scene GUI and the sky.
		if (id_scene == 1) {
			loadScene(ship_exterior_scene);
			SoundManagerActivity.getInstance().PlaySound (SoundManagerActivity.ship, 0, true, 0.3f);
			SoundManagerActivity.getInstance().PlaySound (SoundManagerActivity.waves, 0, true, 0.3f);
		} else if (id_scene == 2) {
			loadScene(ship_interior_scene);	
			weather_controller.rain.SetActive(false);
			SoundManagerActivity.getInstance().PlaySound (SoundManagerActivity.ship, 0, true, 0.3f);
		} else if (id_scene == 3) {
			loadScene(cellar_interior_scene);
			weather_controller.rain.SetActive(false);
			SoundManagerActivity.getInstance().PlaySound (SoundManagerActivity.ship, 0, true, 0.3f);
		} else if (id_scene == 4) {
			loadScene(island_scene);	
			SoundManagerActivity.getInstance().PlaySound (SoundManagerActivity.jungle, 0, true, 0.3f);

			if(weather_controller.mode == WeatherController.WEATHER_MODE.NIGHT){
				weather_controller.flying_ember.SetActive(true);
			}
		} else if (id_scene == 5) {
			loadScene(island_scene2);
			SoundManagerActivity.getInstance().PlaySound (SoundManagerActivity.jungle, 0, true, 0.3f);

			if(weather_controller.mode == WeatherController.WEATHER_MODE.NIGHT){
				weather_controller.flying_ember.SetActive(true);
			}
		}

		Scene_GUI.show ();
		GO_references.sky.SetActive (true);

		scroll_camera.resetCamera ();
	}
	
	private void Update () {
	}

	void ShowAd(){
		if (Advertisement.IsReady ()) {
			b_add_show = true;
			Advertisement.Show ();
		}
	}
}
