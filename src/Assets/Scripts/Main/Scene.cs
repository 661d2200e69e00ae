/*
 * Plain data for one playable area: camera limits, zoom settings, character scale, and the objects
 * MainActivity activates when loading it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene {
	public float character_scale = 1.0f;
	public Vector2 limit_top_left;
	public Vector2 limit_bottom_right;
	public bool b_zoom;
	public float ini_zoom;
	public string name;
	public List<GameObject> exclusive_GO;

	/// <summary>
	/// character_scale defaults to 1 when omitted; exclusive_GO starts empty and is filled after
	/// construction.
	/// </summary>
	public Scene(string _name, Vector2 _limit_top_left, Vector2 _limit_bottom_right, bool _b_zoom, float _ini_zoom, float _character_scale = 1){
		name = _name;
		limit_top_left = _limit_top_left;
		limit_bottom_right = _limit_bottom_right;
		b_zoom = _b_zoom;
		ini_zoom = _ini_zoom;
		character_scale = _character_scale;
		exclusive_GO = new List<GameObject> ();
	}
}
