/*
 * Drives a puppet through animator triggers plus a hand-set sleep pose, with sit and sleep flags
 * deciding what selecting or releasing does. Selecting stands up a sitting puppet, wakes a
 * sleeping one, or else fires Select. Releasing waits a frame and fires Unselect only if the
 * puppet neither sits nor sleeps.
 */
using UnityEngine;
using System.Collections;
public class PuppetController : MonoBehaviour {

	Animator anim;
	public bool b_sit;
	public bool b_sleep;
	/// <summary>
	/// Trigger names are hashed once per instance so each SetTrigger skips the string lookup.
	/// </summary>
	int selectHash = Animator.StringToHash("Select");
	int unSelectHash = Animator.StringToHash("Unselect");
	int sitHash = Animator.StringToHash("Sit");
	int upHash = Animator.StringToHash("Up");
	int sleepHash = Animator.StringToHash("Sleep");
	int wakeUpHash = Animator.StringToHash("WakeUp");
	public GameObject eyes;
	public GameObject eyes_sleep;
	public SpriteRenderer mouth_sprite;
	public Sprite mouth_awake;
	public Sprite mouth_sleep;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		// Captures the starting mouth so WakeUpAnim can restore it; any inspector value is
		// replaced here.
		mouth_awake = mouth_sprite.sprite;
	}
	
	public void SelectAnim () 
	{
		anim.SetTrigger(selectHash);
	}

	public void unSelectAnim()
	{
		anim.SetTrigger(unSelectHash);
	}

	public void SitAnim()
	{
		anim.SetTrigger(sitHash);
		// The flag check keeps repeated sit calls from lowering the puppet more than once.
		if (!b_sit) transform.position -= new Vector3(0,1.5f);
		b_sit = true;

		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.sit, 0, false, 1);
	}

	public void UpAnim()
	{
		anim.SetTrigger(upHash);
		b_sit = false;
	}

	public void SleepAnim()
	{
		// Disabled first so the animator cannot overwrite the pose set below.
		anim.enabled = false;
		transform.localEulerAngles = new Vector3(0,0,104);
		transform.FindChildByName("arm_R").localEulerAngles = new Vector3(0,0,-10);
		transform.FindChildByName("arm_L").localEulerAngles = new Vector3(0,0,10);
		// Mirrors the left leg by negating its x scale; WakeUpAnim negates it again, so sleep and
		// wake calls must pair.
		transform.FindChildByName("leg_L").localScale = new Vector3(-transform.FindChildByName("leg_L").localScale.x,transform.FindChildByName("leg_L").localScale.y,transform.FindChildByName("leg_L").localScale.z);
		transform.FindChildByName("leg_R").localEulerAngles = new Vector3(0,0,20);
		b_sleep = true;
		eyes.SetActive(false);
		eyes_sleep.SetActive(true);
		mouth_sprite.sprite = mouth_sleep;

	    // Flips only a positive x scale, so the sleeping puppet always ends up facing the same
	    // way.
	    if(transform.localScale.x > 0)
		{
			transform.localScale = new Vector3(-transform.localScale.x, 
			                                       transform.localScale.y, 
			                                       transform.localScale.z);
		}

		// Sound
		SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.snore, 0, true, 1);
	}

	public void WakeUpAnim()
	{
		anim.enabled = true;
		transform.localEulerAngles = new Vector3(0,0,0);
		transform.FindChildByName("leg_L").localScale = new Vector3(-transform.FindChildByName("leg_L").localScale.x,transform.FindChildByName("leg_L").localScale.y,transform.FindChildByName("leg_L").localScale.z);
		b_sleep = false;
		eyes.SetActive(true);
		eyes_sleep.SetActive(false);
		mouth_sprite.sprite = mouth_awake;
	
		// Sound
		SoundManagerActivity.getInstance().StopSound(SoundManagerActivity.snore);
	}

	//---------------------------------------------------------------

	public void PuppetSelect()
	{
		if(b_sit)
		{
			UpAnim();
		}else if(b_sleep)
		{
			WakeUpAnim();
		}else
			SelectAnim();
	}

	public void PuppetFree()
	{
		StartCoroutine(waitPuppetFree());
	}

	IEnumerator waitPuppetFree()
	{
		// Checking after the frame ends lets a sit or sleep call in that frame set its flag first.
		yield return new WaitForEndOfFrame();
		if(!b_sit && !b_sleep)
			unSelectAnim();
	}
}
