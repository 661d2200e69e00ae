/*
 * Runs an endless double-blink coroutine, swapping the given renderer to eyes2 and back twice.
 */
using UnityEngine;
using System.Collections;

public class blinkController : MonoBehaviour {

	public Sprite eyes2;

	public IEnumerator blink(SpriteRenderer eyes_sprite,Sprite eyes1)
	{
		while(true)
		{
			// The integer overload excludes the maximum, so the wait is 2, 3 or 4 whole seconds.
			yield return new WaitForSeconds(Random.Range(2,5));
			eyes_sprite.sprite = eyes2;
			yield return new WaitForSeconds(0.1f);
			eyes_sprite.sprite = eyes1;
			yield return new WaitForSeconds(0.1f);
			eyes_sprite.sprite = eyes2;
			yield return new WaitForSeconds(0.1f);
			eyes_sprite.sprite = eyes1;
		}
	}
}
