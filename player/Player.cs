// The player: does Unity's part outside Unity. It builds the scene, runs frames of 1/30 s on a 1280x720 screen
// and feeds them the typed input, one command a line (see README); what would be seen and heard is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player {
	/// <summary>
	/// Last pointer position, kept between commands: up, wait, touch, key and press frames reuse
	/// it, so "up" releases wherever the last down or move left the pointer.
	/// </summary>
	static Vector3 mouse;

	public static void Main() {
		// Set before the scene is built, because PlayerPrefs reads its file from this folder on
		// first use and then keeps those values.
		Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pirate Life");
		SceneBuilder.build();
		string line;
		while (!Application.quit_requested && (line = Console.ReadLine()) != null) run(line);
		// Also reached when input runs out without a quit; in that case this is the only save.
		PlayerPrefs.Save();
	}

	static Touch touch(float x, float y, float dx, float dy) {
		Touch finger = new Touch();
		finger.position = new Vector2(x, y);
		finger.deltaPosition = new Vector2(dx, dy);
		return finger;
	}

	/** One command: wait, down, move, up, click, touch, pinch, key, press or show */
	public static void run(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		// Each word after the command becomes a float in invariant culture, and a word that does
		// not parse gives 0, so "move a 5" moves to (0, 5).
		float[] n = words.Skip(1).Select(word => { float value; float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value); return value; }).ToArray();
		KeyCode key;
		switch (words[0]) {
			case "wait":
				// Seconds become frames at 30 a second, e.g. "wait 0.5" runs 15 frames; a script
				// calling Application.Quit ends the wait early.
				for (int i = 0; i < Math.Round(n[0] * 30) && !Application.quit_requested; i++) Engine.step(mouse);
				break;
			case "down":
				mouse = new Vector3(n[0], n[1]);
				// One frame with the button going down at the new position; "move" below is the
				// same frame without the press.
				Engine.step(mouse, true);
				break;
			case "move":
				mouse = new Vector3(n[0], n[1]);
				Engine.step(mouse);
				break;
			case "up":
				Engine.step(mouse, false, true);
				break;
			case "click":
				// The raw words go back through run, so a click costs two frames: a press, then a
				// release at the same spot.
				run("down " + words[1] + " " + words[2]);
				run("up");
				break;
			case "touch":
				// One frame with a single finger at a screen position with its motion for that
				// frame; the mouse position is left as it was.
				Engine.step(mouse, touches: new[] { touch(n[0], n[1], n[2], n[3]) });
				break;
			case "pinch":
				Engine.step(mouse, touches: new[] { touch(n[0], n[1], 0, 0), touch(n[2], n[3], 0, 0) });
				break;
			case "key":
				// The word must match a KeyCode member name as written, and the key counts as down
				// for that single frame only.
				if (Enum.TryParse(words[1], out key)) Engine.step(mouse, key: key);
				else Engine.print("unknown key " + words[1]);
				break;
			case "press":
				// Finds an active object by name or /path and sends it the named message, with an
				// int when a fourth word is given, then runs one frame either way.
				GameObject target = GameObject.Find(words[1]);
				if (target == null) Engine.print(words[1] + " not found");
				else target.SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null);
				Engine.step(mouse);
				break;
			case "show":
				// Everything after "show " is the path, so names with spaces work, e.g. "show Main
				// Camera".
				Engine.print(show(line.Trim().Substring(5)));
				break;
			default:
				Engine.print("unknown command " + line);
				break;
		}
	}

	/** What a person would see of an object */
	public static string show(string path) {
		// Passes true where GameObject.Find passes false to keep to active objects, so inactive
		// objects can be shown too, hence the active flag below.
		GameObject go = Engine.find(path, true);
		if (go == null) return path + " not found";
		Transform transform = go.transform;
		// With the camera at (0, 0) and size 5, the half width is 5 * 1280 / 720 ≈ 8.89, so world
		// (0, 0) shows at screen (640, 360) and world (8.89, 5) at (1280, 720).
		Vector3 screen = Camera.main.WorldToScreenPoint(transform.position);
		List<string> parts = new List<string>();
		parts.Add(go.activeInHierarchy ? "active" : "inactive");
		parts.Add("world " + transform.position);
		parts.Add(string.Format("screen ({0:0}, {1:0})", screen.x, screen.y));
		parts.Add("scale " + transform.localScale);
		// Only the z angle, the one rotation a 2D sprite shows.
		parts.Add(string.Format("rotation {0:0}", transform.localEulerAngles.z));
		parts.Add("parent " + (transform.parent == null ? "-" : transform.parent.name));
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
		if (renderer != null) {
			parts.Add("sprite " + renderer.sprite + (renderer.enabled ? "" : " (off)"));
			parts.Add("colour " + renderer.color);
			parts.Add("layer " + renderer.sortingLayerName + " " + renderer.sortingOrder);
		}
		Camera camera = go.GetComponent<Camera>();
		if (camera != null) parts.Add(string.Format("size {0:0.00}", camera.orthographicSize));
		Animator animator = go.GetComponent<Animator>();
		if (animator != null) parts.Add("animator " + (animator.last_trigger ?? "-") + (animator.enabled ? "" : " (off)"));
		Animation animation = go.GetComponent<Animation>();
		if (animation != null) parts.Add("animation " + (animation.last_clip ?? "-"));
		CanvasGroup canvas_group = go.GetComponent<CanvasGroup>();
		if (canvas_group != null) parts.Add(string.Format("alpha {0:0.00}", canvas_group.alpha));
		UnityEngine.UI.Image image = go.GetComponent<UnityEngine.UI.Image>();
		if (image != null) parts.Add("image " + (image.sprite == null ? "-" : image.sprite.name) + " " + image.color);
		// One line such as "Sky: inactive, world (0.00, 0.00, 0.00), ..." with the component parts
		// after the transform parts.
		return path + ": " + string.Join(", ", parts);
	}
}
