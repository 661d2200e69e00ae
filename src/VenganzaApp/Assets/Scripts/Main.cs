using UnityEngine;

public class Main : MonoBehaviour {

	// Use this for initialization
	void Start () {

		MainActivity.getInstance().init();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
