/*
 * Each frame, draws lower children in front: a child at y 1.5 gets sorting order -150.
 */
using UnityEngine;

public class DepthManager : MonoBehaviour {
	void Update () {
		foreach (Transform child in this.transform)
		{
			SpriteRenderer _render = child.GetComponent<SpriteRenderer>();
			Vector3 pos = child.transform.position;

			_render.sortingOrder = -(int)(pos.y * 100);
		}
	}
}
