/*
 * In-scene overlay with four jobs: back returns to the menu through MainActivity, two buttons open
 * and close the character box, and the photo button runs a coroutine that hides the overlay
 * buttons, saves a screenshot and restores them. b_taking_photo links takePhoto to that coroutine
 * so only one capture runs at a time.
 */
using UnityEngine;
using System.Collections;

public class SceneGUI : Gui {
	public GameObject characterbox_btn;
	public GameObject hide_characterbox_btn;
	public GameObject back_btn;
	public GameObject photo_btn;
	private bool b_taking_photo = false;
	public GameObject photo_notification;
	
	public override void show () {
		base.show ();

		// Gui.show re-activates every child, so the character-box close button is switched back
		// off here.
		hide_characterbox_btn.SetActive (false);
	}
	
	public override void hide () {
		base.hide ();
	}
	
	void Start () {
		hide ();
	}

	public void backToMain(){
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0.0f, false, 1.0f);
		StartCoroutine (MainActivity.getInstance ().backToMain ());
	}

	public void takePhoto(){
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0.0f, false, 1.0f);
		if (!b_taking_photo) {
			StartCoroutine (TakeScreenshot ());
		}
	}
	
	IEnumerator TakeScreenshot() {
		b_taking_photo = true;
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(1);
		// The buttons go off before the next end-of-frame wait, so the frame that is saved is
		// rendered without them.
		back_btn.SetActive (false);
		photo_btn.SetActive (false);
		characterbox_btn.SetActive (false);
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.photo);
		yield return new WaitForEndOfFrame();
		ScreenshotManager.SaveScreenshot ("Scene", "Pirate Life", "png");
		yield return new WaitForSeconds(0.5f);
		photo_notification.SetActive (true);
		back_btn.SetActive (true);
		photo_btn.SetActive (true);
		characterbox_btn.SetActive (true);
		// show turns every child back on, then switches hide_characterbox_btn off again.
		show ();
		b_taking_photo = false;
	} 

	public void hidePhotoNotification(){
		photo_notification.SetActive (false);
	}

	public void showCharacterBox(){
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0.0f, false, 1.0f);
		MainActivity.getInstance ().showCharactersBox ();
		characterbox_btn.SetActive (false);
		photo_btn.SetActive (false);
	}
	
	public void hideCharacterBox(){
		SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.click, 0.0f, false, 1.0f);
		MainActivity.getInstance ().hideCharactersBox ();
		hide_characterbox_btn.SetActive (false);
		photo_btn.SetActive (true);
	}
}
