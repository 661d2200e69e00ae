/*
 * Scales the object with a spring ease from the scale recorded in Awake to scale_vector. When
 * b_enable_on_start is set, each enable resets the scale and replays the animation. iniAnim does
 * nothing while any tween on the object is running.
 */
using UnityEngine;

public class TweenScaleAnimation : MonoBehaviour {

	public Vector2 ini_scale_vector;

	public Vector2 scale_vector = new Vector2(1.0f,1.0f);

	public float time = 0.3f;

	public bool b_enable_on_start = false;

	public void iniAnim(){
		if(LeanTween.isTweening(gameObject) == false){
			LeanTween.scale(gameObject,scale_vector,time).setEase(LeanTweenType.easeSpring);
		}
	}

	void Awake(){
		ini_scale_vector = transform.localScale;
	}

	void OnEnable(){

		if(b_enable_on_start){
			transform.localScale = ini_scale_vector;
			iniAnim();
		}
	}



}
