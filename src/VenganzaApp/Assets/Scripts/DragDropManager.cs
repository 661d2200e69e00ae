/*
 * Turns mouse presses and releases into drags. On press it picks one DragObject under the pointer
 * and calls GetObject, plus PuppetSelect for puppets. On release it calls PuppetFree and
 * FreeObject. During the drag, DragObject registers itself through asignDraggingObject and names a
 * zone through asignDropZone. FreeObject then calls asignParent, which moves the object and resets
 * both fields. updateMainParent must run before asignParent, because drop_zone starts unset.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragDropManager : MonoBehaviour {

	public GameObject  dragging_object;
	private GameObject  drop_zone;
	public Transform 	main_parent;
	public DragObject current_dragObject;

	void Start(){
		dragging_object = null;
	}

	public void updateMainParent(){
		main_parent = MainActivity.getInstance().current_main_parent.transform;
		// The main parent acts as the default drop zone, meaning no zone was chosen.
		drop_zone = main_parent.gameObject;
	}
	
	void Update () {
	
		if (Input.GetMouseButtonDown(0)){
			
			// Check wh objects we are dragging
			Vector3 pos_detection = Input.mousePosition;
			pos_detection.z = 5.0f;
			Vector2 pos_world = Camera.main.ScreenToWorldPoint(pos_detection);
			
			Collider2D[] objectsOnBox = Physics2D.OverlapPointAll(pos_world);

			List<DragObject> objects = new List<DragObject>();

			if (objectsOnBox.Length > 0) {
				
				foreach (Collider2D object_detected in objectsOnBox) {
					if(object_detected.GetComponent<DragObject>()){
						objects.Add(object_detected.GetComponent<DragObject>());
					}
				}
			}
			
			// Find a front object
			int pos_y = 10000;
			
			// Picks the lowest object on screen: at y 1.2 then -0.5, 120 < 10000 picks the first,
			// then -50 < 120 picks the second. An object whose parent is a DropZone wins at once
			// and ends the search.
			for(int i=0;i<objects.Count;i++){
				if(objects[i].transform.position.y*100 < pos_y){
					current_dragObject =objects[i];
					pos_y = (int)(objects[i].transform.position.y*100);
				}
				
				if(objects[i].transform.parent.GetComponent<DropZone>()){
					current_dragObject =objects[i];
					break;
				}
			}
			
			if(current_dragObject != null)
				current_dragObject.GetObject();

			if(current_dragObject != null && current_dragObject.GetComponent<PuppetController>()){
				current_dragObject.GetComponent<PuppetController>().PuppetSelect();
			}
		}

		// PuppetFree runs before FreeObject; the reference is then cleared so the next release
		// does nothing until a new press.
		if (Input.GetMouseButtonUp(0) ) {
			if(current_dragObject != null){
				if(current_dragObject.GetComponent<PuppetController>()){
					current_dragObject.GetComponent<PuppetController>().PuppetFree();
				}
				current_dragObject.FreeObject();
				current_dragObject = null;
			}
		}
	}

	public bool asignParent(){

		bool new_parent = false;

		// A chosen zone differs from the main parent. SetParent with false keeps the local values,
		// so the object takes the zone's space before the zone's settings are applied.
		if(drop_zone.transform != main_parent){
			
			if(dragging_object != null && drop_zone!= null){
				// World x taken before reparenting; TABLE zones restore it so the object stays
				// where it was dropped along the table.
				float pos = dragging_object.transform.position.x; // to keep the x position on table

				dragging_object.transform.SetParent(drop_zone.transform,false);
				
				DropZone temp = drop_zone.GetComponent<DropZone>(); 

				if(temp.b_fixed_position){
					dragging_object.transform.localPosition = temp.fixed_position;
				}
				dragging_object.transform.localEulerAngles = new Vector3(0.0f, 0.0f, temp.objects_rotation);

				// rescale object for it's parent
				dragging_object.transform.localScale = dragging_object.transform.localScale*temp.reescale_value;

				if(temp.type == DropZone.DROPZONE_TYPE.HAND){
						if(dragging_object.GetComponent<DragObject>().rotate_when_take){ // If object to grasp must be rotated
								dragging_object.transform.Rotate(new Vector3 (0.0f,0.0f,-90.0f));
						}
					drop_zone.GetComponent<HandController>().CloseHand();
					SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.take,0.0f,false,1.0f);
				}

				if(temp.type == DropZone.DROPZONE_TYPE.SEAT && dragging_object.tag == "character"){
					dragging_object.GetComponent<PuppetController>().SitAnim();
				}

				if(temp.type == DropZone.DROPZONE_TYPE.BED && dragging_object.tag == "character" && dragging_object.GetComponent<PuppetController>() ){
					dragging_object.GetComponent<PuppetController>().SleepAnim();
				}

				if(temp.type == DropZone.DROPZONE_TYPE.TABLE){
					dragging_object.transform.position = new Vector3(pos,dragging_object.transform.position.y,dragging_object.transform.position.z);
				}

				new_parent = true;
			}
		}else{
			// No zone chosen: the object goes back under the main parent with its world position
			// kept.
			if(dragging_object != null && drop_zone!= null){
				dragging_object.transform.SetParent(drop_zone.transform);
			}
		}

		// Both fields are reset after every drop, so each drag starts with no object and the main
		// parent as its zone.
		dragging_object = null;
		drop_zone = main_parent.gameObject;

		return new_parent;
	}

	public void asignDraggingObject(GameObject drag_object){
		dragging_object = drag_object;
	}

	public void asignDropZone(GameObject _drop_zone){
		drop_zone = _drop_zone;
		// The zone's own drop sound plays when it is chosen, before asignParent reparents
		// anything.
		if(drop_zone.GetComponent<DropZone>() && drop_zone.GetComponent<DropZone>().sound_drop != null){
			SoundManagerActivity.getInstance().PlaySound(drop_zone.GetComponent<DropZone>().sound_drop,0.0f,false,1.0f);		
		}
	}

	public void exitDropZone(GameObject _drop_zone){
		// Resets only if the named zone is the current one, so a late exit from another zone does
		// not clear the choice.
		if(drop_zone == _drop_zone){
				drop_zone = main_parent.gameObject;
		}
	}

}
