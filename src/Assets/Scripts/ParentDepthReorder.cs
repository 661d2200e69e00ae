/*
 * Every LateUpdate, copies this sprite's sorting order and layer to each SpriteRenderer in its
 * active hierarchy, itself included. Child sprites then draw in the same slot as the parent, for
 * example after DragObject switches the parent to "Front".
 */
using UnityEngine;

public class ParentDepthReorder : MonoBehaviour {
	
	void LateUpdate() {


		int parob_depth = GetComponent<SpriteRenderer>().sortingOrder;
		string parob_depth_name = GetComponent<SpriteRenderer>().sortingLayerName;
		
		Transform[] all_childs = GetComponentsInChildren<Transform>();
			
		foreach(Transform child in all_childs){
			if(child.GetComponent<SpriteRenderer>()){
				child.GetComponent<SpriteRenderer>().sortingOrder = parob_depth;
				child.GetComponent<SpriteRenderer>().sortingLayerName = parob_depth_name;
			}
		}		
	}
}
