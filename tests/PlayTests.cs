using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/** The game as a person plays it, typed to the player */
public class PlayTests : Game {
	/// <summary>
	/// At 1.4 s the fade is still fully opaque and the start sounds have played once each, waves at
	/// 0.30 and music at 1.00. By 3.6 s the fade has reached zero and the menu is up.
	/// </summary>
	[Fact]
	public void Start_fades_in_plays_waves_and_music_and_shows_the_menu() {
		run("wait 1.4");
		Assert.Equal(1, get<Image>("/Canvas/Fade").color.a);
		Assert.Equal(1, printed("analytics screen Pirate Life: Ini app"));
		Assert.Equal(1, printed("sound play waves volume 0.30 loop"));
		Assert.Equal(1, printed("sound play music volume 1.00 loop"));
		run("wait 2.2");
		// The fade is interpolated, so alpha is compared to two decimals only.
		Assert.Equal(0, get<Image>("/Canvas/Fade").color.a, 2);
		Assert.True(active("/Canvas/MainGUI/WeatherButton"));
		Assert.Equal(WeatherController.WEATHER_MODE.SUN, get<WeatherController>("/Main").mode);
		run("key Escape");
		Assert.True(Application.quit_requested);
	}

	[Fact]
	public void Weather_button_goes_sun_rain_night_sun_and_keys_set_it() {
		run("wait 1", "press /Canvas/MainGUI changeMode");
		Assert.Equal("cloud", get<Image>("/Canvas/MainGUI/WeatherButton").sprite.name);
		Assert.True(find("/Sky/Rain").activeSelf);
		Assert.Equal(1, get<CanvasGroup>("/Canvas/MainGUI/DarkClouds").alpha);
		Assert.Equal(0.45f, get<SpriteRenderer>("/Sky").color.r);
		run("press /Canvas/MainGUI changeMode");
		Assert.Equal("night", get<Image>("/Canvas/MainGUI/WeatherButton").sprite.name);
		Assert.True(find("/Sky/Moon").activeSelf && !find("/Sky/Rain").activeSelf);
		run("press /Canvas/MainGUI changeMode");
		Assert.Equal("sun", get<Image>("/Canvas/MainGUI/WeatherButton").sprite.name);
		Assert.Equal(1, get<CanvasGroup>("/Canvas/MainGUI/Seagull").alpha);
		// Each of the three presses plays click2 once, so the count is exactly 3.
		Assert.Equal(3, printed("sound play click2"));
		WeatherController weather = get<WeatherController>("/Main");
		// The keys set a mode directly rather than stepping the cycle: W gives night, R rain, E
		// sun.
		run("key W");
		Assert.Equal(WeatherController.WEATHER_MODE.NIGHT, weather.mode);
		run("key R");
		Assert.Equal(WeatherController.WEATHER_MODE.RAIN, weather.mode);
		run("key E");
		Assert.Equal(WeatherController.WEATHER_MODE.SUN, weather.mode);
	}

	[Fact]
	public void Loading_a_place_shows_only_it_with_its_camera_sounds_and_gui() {
		// Rain is set before loading, so the interior plays the rain sound at 0.10 while /Sky/Rain
		// stays hidden.
		run("wait 1", "key R");
		load(2);
		Assert.Equal(1, printed("ad shown"));
		Assert.Equal(1, printed("analytics screen Pirate Life: Load Scene 2"));
		Assert.Equal(1, printed("sound play ship volume 0.30 loop"));
		Assert.Equal(1, printed("sound play rain volume 0.10 loop"));
		Assert.True(active("/Ship_interior") && active("/Sky"));
		Assert.False(active("/Ship_exterior") || active("/Island") || active("/Sky/Rain"));
		Assert.False(active("/Canvas/MainGUI/WeatherButton"));
		Assert.True(active("/Canvas/SceneGUI/BackButton"));
		Assert.False(active("/Canvas/SceneGUI/HideBoxButton"));
		Assert.Equal(-0.58f, find("/Main Camera").transform.position.x, 2);
		// At z -10 the camera stays in front of the sprites.
		Assert.Equal(-10, find("/Main Camera").transform.position.z);
		Assert.Equal(8, get<Camera>("/Main Camera").orthographicSize);
		Assert.Equal(-19.16f, find("/Limit top left").transform.position.x, 2);
		// Place 2 forbids zooming, as the pinch rule test checks.
		Assert.False(get<ScrollCamera>("/Main Camera").b_zoom);
	}

	[Fact]
	public void Back_to_the_menu_hides_the_place_and_plays_the_menu_sounds() {
		load(2);
		// The box is opened before going back, so backToMain must also hide it.
		run("press /Canvas/SceneGUI showCharacterBox", "press /Canvas/SceneGUI backToMain", "wait 1");
		Assert.False(active("/Ship_interior") || active("/Sky") || active("/Main Camera/CharacterBox"));
		Assert.False(active("/Canvas/SceneGUI/BackButton"));
		Assert.True(active("/Canvas/MainGUI/WeatherButton"));
		Assert.Equal(1, printed("sound stop ship"));
		Assert.True(sounds.IsPlayingSound(SoundManagerActivity.waves));
		Assert.True(sounds.IsPlayingMusic(SoundManagerActivity.music));
	}

	[Fact]
	public void Photo_hides_the_buttons_saves_the_screenshot_and_shows_the_notification() {
		load(2);
		// The second takePhoto press lands while the first is in progress and plays no second
		// photo sound.
		run("press /Canvas/SceneGUI takePhoto", "press /Canvas/SceneGUI takePhoto", "wait 1.1");
		Assert.False(active("/Canvas/SceneGUI/PhotoButton") || active("/Canvas/SceneGUI/BackButton"));
		Assert.Equal(1, printed("sound play photo"));
		run("wait 1");
		Assert.Equal(1, printed("screenshot saved"));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Pirate Life", "Scene.png")));
		Assert.True(active("/Canvas/PhotoNotification") && active("/Canvas/SceneGUI/PhotoButton"));
		run("press /Canvas/SceneGUI hidePhotoNotification");
		Assert.False(active("/Canvas/PhotoNotification"));
	}

	[Fact]
	public void Character_box_lets_characters_out_and_back_and_scrolls_them() {
		load(1);
		run("press /Canvas/SceneGUI showCharacterBox", "wait 0.5");
		Assert.Equal(8, get<Camera>("/Main Camera").orthographicSize);
		Assert.Equal(0, find("/Main Camera").transform.position.y, 2);
		Assert.True(active("/Main Camera/CharacterBox") && active("/Canvas/SceneGUI/HideBoxButton"));
		Assert.False(active("/Canvas/SceneGUI/CharacterBoxButton") || active("/Canvas/SceneGUI/PhotoButton"));
		GameObject sailor = find("/Main Camera/CharacterBox/Sailor");
		drag("/Main Camera/CharacterBox/Sailor", "640 400");
		Assert.Equal("Objects", sailor.transform.parent.name);
		drag("/Ship_exterior/Objects/Sailor", at("/Main Camera/CharacterBox"));
		Assert.Equal("CharacterBox", sailor.transform.parent.name);
		float camera_x = find("/Main Camera").transform.position.x, sailor_x = sailor.transform.position.x;
		// Two 90 px swipes on the box move the sailor 4 units in total. The camera x must not
		// change, so the swipe scrolls the box rather than the view.
		run("touch " + at("/Main Camera/CharacterBox") + " 90 0", "touch " + at("/Main Camera/CharacterBox") + " 90 0", "wait 0.5");
		Assert.Equal(sailor_x + 4, sailor.transform.position.x, 2);
		Assert.Equal(camera_x, find("/Main Camera").transform.position.x, 2);
		// Pinching while the box is open leaves the zoom at 8.
		run("pinch 500 360 700 360", "pinch 400 360 800 360");
		Assert.Equal(8, get<Camera>("/Main Camera").orthographicSize);
		run("press /Canvas/SceneGUI hideCharacterBox");
		Assert.False(active("/Main Camera/CharacterBox") || active("/Canvas/SceneGUI/HideBoxButton"));
		Assert.True(active("/Canvas/SceneGUI/CharacterBoxButton") && active("/Canvas/SceneGUI/PhotoButton"));
	}

	[Fact]
	public void Dragged_object_follows_the_mouse_and_drops_in_the_place_or_a_zone() {
		load(2);
		GameObject bottle = find(interior + "Bottle");
		run("down " + at(interior + "Bottle"), "wait 0.03");
		Assert.Equal(1, printed("sound play take2"));
		Assert.Equal(1.1f, bottle.transform.localScale.x, 3);
		Assert.Equal("Front", bottle.GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.True(active(interior + "Bottle/Bubbles"));
		Assert.Equal(1, printed("sound play bubbles volume 1.00 loop"));
		// The mouse moves from 700 to 750 in 10 px steps. Moving right flips the bottle, so
		// localScale.x goes negative.
		for (int x = 700; x < 760; x += 10) run("move " + x + " 300");
		run("wait 0.5");
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(750, 300)).x, bottle.transform.position.x, 1);
		Assert.True(bottle.transform.localScale.x < 0);
		run("up", "wait 0.1");
		Assert.Equal("Objects", bottle.transform.parent.name);
		Assert.Equal(1, bottle.transform.localScale.y, 3);
		Assert.Equal("Objects", bottle.GetComponent<SpriteRenderer>().sortingLayerName);
		// Dropping in the place restores scale 1 and the Objects layer and leaves the bottle at 90
		// degrees.
		Assert.Equal(90, bottle.transform.localEulerAngles.z, 1);
		Assert.False(active(interior + "Bottle/Bubbles"));
		Assert.Equal(1, printed("sound stop bubbles"));
		// A 30 px offset is converted to world units at 2 * orthographicSize / Screen.height per
		// pixel. With size 8 and a 720 px screen that is 30 * 16 / 720 ≈ 0.67.
		float x_before = find(interior + "Table").transform.position.x + 30 * 2 * Camera.main.orthographicSize / Screen.height;
		drag(interior + "Bottle", at(interior + "Table", 30));
		Assert.Equal("Table", bottle.transform.parent.name);
		// The bottle keeps the x where it was released instead of snapping to the table.
		Assert.Equal(x_before, bottle.transform.position.x, 1);
		Assert.Equal(1, printed("sound play toast"));
	}

	[Fact]
	public void Hand_opens_under_an_object_that_fits_and_holds_it() {
		load(2);
		GameObject bottle = find(interior + "Bottle");
		run("down " + at(interior + "Bottle"), "move " + at(hand), "wait 0.2");
		Assert.Equal("hand_open", get<SpriteRenderer>(hand).sprite.name);
		Assert.False(active(hand + "/fingers"));
		// Moving away from the hand closes it again before the drop.
		run("move 640 600", "wait 0.2");
		Assert.Equal("hand_closed", get<SpriteRenderer>(hand).sprite.name);
		run("move " + at(hand), "wait 0.2", "up", "wait 0.1");
		Assert.Equal("hand_R", bottle.transform.parent.name);
		Assert.Equal("hand_closed", get<SpriteRenderer>(hand).sprite.name);
		Assert.True(active(hand + "/fingers"));
		// A held object turns to 270 degrees and shrinks to 0.8.
		Assert.Equal(270, bottle.transform.localEulerAngles.z, 1);
		Assert.Equal(0.8f, bottle.transform.localScale.y, 3);
		Assert.Equal(1, printed("sound play take volume"));
	}

	[Fact]
	public void Puppet_selects_sits_stands_sleeps_and_wakes() {
		load(2);
		GameObject pirate = find(interior + "Pirate");
		Animator animator = pirate.GetComponent<Animator>();
		run("down " + at(interior + "Pirate"));
		Assert.Equal("Select", animator.last_trigger);
		run("move 640 550", "wait 0.5", "up", "wait 0.1");
		Assert.Equal("Unselect", animator.last_trigger);
		drag(interior + "Pirate", at(interior + "Chair"));
		Assert.Equal("Sit", animator.last_trigger);
		// Sitting puts the pirate 0.5 below the chair, from chair y + 1 - 1.5.
		Assert.Equal(find(interior + "Chair").transform.position.y + 1 - 1.5f, pirate.transform.position.y, 2);
		Assert.Equal(1, printed("sound play sit"));
		drag(interior + "Chair/Pirate", at(interior + "Bed"));
		Assert.Equal("Bed", pirate.transform.parent.name);
		Assert.Equal(104, pirate.transform.localEulerAngles.z, 1);
		// localEulerAngles reads 0 to 360, so -10 reads as 350 and 360 is subtracted.
		Assert.Equal(-10, find(interior + "Bed/Pirate/arm_R").transform.localEulerAngles.z - 360, 1);
		Assert.False(active(interior + "Bed/Pirate/eyes"));
		Assert.True(active(interior + "Bed/Pirate/eyes_sleep"));
		Assert.Equal("mouth_sleep", get<SpriteRenderer>(interior + "Bed/Pirate/mouth").sprite.name);
		Assert.Equal(1, printed("sound play snore volume 1.00 loop"));
		// Pressing the sleeping pirate wakes it and moves it back out from under Bed, hence the
		// path without Bed.
		run("down " + at(interior + "Bed/Pirate"));
		Assert.True(animator.enabled && active(interior + "Pirate/eyes"));
		Assert.Equal("mouth", get<SpriteRenderer>(interior + "Pirate/mouth").sprite.name);
		Assert.Equal(1, printed("sound stop snore"));
		run("up");
		Assert.Equal("Up", animator.last_trigger);
	}

	[Fact]
	public void Figure_plays_ToSelect_on_mouse_down_and_Idle_on_mouse_up() {
		load(2);
		run("down " + at(interior + "Parrot"));
		Assert.Equal("ToSelect", get<Animation>(interior + "Parrot").last_clip);
		run("up");
		Assert.Equal("Idle", get<Animation>(interior + "Parrot").last_clip);
	}

	[Fact]
	public void Eyes_blink_between_two_and_five_seconds() {
		// The scene is loaded by pressing the menu button rather than with load(), so the blink
		// timer starts from a real load.
		run("wait 1", "press /Canvas/MainGUI LoadScene 2", "wait 0.55");
		SpriteRenderer eyes = get<SpriteRenderer>(interior + "Pirate/eyes");
		float shown = Time.time;
		while (eyes.sprite.name != "eyes2" && Time.time < shown + 6) run("wait 0.03");
		// The 2 to 5 s blink window is widened by 0.1 at each end to allow for the polling step.
		Assert.InRange(Time.time - shown, 1.9f, 5.1f);
		run("wait 0.5");
		Assert.Equal("eyes", eyes.sprite.name);
	}

	[Fact]
	public void Closet_door_click_shows_the_other_door() {
		load(2);
		run("click " + at(interior + "ClosetDoor_closed"));
		Assert.True(active(interior + "ClosetDoor_open"));
		Assert.False(active(interior + "ClosetDoor_closed"));
		run("wait 0.1");
		Assert.Equal(1, printed("sound play closet-door volume 0.30"));
	}

	[Fact]
	public void Beer_tap_opens_and_closes() {
		load(2);
		Assert.False(active(interior + "BeerTap/BeerStream"));
		run("click " + at(interior + "BeerTap"), "wait 0.1");
		Assert.True(active(interior + "BeerTap/BeerStream"));
		Assert.Equal(1, printed("sound play beer volume 0.20 loop"));
		run("click " + at(interior + "BeerTap"));
		Assert.False(active(interior + "BeerTap/BeerStream"));
		Assert.Equal(1, printed("sound stop beer"));
	}

	[Fact]
	public void Puddles_show_only_while_it_rains() {
		load(2);
		Assert.False(get<SpriteRenderer>(interior + "Puddle").enabled);
		// One changeMode from sun gives rain, so the reload must show the puddle.
		run("press /Canvas/SceneGUI backToMain", "wait 1", "press /Canvas/MainGUI changeMode");
		load(2);
		Assert.True(get<SpriteRenderer>(interior + "Puddle").enabled);
	}

	[Fact]
	public void Depth_puts_lower_children_in_front_and_children_take_their_parents_sorting() {
		load(2);
		// The lower crate gets the higher order, 0 against -200, and so draws in front.
		Assert.Equal(-200, get<SpriteRenderer>(interior + "Crates/Crate_high").sortingOrder);
		Assert.Equal(0, get<SpriteRenderer>(interior + "Crates/Crate_low").sortingOrder);
		Assert.Equal(5, get<SpriteRenderer>(interior + "Lamp/Flame").sortingOrder);
		// The flame takes the lamp's Objects layer.
		Assert.Equal("Objects", get<SpriteRenderer>(interior + "Lamp/Flame").sortingLayerName);
	}

	[Fact]
	public void Camera_scrolls_with_one_finger_and_zooms_with_two() {
		load(1);
		Transform camera = find("/Main Camera").transform;
		float x = camera.position.x;
		run("touch 640 360 -20 0", "wait 0.5");
		// Dragging 20 px left moves the camera 2 units right.
		Assert.Equal(x + 2, camera.position.x, 1);
		run("pinch 500 360 700 360", "pinch 300 360 900 360", "wait 0.1");
		// Spreading the fingers from 200 to 600 px zooms in below 8 but not below 5.
		Assert.InRange(get<Camera>("/Main Camera").orthographicSize, 5, 7.9f);
		for (int i = 0; i < 20; i++) run("touch 640 360 400 0");
		run("wait 1");
		// Twenty 400 px swipes would carry the view far left, so the left edge must be clamped
		// near -8.1.
		Assert.True(Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)).x >= -8.1f);
	}

	[Fact]
	public void Hand_pointer_goes_to_its_target_and_back_then_is_removed_and_notification_springs() {
		run("wait 1", "press /Canvas/MainGUI LoadScene 2", "wait 0.5");
		// The pointer reaches about x 1.7 to 2 after 1 s, is back near 0 by 1.5 s and is destroyed
		// by 5 s.
		Assert.Equal(0, find(interior + "HandPointer").transform.position.x, 1);
		run("wait 0.5");
		Assert.InRange(find(interior + "HandPointer").transform.position.x, 1.7f, 2);
		run("wait 0.5");
		Assert.InRange(find(interior + "HandPointer").transform.position.x, 0, 0.3f);
		run("wait 3.5");
		Assert.Null(find(interior + "HandPointer"));
		find("/Canvas/PhotoNotification").SetActive(true);
		// The notification starts at half scale on activation and springs to 1 within 0.5 s.
		Assert.Equal(0.5f, find("/Canvas/PhotoNotification").transform.localScale.x);
		run("wait 0.5");
		Assert.Equal(1, find("/Canvas/PhotoNotification").transform.localScale.x, 3);
	}
}
