/*
 * On start, passes its own renderer and current sprite to the blink coroutine on Main's
 * blinkController.
 */
using UnityEngine;

public class eyesController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find("/Main").GetComponent<blinkController>().StartCoroutine(GameObject.Find("/Main").GetComponent<blinkController>().blink(GetComponent<SpriteRenderer>(),GetComponent<SpriteRenderer>().sprite));
	}
}
