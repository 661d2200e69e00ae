using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/** Each test starts from a fresh world: the player's scene built again, settings in a folder of its own */
public abstract class Game {
	protected Game() {
		Engine.reset();
		Params.b_drag = false;
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "pirate-life-tests", Guid.NewGuid().ToString());
		SceneBuilder.build();
	}

	/** A restart of the player on the same settings */
	protected static void restart() {
		Engine.reset();
		SceneBuilder.build();
	}

	protected static void run(params string[] lines) {
		foreach (string line in lines) Player.run(line);
	}

	protected static void load(int place) {
		run("wait 1", "press /Canvas/MainGUI LoadScene " + place, "wait 1");
	}

	protected static GameObject find(string path) {
		return Engine.find(path, true);
	}

	protected static T get<T>(string path) {
		return find(path).GetComponent<T>();
	}

	protected static bool active(string path) {
		return find(path).activeInHierarchy;
	}

	protected static int printed(string text) {
		return Engine.log.Count(line => line.Contains(text));
	}

	/** The object's screen position, as typed to the player */
	protected static string at(string path, float dx = 0, float dy = 0) {
		Vector3 screen = Camera.main.WorldToScreenPoint(find(path).transform.position);
		return string.Format("{0:0} {1:0}", screen.x + dx, screen.y + dy);
	}

	/** Takes the object with the mouse and lets it go at X Y */
	protected static void drag(string path, string to) {
		run("down " + at(path), "move " + to, "wait 0.5", "up", "wait 0.1");
	}

	protected static SoundManagerActivity sounds { get { return SoundManagerActivity.getInstance(); } }

	protected const string interior = "/Ship_interior/Objects/";
	protected const string hand = interior + "Pirate/arm_R/forearm_R/hand_R";
}
