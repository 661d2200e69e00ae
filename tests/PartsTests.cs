using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/** The parts the game rests on, through the running game */
public class PartsTests : Game {
	[Fact]
	public void Sound_manager_plays_stops_fades_and_mutes() {
		run("wait 1");
		sounds.StopAllSounds();
		sounds.PlaySound(SoundManagerActivity.fire, 0, true, 0.5f);
		run("wait 0.05");
		Assert.True(sounds.IsPlayingSound(SoundManagerActivity.fire));
		sounds.StopSound(SoundManagerActivity.fire);
		Assert.False(sounds.IsPlayingSound(SoundManagerActivity.fire));
		sounds.PlayMusic(SoundManagerActivity.jungle, 0, true, 1);
		run("wait 0.5");
		Assert.InRange(sounds.channelMusic1.volume, 0.3f, 0.7f);
		run("wait 1");
		Assert.True(sounds.IsPlayingMusic(SoundManagerActivity.jungle));
		sounds.StopMusic(SoundManagerActivity.jungle, true);
		run("wait 0.2");
		Assert.True(sounds.IsPlayingMusic(SoundManagerActivity.jungle));
		run("wait 1");
		Assert.False(sounds.IsPlayingMusic(SoundManagerActivity.jungle));
		sounds.PlaySound(SoundManagerActivity.grill, 0, true, 1);
		run("wait 0.05");
		sounds.StartSoundFadeOut(SoundManagerActivity.grill);
		run("wait 1");
		Assert.False(sounds.IsPlayingSound(SoundManagerActivity.grill));
		sounds.Mute(true);
		Assert.Equal(0, AudioListener.volume);
		sounds.Mute(false);
		Assert.Equal(1, AudioListener.volume);
		sounds.StopAllMusic();
		Assert.False(sounds.IsPlayingMusic(SoundManagerActivity.music));
	}

	[Fact]
	public void Templates_are_hidden_and_one_is_lent_for_a_frame() {
		run("wait 0.1");
		Assert.False(find("/Templates/Star").activeSelf);
		GameObject star = TemplatesActivity.getInstance().getTemplateGObyName("Star");
		Assert.True(star.activeSelf);
		run("wait 0.03");
		Assert.False(star.activeSelf);
	}

	[Fact]
	public void Settings_are_recorded_by_type_and_kept_after_a_restart() {
		run("wait 0.1");
		Assert.Equal("1", AppPlayerPrefs.getValue("firstInit", AppPlayerPrefs.PARAM_TYPE.INT));
		Assert.Equal("1", AppPlayerPrefs.getValue("music", AppPlayerPrefs.PARAM_TYPE.INT));
		Assert.Equal(Language.CurrentLanguage(), AppPlayerPrefs.language);
		AppPlayerPrefs.language = "es";
		AppPlayerPrefs.recordValue("name", "Jack", AppPlayerPrefs.PARAM_TYPE.STRING);
		AppPlayerPrefs.recordValue("gold", "12", AppPlayerPrefs.PARAM_TYPE.INT);
		AppPlayerPrefs.recordValue("sound", "0", AppPlayerPrefs.PARAM_TYPE.BOOL);
		AppPlayerPrefs.recordValue("speed", "1.5", AppPlayerPrefs.PARAM_TYPE.FLOAT);
		restart();
		Assert.Equal("es", AppPlayerPrefs.language);
		Assert.Equal("Jack", AppPlayerPrefs.getValue("name", AppPlayerPrefs.PARAM_TYPE.STRING));
		Assert.Equal("12", AppPlayerPrefs.getValue("gold", AppPlayerPrefs.PARAM_TYPE.INT));
		Assert.Equal("0", AppPlayerPrefs.getValue("sound", AppPlayerPrefs.PARAM_TYPE.BOOL));
		Assert.Equal("1.5", AppPlayerPrefs.getValue("speed", AppPlayerPrefs.PARAM_TYPE.FLOAT));
		Assert.Equal(new Vector3(1, -2.5f, 3), AppPlayerPrefs.getVector3("(1, -2.5, 3)"));
	}

	[Fact]
	public void Analytics_hits_carry_the_game_name() {
		Analytics analytics = Analytics.GetInstance();
		analytics.SendScreen("Menu");
		analytics.SendEvent("Place", "load", "ship", 2);
		analytics.SendEvent("Place", "load", 3);
		analytics.SendEvent("Place", "load", "island");
		analytics.SendEvent("Place", "back");
		Assert.Equal(1, printed("analytics screen Pirate Life: Menu"));
		Assert.Equal(1, printed("category Pirate Life: Place, action load, label ship, value 2"));
		Assert.Equal(1, printed("category Pirate Life: Place, action load, value 3"));
		Assert.Equal(1, printed("category Pirate Life: Place, action load, label island"));
		Assert.Equal(1, printed("category Pirate Life: Place, action back"));
	}

	class Watcher : Observer {
		public Observable seen, told;
		public void setObservable(Observable observable) { seen = observable; }
		public void update(Observable observable) { told = observable; }
	}

	class Told : ObservableActivity {
	}

	static Activity.State state(Activity activity) {
		return (Activity.State)typeof(Activity).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(activity);
	}

	[Fact]
	public void Activities_are_registered_grouped_opened_and_closed() {
		run("wait 0.1");
		foreach (Activity activity in new Activity[] { MainActivity.getInstance(), CameraActivity.getInstance(), SoundManagerActivity.getInstance(), TemplatesActivity.getInstance() }) {
			Assert.Contains(activity, ActivityManager.getInstance().activities);
			Assert.Contains(activity, ActivityManager.getInstance().exception_list);
			Assert.Equal("Activities", activity.transform.parent.name);
			Assert.Equal(Activity.State.OPENED, state(activity));
			Assert.True(activity.finish());
			Assert.Equal(Activity.State.CLOSED, state(activity));
		}
		Told told = new GameObject("Told").AddComponent<Told>();
		Watcher watcher = new Watcher();
		told.attach(watcher);
		Assert.Same(told, watcher.seen);
		told.notify();
		Assert.Same(told, watcher.told);
		told.dettach(watcher);
		watcher.told = null;
		told.notify();
		Assert.Null(watcher.told);
	}

	[Fact]
	public void Extensions_find_children_and_format_text() {
		Transform pirate = find(interior + "Pirate").transform;
		Assert.Same(pirate, pirate.FindChildByName("Pirate"));
		Assert.Equal("hand_R", pirate.FindChildByName("hand_R").name);
		Assert.Null(pirate.FindChildByName("hook"));
		Assert.Equal("forearm_R", pirate.FindChildStartingWith("fore").name);
		Assert.Equal(new List<string> { "arm_R", "arm_L" }, pirate.FindChildsStartingWith("arm").ConvertAll(child => child.name));
		Assert.Empty(pirate.FindChildsStartingWith("fore"));
		Assert.Equal(2, pirate.FindChildsContains("eyes").Count);
		Assert.True("Pirate Life".Contains("LIFE", StringComparison.OrdinalIgnoreCase));
		Assert.Equal("a [00c2d4]big[-] ship", "a #big# ship".ImportantCharactersFormat());
		pirate.SetLocalPosY(3);
		Assert.Equal(new Vector3(-6, 3, 0), pirate.localPosition);
	}
}
