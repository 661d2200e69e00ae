/*
 * Tests drive the game through text commands given to run, then check scene objects, counts
 * returned by printed, and the sound manager's channels. Each test either loads a place by number
 * and sends presses, drags, touches, pinches and keys, or calls the sound manager directly. Waits
 * between steps give fades, delayed starts and scene changes time to finish before the assertions.
 * Restart and reflection set up first-start and persistence cases.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

/** The rules, branches and error paths the game rests on */
public class RuleTests : Game {
	[Fact]
	public void Drop_zone_refuses_an_object_too_big_or_when_full() {
		load(2);
		drag(interior + "Pirate", at(interior + "Table"));
		// The table refuses the pirate, so it stays under the Objects parent.
		Assert.Equal("Objects", find(interior + "Pirate").transform.parent.name);
		drag(interior + "Bottle", at(hand));
		run("press /Canvas/SceneGUI showCharacterBox", "wait 0.1");
		GameObject sailor = find("/Main Camera/CharacterBox/Sailor");
		drag("/Main Camera/CharacterBox/Sailor", at(hand));
		// The hand already holds the bottle, so the sailor from the character box must stay under
		// Objects.
		Assert.Equal("Objects", sailor.transform.parent.name);
		// Exactly two children on the hand confirms that the sailor was not added.
		Assert.Equal(2, find(hand).transform.childCount);
	}

	[Fact]
	public void Ad_shows_on_the_first_load_only() {
		load(2);
		run("press /Canvas/SceneGUI backToMain", "wait 1");
		load(3);
		// Going back to main and loading again prints the ad line once only, yet the second load
		// still activates its interior.
		Assert.Equal(1, printed("ad shown"));
		Assert.True(active("/Cellar_interior"));
	}

	[Fact]
	public void Islands_play_the_jungle_with_embers_at_night_and_the_deck_keeps_its_rain() {
		run("wait 1", "key W");
		load(4);
		Assert.Equal(1, printed("sound play jungle volume 0.30 loop"));
		Assert.True(active("/Sky/FlyingEmbers") && active("/Island"));
		// The deck load checks that the island's embers are switched off and that each looping
		// sound starts exactly once.
		run("press /Canvas/SceneGUI backToMain", "wait 1", "key R");
		load(1);
		Assert.True(active("/Sky/Rain") && active("/Ship_exterior"));
		Assert.False(active("/Sky/FlyingEmbers"));
		Assert.Equal(1, printed("sound play rain volume 0.10 loop"));
		Assert.Equal(1, printed("sound play ship volume 0.30 loop"));
	}

	[Fact]
	public void Camera_stays_while_an_object_is_dragged_and_scrolls_near_an_edge() {
		load(2);
		Transform camera = find("/Main Camera").transform;
		float x = camera.position.x;
		run("down " + at(interior + "Bottle"), "touch 640 360 -50 0", "wait 0.3");
		// Precision 2 means the camera x may differ only in the second decimal while the drag is
		// under way.
		Assert.Equal(x, camera.position.x, 2);
		run("move 1260 360", "wait 0.5");
		// Holding the touch at x 1260 for half a second must scroll the camera more than one unit
		// right, with z kept at -10.
		Assert.True(camera.position.x > x + 1);
		Assert.Equal(-10, camera.position.z, 2);
		run("up");
	}

	[Fact]
	public void Pinch_does_not_zoom_where_the_place_forbids_it() {
		load(2);
		// Both pinches spread the fingers apart, yet orthographic size must stay 8.
		run("pinch 500 360 700 360", "pinch 300 360 900 360", "wait 0.1");
		Assert.Equal(8, get<Camera>("/Main Camera").orthographicSize);
	}

	[Fact]
	public void Sounds_wait_for_the_start_use_eight_channels_and_respect_muting() {
		run("wait 0.1");
		sounds.PlaySound(SoundManagerActivity.fire);
		run("wait 0.5");
		// A sound requested 0.1 s after start is not playing half a second later.
		Assert.False(sounds.IsPlayingSound(SoundManagerActivity.fire));
		for (int i = 0; i < 9; i++) sounds.PlaySound(SoundManagerActivity.canon, 0, true, 1);
		run("wait 0.05");
		// Nine requests share eight channels, so exactly eight play the cannon.
		Assert.Equal(8, System.Array.FindAll(sounds.channels, channel => channel.isPlaying && channel.clip == SoundManagerActivity.canon).Length);
		sounds.MuteSounds(true);
		Assert.False(sounds.IsPlayingSound(SoundManagerActivity.canon));
		sounds.PlaySound(SoundManagerActivity.fire, 0, true, 1);
		run("wait 0.05");
		// A sound started while muted is still printed as playing, at volume 0.00.
		Assert.Equal(1, printed("sound play fire volume 0.00 loop"));
		sounds.MuteMusic(true);
		Assert.Equal(0, sounds.channelMusic1.volume);
		sounds.PlayMusic(SoundManagerActivity.jungle, 0, true, 1);
		run("wait 0.05");
		Assert.Equal(1, printed("sound play jungle volume 0.00 loop"));
	}

	[Fact]
	public void Music_cross_fades_between_its_two_channels() {
		run("wait 1");
		sounds.PlayMusic(SoundManagerActivity.jungle, 0, true, 1);
		run("wait 1.5");
		sounds.PlayMusic(SoundManagerActivity.ship, 0, true, 1);
		run("wait 0.3");
		// After 0.3 s of the fade both tracks play, and after another second only the new one
		// does.
		Assert.True(sounds.IsPlayingMusic(SoundManagerActivity.jungle) && sounds.IsPlayingMusic(SoundManagerActivity.ship));
		run("wait 1");
		Assert.False(sounds.IsPlayingMusic(SoundManagerActivity.jungle));
		Assert.True(sounds.IsPlayingMusic(SoundManagerActivity.ship));
		sounds.StopMusic(SoundManagerActivity.ship);
		Assert.False(sounds.IsPlayingMusic(SoundManagerActivity.ship));
		sounds.PlaySound(SoundManagerActivity.fire, 0.5f);
		sounds.PlayMusic(SoundManagerActivity.jungle, 0, true, 1);
		run("wait 0.1");
		sounds.PlayMusic(SoundManagerActivity.canon, 0, true, 1);
		run("wait 1");
		// The one-shot sound is printed once, while the music switch ends the jungle track within
		// a second.
		Assert.Equal(1, printed("sound play fire"));
		Assert.False(sounds.IsPlayingMusic(SoundManagerActivity.jungle));
		Assert.True(sounds.IsPlayingMusic(SoundManagerActivity.canon));
	}

	[Fact]
	public void First_init_runs_once_and_an_unknown_language_is_refused() {
		// A first start on a machine whose system names no language (the C locale): the plugin holds no language yet
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		// Clearing the private static field through reflection leaves the plugin with no current
		// language.
		typeof(Language).GetField("current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		run("wait 0.1");
		Assert.Equal("en", AppPlayerPrefs.language);
		AppPlayerPrefs.recordValue("music", "0", AppPlayerPrefs.PARAM_TYPE.INT);
		AppPlayerPrefs.language = "iv";
		AppPlayerPrefs.language = "";
		restart();
		run("wait 0.1");
		// The music value recorded before restart survives, so first-start setup does not run
		// again.
		Assert.Equal("0", AppPlayerPrefs.getValue("music", AppPlayerPrefs.PARAM_TYPE.INT));
		// Both language values set before the restart are refused, and English stays.
		Assert.Equal("en", AppPlayerPrefs.language);
	}
}
