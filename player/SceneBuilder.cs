// The one scene the scripts look up, built in code in place of Unity's scene file, every field they use wired.
// Sprites are blank placeholders: a name and a size in world units.
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder {

	/// <summary>
	/// Engine.build is handed the scene method as a delegate, so every object below is created
	/// through it.
	/// </summary>
	public static void build() {
		Engine.build(scene);
	}

	/// <summary>
	/// Creates a named object under parent, or at the root when parent is null, at local (x, y, 0);
	/// with a sprite name it also gets a SpriteRenderer holding a blank sprite of width by height
	/// world units, which is the rectangle a PolygonCollider2D on the object tests touches against.
	/// </summary>
	static GameObject make(string name, Transform parent, float x = 0, float y = 0, string sprite = null, float width = 1, float height = 1) {
		GameObject go = new GameObject(name);
		// Parented without keeping world position, so the x and y set next are offsets from the
		// parent.
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (sprite != null) {
			SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
			renderer.sprite = new Sprite(sprite, width, height);
			// Every sprite made here goes on the Objects layer; the lamp's flame is the one moved
			// back to Default.
			renderer.sortingLayerName = "Objects";
		}
		return go;
	}

	/// <summary>
	/// A UI Image child with no SpriteRenderer; a null sprite name leaves the image without a
	/// sprite, which Player.show prints as "-".
	/// </summary>
	static Image image(string name, GameObject parent, string sprite) {
		Image image = make(name, parent.transform).AddComponent<Image>();
		image.sprite = sprite == null ? null : new Sprite(sprite);
		return image;
	}

	static GameObject group(string name, GameObject parent) {
		// The sprite is the lowercased object name, e.g. "DarkClouds" gives "darkclouds", and the
		// added CanvasGroup gives the group an alpha that Player.show reports.
		GameObject go = image(name, parent, name.ToLower()).gameObject;
		go.AddComponent<CanvasGroup>();
		return go;
	}

	/// <summary>
	/// Deactivates and returns the same object, so it can be hidden inside an assignment or call.
	/// </summary>
	static GameObject hidden(GameObject go) {
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// A drop zone whose sprite is the lowercased name, width by 2 units, holding its content at
	/// the fixed local offset (0, fixed_y); e.g. "Table" becomes sprite "table", 4 by 2 at (-10,
	/// -3), content at y 1.2.
	/// </summary>
	static DropZone zone(string name, Transform parent, float x, float y, float width, DropZone.DROPZONE_TYPE type, int max_size, float fixed_y) {
		DropZone zone = make(name, parent, x, y, name.ToLower(), width, 2).AddComponent<DropZone>();
		zone.type = type;
		zone.content_max_size = max_size;
		zone.b_fixed_position = true;
		zone.fixed_position = new Vector3(0, fixed_y, 0);
		return zone;
	}

	static AudioClip sound(string name) {
		// Resources.Load looks for a Sounds/fx/name.* file under Assets/Resources beside the
		// program; with no such file it returns null and the field it fills stays null.
		return (AudioClip)Resources.Load("Sounds/fx/" + name);
	}

	static void scene() {
		// Root object carrying the game-wide scripts, the first object the scene creates.
		GameObject main = make("Main", null);
		main.AddComponent<Main>();
		Scenes_GO_references references = main.AddComponent<Scenes_GO_references>();
		main.AddComponent<DragDropManager>();
		WeatherController weather = main.AddComponent<WeatherController>();
		// Sized like the pirate's eyes, 1 by 0.4 units.
		main.AddComponent<blinkController>().eyes2 = new Sprite("eyes2", 1, 0.4f);
		main.AddComponent<GoogleAnalyticsV3>();

		// Camera, its limits and the character box that goes with it
		GameObject camera = make("Main Camera", null);
		// Camera.main looks only for an active object tagged MainCamera with an enabled Camera, so
		// without this tag CharacterBoxController and Player.show find no camera.
		camera.tag = "MainCamera";
		// Ten units back along z; WorldToScreenPoint gives screen z as distance from this.
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		ScrollCamera scroll = camera.AddComponent<ScrollCamera>();
		// Two bare root objects marking the scroll limits at (-100, 100) and (100, -100).
		scroll.top_left = make("Limit top left", null, -100, 100).transform;
		scroll.bottom_right = make("Limit bottom right", null, 100, -100).transform;
		// A 26 by 3 box parented to the camera so it moves with it; its PolygonCollider2D tests
		// touches against that 26 by 3 rectangle in CharacterBoxController.Update.
		GameObject box = make("CharacterBox", camera.transform, 0, -6, "character_box", 26, 3);
		// make always sets z to 0, so z is set here; a negative z puts the box ahead of objects at
		// z 0 in Physics2D.OverlapPointAll, which orders hits by ascending z.
		box.transform.localPosition = new Vector3(0, -6, -5);
		box.AddComponent<PolygonCollider2D>();
		box.AddComponent<CharacterBoxController>();
		box.AddComponent<CharactersBoxScenarioController>();
		// The one character the box starts with, 11 units left of the box centre.
		GameObject sailor = make("Sailor", box.transform, -11, 0, "sailor", 1.5f, 2.5f);
		sailor.tag = "character";
		sailor.AddComponent<DragObject>();
		// Both fields get the same box, hidden only after its components are added.
		scroll.character_box = references.character_box = hidden(box);

		// Menu and scene interfaces
		GameObject canvas = make("Canvas", null);
		GameObject menu = make("MainGUI", canvas.transform);
		MainGUI main_gui = menu.AddComponent<MainGUI>();
		main_gui.weather_btn_image = image("WeatherButton", menu, "sun");
		// The same Sprite object the button starts with, so the button begins on the sun sprite.
		main_gui.sun_sprite = main_gui.weather_btn_image.sprite;
		main_gui.cloud_sprite = new Sprite("cloud");
		main_gui.night_sprite = new Sprite("night");
		weather.clouds_mainmenu = group("Clouds", menu);
		weather.moon_mainmenu = group("Moon", menu);
		weather.stars_mainmenu = group("Stars", menu);
		weather.dark_clouds_mainmenu = group("DarkClouds", menu);
		weather.gaviota_mainmenu = group("Seagull", menu);
		weather.sky_mainmenu = image("MenuSky", menu, "menu_sky");
		// CharacterBoxController.Awake looks this up as "/Canvas/SceneGUI", so both names must
		// stay as they are.
		GameObject scene_gui_object = make("SceneGUI", canvas.transform);
		SceneGUI scene_gui = scene_gui_object.AddComponent<SceneGUI>();
		scene_gui.characterbox_btn = image("CharacterBoxButton", scene_gui_object, "box_button").gameObject;
		scene_gui.hide_characterbox_btn = image("HideBoxButton", scene_gui_object, "hide_box_button").gameObject;
		scene_gui.back_btn = image("BackButton", scene_gui_object, "back_button").gameObject;
		scene_gui.photo_btn = image("PhotoButton", scene_gui_object, "photo_button").gameObject;
		// A child of Canvas, not of SceneGUI, shown at half scale and hidden once its tween script
		// is added.
		GameObject notification = image("PhotoNotification", canvas, "photo_notification").gameObject;
		notification.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		notification.AddComponent<TweenScaleAnimation>().b_enable_on_start = true;
		scene_gui.photo_notification = hidden(notification);
		// A full-canvas Fade image with no sprite, kept in no field.
		image("Fade", canvas, null).gameObject.AddComponent<CanvasGroup>();

		// Sky and weather
		GameObject sky = make("Sky", null, 0, 0, "sky", 200, 100);
		weather.sky = sky.GetComponent<SpriteRenderer>();
		weather.rain = make("Rain", sky.transform, 0, 0, "rain", 40, 20);
		weather.clouds = make("Clouds", sky.transform, 0, 6, "clouds", 30, 4);
		weather.moon = make("Moon", sky.transform, 8, 6, "moon");
		weather.stars = make("Stars", sky.transform, 0, 6, "stars", 40, 5);
		weather.dark_clouds = make("DarkClouds", sky.transform, 0, 6, "dark_clouds", 30, 4);
		weather.flying_ember = make("FlyingEmbers", sky.transform, 0, -4, "embers", 10, 3);
		// Components run from 0 to 1 and alpha is left at its default of 1.
		weather.sun_color = new Color(0.53f, 0.81f, 0.92f);
		weather.rain_color = new Color(0.45f, 0.5f, 0.55f);
		weather.night_color = new Color(0.05f, 0.07f, 0.2f);
		references.sky = hidden(sky);

		// The places, hidden until loaded
		GameObject[] places = new GameObject[5];
		string[] names = { "Ship_exterior", "Ship_interior", "Cellar_interior", "Island", "Island2" };
		for (int i = 0; i < places.Length; i++) {
			places[i] = make(names[i], null);
			// Each place gets one child named Objects, at child index 0.
			make("Objects", places[i].transform);
		}
		references.ship_exterior = places[0];
		references.ship_interior = places[1];
		references.cellar_interior = places[2];
		references.island = places[3];
		references.island2 = places[4];
		// Ship_interior's Objects child, its only child at this point; the other places stay
		// empty.
		toys(places[1].transform.GetChild(0));
		// Every place is hidden only after its contents exist.
		foreach (GameObject place in places) hidden(place);

		// A root Templates object holding one Star sprite; make returns Templates, which becomes
		// the parent.
		make("Star", make("Templates", null).transform, 0, 0, "star");
	}

	/** One of each toy the scripts make, in Ship_interior */
	static void toys(Transform objects) {
		// A 2 by 4 draggable character tagged "character", with object_size 2.
		GameObject pirate = make("Pirate", objects, -6, 0, "pirate", 2, 4);
		pirate.tag = "character";
		pirate.AddComponent<DragObject>().object_size = 2;
		pirate.AddComponent<Animator>();
		PuppetController puppet = pirate.AddComponent<PuppetController>();
		// Kept because the forearm and hand hang from it: the hand sits at pirate + (1, 0.5) +
		// (0.5, 0) + (1.5, 0), so with the pirate at (-6, 0) the hand is at (-3, 0.5) when nothing
		// is scaled.
		GameObject arm = make("arm_R", pirate.transform, 1, 0.5f, "arm", 0.5f, 1.5f);
		make("arm_L", pirate.transform, -1, 0.5f, "arm", 0.5f, 1.5f);
		make("leg_L", pirate.transform, -0.5f, -2, "leg", 0.5f, 1.5f);
		make("leg_R", pirate.transform, 0.5f, -2, "leg", 0.5f, 1.5f);
		puppet.eyes = make("eyes", pirate.transform, 0, 1.5f, "eyes", 1, 0.4f);
		puppet.eyes.AddComponent<eyesController>();
		// Placed exactly over the open eyes and hidden.
		puppet.eyes_sleep = hidden(make("eyes_sleep", pirate.transform, 0, 1.5f, "eyes_sleep", 1, 0.4f));
		// The mouth renderer is wired, while mouth_sleep is a separate sprite never placed in the
		// scene.
		puppet.mouth_sprite = make("mouth", pirate.transform, 0, 1, "mouth", 0.6f, 0.3f).GetComponent<SpriteRenderer>();
		puppet.mouth_sleep = new Sprite("mouth_sleep", 0.6f, 0.3f);
		GameObject hand = make("hand_R", make("forearm_R", arm.transform, 0.5f, 0, "forearm", 1, 0.5f).transform, 1.5f, 0, "hand_closed");
		// The hand is itself a HAND drop zone that rescales what it holds by 0.8.
		DropZone hand_zone = hand.AddComponent<DropZone>();
		hand_zone.type = DropZone.DROPZONE_TYPE.HAND;
		hand_zone.b_fixed_position = true;
		hand_zone.reescale_value = 0.8f;
		HandController hand_controller = hand.AddComponent<HandController>();
		// A separate Sprite object from the one the renderer starts with, though both are named
		// hand_closed.
		hand_controller.open_hand_sp = new Sprite("hand_open");
		hand_controller.close_hand_sp = new Sprite("hand_closed");
		hand_controller.hand_render = hand.GetComponent<SpriteRenderer>();
		hand_controller.fingers = make("fingers", hand.transform, 0, 0, "fingers", 1, 0.5f);

		GameObject bottle = make("Bottle", objects, 2, -2, "bottle", 0.5f, 1);
		DragObject bottle_drag = bottle.AddComponent<DragObject>();
		bottle_drag.rotate_when_take = true;
		bottle_drag.is_horizontal = true;
		bottle_drag.audio_loop = sound("bubbles");
		// The bubbles start hidden, 0.7 units above the bottle.
		bottle_drag.particles = hidden(make("Bubbles", bottle.transform, 0, 0.7f, "bubbles", 0.5f, 0.5f));

		// Chair and bed hold content up to size 2 at y 1; the table holds size 1 at y 1.2, and up
		// to 3 items.
		zone("Chair", objects, 6, -3, 2, DropZone.DROPZONE_TYPE.SEAT, 2, 1);
		zone("Bed", objects, 11, -3, 4, DropZone.DROPZONE_TYPE.BED, 2, 1);
		DropZone table = zone("Table", objects, -10, -3, 4, DropZone.DROPZONE_TYPE.TABLE, 1, 1.2f);
		table.content_max_num = 3;
		table.sound_drop = sound("toast");

		// Two door objects at the same spot, the open one hidden; each points at the other, and
		// both get a collider from their 2 by 4 sprite.
		closetDoorController closed = make("ClosetDoor_closed", objects, -13, 3, "closet_closed", 2, 4).AddComponent<closetDoorController>();
		closetDoorController open = hidden(make("ClosetDoor_open", objects, -13, 3, "closet_open", 2, 4)).AddComponent<closetDoorController>();
		closed.oposite_door = open.gameObject;
		open.oposite_door = closed.gameObject;
		closed.gameObject.AddComponent<PolygonCollider2D>();
		open.gameObject.AddComponent<PolygonCollider2D>();

		GameObject tap = make("BeerTap", objects, 9, 4, "beer_tap");
		tap.AddComponent<PolygonCollider2D>();
		// The stream hangs one unit below the tap and is handed to the tap's script.
		tap.AddComponent<grifoController>().chorro_cerveza = make("BeerStream", tap.transform, 0, -1, "beer_stream", 0.3f, 1.5f);

		// The puddle has a script but no collider.
		make("Puddle", objects, 0, -6, "puddle", 3, 1).AddComponent<charcoController>();

		GameObject pointer = make("HandPointer", objects, 0, 5, "hand_pointer");
		// A sprite-less Target child two units to the pointer's right.
		make("Target", pointer.transform, 2, 0);
		pointer.AddComponent<handPointerController>();

		GameObject parrot = make("Parrot", objects, 4, 5, "parrot");
		parrot.AddComponent<PolygonCollider2D>();
		// The stub Animation records the last clip name played, which Player.show reports.
		parrot.AddComponent<Animation>();
		parrot.AddComponent<PuppetController2>();

		// A sprite-less Crates parent with two crate children, sorted by the DepthManager on the
		// parent.
		GameObject crates = make("Crates", objects, -9, 1);
		make("Crate_high", crates.transform, 0, 1, "crate");
		make("Crate_low", crates.transform, 0.5f, -1, "crate");
		crates.AddComponent<DepthManager>();

		GameObject lamp = make("Lamp", objects, 12, 4, "lamp", 0.5f, 1);
		// Order 5 on the Objects layer; the flame is the only sprite here put on the Default
		// layer.
		lamp.GetComponent<SpriteRenderer>().sortingOrder = 5;
		make("Flame", lamp.transform, 0, 0.6f, "flame", 0.3f, 0.3f).GetComponent<SpriteRenderer>().sortingLayerName = "Default";
		lamp.AddComponent<ParentDepthReorder>();
	}
}
