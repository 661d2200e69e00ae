/*
 * Plays the "ToSelect" animation when the object is pressed and "Idle" when it is released.
 */
using UnityEngine;

public class PuppetController2 : MonoBehaviour
{
	private Animation anim;
	
	void Start ()
	{
		anim = GetComponent<Animation>();
	}
	
	public void OnMouseDown()
	{
		anim.Play("ToSelect");
	}
	
	public void OnMouseUp()
	{
		anim.Play("Idle");
	}
}
