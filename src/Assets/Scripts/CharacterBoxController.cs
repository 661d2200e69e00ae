/*
 * Lets a one-finger drag that starts on the box, while nothing is being dragged, slide all held
 * characters sideways; addCharacter appends after the last child (at 0 when empty), and showing or
 * hiding the box swaps SceneGUI's buttons.
 */
using UnityEngine;

public class CharacterBoxController : MonoBehaviour {

	public float card_width = 3.0f;
	public bool b_scroll = false;

	bool b_touching = false;
	SceneGUI scene_gui;

	void Awake(){
		Params.setCardSize(card_width);
		scene_gui = GameObject.Find("/Canvas/SceneGUI").GetComponent<SceneGUI>();
	}

	void OnEnable(){
		b_scroll = false;
		scene_gui.hide_characterbox_btn.SetActive(true);
	}

	void Update(){
		if(Input.touchCount != 1){
			b_touching = false;
			b_scroll = false;
			return;
		}

		Touch touch = Input.GetTouch(0);

		if(!b_touching){ // A touch that begins on the box scrolls its characters
			b_touching = true;
			b_scroll = !Params.b_drag && GetComponent<Collider2D>().OverlapPoint(Camera.main.ScreenToWorldPoint(touch.position));
		}

		if(b_scroll){
			// Converts pixels to world units: with size 5 and 720 px of height, a 36 px drag moves
			// the characters 36 * 2 * 5 / 720 = 0.5 units.
			float move_x = touch.deltaPosition.x*2*Camera.main.orthographicSize/Screen.height;
			foreach(Transform character in transform){
				character.position += new Vector3(move_x, 0.0f, 0.0f);
			}
		}
	}

	public void addCharacter(GameObject character){
		Vector3 slot = new Vector3(0.0f, 0.0f, 0.0f);
		foreach(Transform held in transform){ // After the ones it holds
			slot = new Vector3(held.localPosition.x + Params.CARD_WIDTH, 0.0f, 0.0f);
		}
		character.transform.SetParent(transform);
		character.transform.localPosition = slot;
	}

	public void hideBox(){
		gameObject.SetActive(false);
		scene_gui.characterbox_btn.SetActive(true);
	}
}
