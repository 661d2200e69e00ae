// Stand-in for the LeanTween plugin: a small tween engine of its own, run each frame from one hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInSine, easeSpring }

public class LTDescr {
	public int id;
	internal GameObject target;
	internal Action begin;
	internal Action<float> apply;
	internal float time, delay, passed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal bool ping_pong, destroy_on_complete, begun;
	internal int loops = 1;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	/** Each loop goes to the end and back */
	public LTDescr setLoopPingPong(int loops) { ping_pong = true; this.loops = loops; return this; }
	public LTDescr setRepeat(int loops) { this.loops = loops; return this; }
	public LTDescr setDestroyOnComplete(bool destroy) { destroy_on_complete = destroy; return this; }

	float eased(float t) {
		if (ease == LeanTweenType.easeInSine) return 1 - (float)Math.Cos(t * Math.PI / 2);
		if (ease == LeanTweenType.easeSpring) return 1 + (1 - t) * (1 - t) * (float)Math.Sin(t * Math.PI * 2.5 - Math.PI / 2);
		return t;
	}

	/** Moves the tween on by dt; true when it is over */
	internal bool advance(float dt) {
		if (delay > 0) {
			delay -= dt;
			if (delay > 0) return false;
			dt = -delay;
		}
		if (!begun) {
			begun = true;
			if (begin != null) begin();
		}
		passed += dt;
		int legs = ping_pong ? loops * 2 : loops;
		int leg = (int)(passed / time);
		if (leg >= legs) {
			apply(ping_pong ? 0 : 1);
			return true;
		}
		float t = passed / time - leg;
		apply(eased(ping_pong && leg % 2 == 1 ? 1 - t : t));
		return false;
	}
}

public static class LeanTween {
	static int last_id;
	static Runner runner;

	class Runner : MonoBehaviour {
		internal List<LTDescr> tweens = new List<LTDescr>();

		void Update() {
			foreach (LTDescr tween in tweens.ToArray()) {
				if (tween.target == null) {
					tweens.Remove(tween);
				} else if (tween.advance(Time.deltaTime)) {
					tweens.Remove(tween);
					if (tween.destroy_on_complete) UnityEngine.Object.Destroy(tween.target);
				}
			}
		}
	}

	static LTDescr add(GameObject target, float time, Action begin, Action<float> apply) {
		if (runner == null) runner = new GameObject("~LeanTween").AddComponent<Runner>();
		LTDescr tween = new LTDescr();
		tween.id = ++last_id;
		tween.target = target;
		tween.time = time;
		tween.begin = begin;
		tween.apply = apply;
		runner.tweens.Add(tween);
		return tween;
	}

	public static LTDescr value(GameObject target, Action<float> callback, float from, float to, float time) {
		return add(target, time, null, t => callback(from + (to - from) * t));
	}

	public static LTDescr scale(GameObject target, Vector3 to, float time) {
		Vector3 from = Vector3.zero;
		return add(target, time, () => from = target.transform.localScale, t => target.transform.localScale = from + (to - from) * t);
	}

	public static LTDescr move(GameObject target, Vector3 to, float time) {
		Vector3 from = Vector3.zero;
		return add(target, time, () => from = target.transform.position, t => target.transform.position = from + (to - from) * t);
	}

	public static void cancel(int id) {
		if (runner != null) runner.tweens.RemoveAll(tween => tween.id == id);
	}

	public static bool isTweening(GameObject target) {
		return runner != null && runner.tweens.Exists(tween => tween.target == target);
	}
}
