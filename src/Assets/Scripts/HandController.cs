/*
 * Switches a hand between looks: opening hides the fingers object and shows the open sprite, while
 * closing shows both again.
 */
using UnityEngine;

public class HandController : MonoBehaviour {

	bool hand_opened;
	public Sprite open_hand_sp;
	public Sprite close_hand_sp;
	public GameObject fingers;
	public SpriteRenderer hand_render;

	public void OpenHand()
	{	
		hand_opened = true;
		fingers.SetActive(false);
		hand_render.sprite = open_hand_sp;
	}

	public void CloseHand()
	{
		hand_opened = false;
		fingers.SetActive(true);
		hand_render.sprite = close_hand_sp;
	}
}
