/*
 * On Start, tweens toward the first child's world position with ping-pong repeats, then destroys
 * itself when done.
 */
using UnityEngine;

public class handPointerController : MonoBehaviour {

	Vector3 destination;

	void Start () {
	
		destination = transform.GetChild(0).position;
		LeanTween.move(gameObject,destination,0.5f).setEase( LeanTweenType.easeInSine ).setLoopPingPong(4).setRepeat(4).setDestroyOnComplete(true);

	}
}
