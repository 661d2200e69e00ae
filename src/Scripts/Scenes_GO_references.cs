/*
 * Holds references to the scene roots, and hideReferences deactivates all seven of them, sky and
 * character box included.
 */
using UnityEngine;

public class Scenes_GO_references : MonoBehaviour {

	public GameObject ship_exterior;
	public GameObject ship_interior;
	public GameObject cellar_interior;
	public GameObject island;
	public GameObject island2;

	public GameObject sky;

	public GameObject character_box;

	public void hideReferences(){
		sky.SetActive(false);
		ship_exterior.SetActive(false);
		ship_interior.SetActive(false);
		cellar_interior.SetActive(false);
		island.SetActive(false);
		island2.SetActive(false);
		character_box.SetActive(false);
	}
}
