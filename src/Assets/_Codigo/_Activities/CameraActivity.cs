/*
 * Owns the full-screen fade overlay at /Canvas/Fade. The overlay starts black and fades in on
 * launch. fade() runs a darken-then-reveal cycle while blocking clicks, and scene transitions use
 * it. The two stored tween ids let a new fade cancel tweens that are still running.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/**
 * Component: CameraActivity.cs
 * Camera Activity
 */
public class CameraActivity : Activity
{
	// Commons elements
	// -------------------
	protected static CameraActivity _instance;
	private GameObject FadeGUI;
	int id_fade_1;
	int id_fade_2;
	
	// --------------

	// Constructor
	public CameraActivity ()
	{
			
	}

	/**
	 * Get a unique instance from this Class
	 */
	public static CameraActivity getInstance ()
	{
		if (_instance == null) {
			_instance = new GameObject ("CameraActivity").gameObject.AddComponent<CameraActivity> ();
			ActivityManager.getInstance ().register (_instance);
			Activity.moveToActivitiesGroup(_instance);
			ActivityManager.getInstance().addActivityToExceptionList(_instance);
		}
		return _instance;
	}

	/**
	 * Activity initializer
     * @return bool Return true if the activity was correctly initialized
	 */
	public override bool init ()
	{	
		if (_state == Activity.State.OPENED || _state == Activity.State.OPENING) {
			return true;
		}
		
		setState = Activity.State.OPENED;
		return true;
	}

	/**
	 * Activity finisher
     * @return bool Return true if the activity was correctly finished
	 */
	public override bool finish ()
	{
		if (_state == Activity.State.CLOSED || _state == Activity.State.CLOSING) {
			return true;
		}
		
		setState = Activity.State.CLOSED;
		return true;
	}

	// -------------------
	// Commons Methods
	// -------------------
	
	void Awake()				
	{
		FadeGUI = GameObject.Find ("/Canvas/Fade");
		FadeGUI.GetComponent<Image> ().color = new Color (0, 0, 0, 1);
		
		// Startup reveal: alpha goes from 1 to 0 over 2 s after a 1.5 s delay, and the id is kept
		// so an early fade() can cancel it.
		id_fade_2 = LeanTween.value(FadeGUI, alphaAnim, 1, 0, 2).setDelay(1.5f).id;
	}
	
	public void fade(float delay = 0){
		// Cancelling first stops an older tween from writing alpha alongside the new ones.
		LeanTween.cancel (id_fade_1);
		LeanTween.cancel (id_fade_2);
		
		id_fade_1 = LeanTween.value(FadeGUI, alphaAnim, 0, 1, 0.5f).id;
		// With delay 0 the screen is black at 0.5 s, held until 0.7 s and clear by 1.2 s; a larger
		// delay lengthens the hold.
		id_fade_2 = LeanTween.value(FadeGUI, alphaAnim, 1, 0, 0.5f).setDelay(0.5f+delay+0.2f).id;

		FadeGUI.GetComponent<CanvasGroup> ().interactable = true;
		FadeGUI.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		// Input is blocked for a fixed 0.7 s, whatever delay is passed.
		StartCoroutine (Unblock (0.7f));
	}

	IEnumerator Unblock(float delay){
		yield return new WaitForSeconds(delay);
		FadeGUI.GetComponent<CanvasGroup> ().interactable = false;
		FadeGUI.GetComponent<CanvasGroup> ().blocksRaycasts = false;
	}
	
	private void alphaAnim(float val){
		// Only alpha changes, so the colour set in Awake is kept.
		FadeGUI.GetComponent<Image>().color = new Color(FadeGUI.GetComponent<Image>().color.r, FadeGUI.GetComponent<Image>().color.g, FadeGUI.GetComponent<Image>().color.b , val);
	}
}
