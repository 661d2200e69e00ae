/*
 * Makes a sprite draggable with the mouse. DragDropManager calls GetObject on press and FreeObject
 * on release. While b_dragging is set, Update runs ObjectMovement every frame: it turns the sprite
 * to face the way the pointer moves, scrolls the camera near the screen edges, and aims
 * desired_position at the pointer. It also opens and closes the hover state of the DropZone under
 * the pointer. On release the object offers the zone under the pointer to the manager, which does
 * the reparenting. Params.b_drag is true for the whole drag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DragObject : MonoBehaviour {

	public AudioClip audio_loop;
	public AudioClip audio_take;

	/// <summary>
	/// Compared with DropZone.content_max_size when hovering and when dropping; a zone accepts the
	/// object only when object_size is less than or equal to that maximum.
	/// </summary>
	public int object_size =1;

	public bool is_horizontal;
	public bool rotate_when_take = false;

	/// <summary>
	/// World-space point the object eases toward while dragged; Start seeds it from the local
	/// position, then ObjectMovement overwrites it every frame.
	/// </summary>
	public Vector3 desired_position; 
 	/// <summary>
 	/// Lerp factor per second; at 60 fps, Time.deltaTime*15 is about 0.25, so each frame covers a
 	/// quarter of the remaining distance.
 	/// </summary>
 	float speed = 15f;

	public bool b_dragging;

	/// <summary>
	/// If left at zero in the inspector, Start fills it from the starting scale with x made
	/// positive; facing is kept apart in b_sign.
	/// </summary>
	public Vector3 orig_scale = new Vector3(0.0f,0.0f,0.0f);
	public float orig_rotation;
	/// <summary>
	/// Horizontal facing, -1 or 1, multiplied into orig_scale.x whenever the scale is rebuilt;
	/// ObjectMovement changes it with drag direction.
	/// </summary>
	public int b_sign = 1;

	public GameObject particles;

	/// <summary>
	/// World offset from the object's position to the grab point, so the object keeps its place
	/// under the cursor instead of snapping its pivot to it.
	/// </summary>
	Vector2 offset_position = new Vector2(0.0f, 0.0f);

	private Collider2D my_collider;
	private Rigidbody2D my_rigidbody;

	public Transform main_parent;
	private DragDropManager drag_manager;

	/// <summary>
	/// Pointer x from the previous frame, compared each frame to tell left from right movement.
	/// </summary>
	private float prev_x_position;

	private int id_Tween;

	/// <summary>
	/// b_sign is read from the raw scale before orig_scale strips the sign, so the starting facing
	/// survives.
	/// </summary>
	void Start(){

		if( transform.localScale.x < 0.0f){
			b_sign = -1;
		}
		desired_position = transform.localPosition;
		if(orig_scale == new Vector3(0.0f,0.0f,0.0f)){
			orig_scale = new Vector3(Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
		}
		orig_rotation = transform.localEulerAngles.z;
		
		// Needs a root GameObject named "Main" carrying a DragDropManager.
		drag_manager = GameObject.Find("/Main").GetComponent<DragDropManager>(); // Reference to dragmanager

		if(!GetComponent<Collider2D>()){ // Check if the object has Polygon collider
			gameObject.AddComponent<PolygonCollider2D>();
		}
		my_collider = GetComponent<Collider2D>();
		
		if(!gameObject.GetComponent<Rigidbody2D>()){ // Include rigidbody
			gameObject.AddComponent<Rigidbody2D>();
		}
		my_rigidbody = gameObject.GetComponent<Rigidbody2D>();

		// Kinematic so gravity does not move it, trigger so it does not push other colliders; the
		// pointer point queries still find its collider.
		my_rigidbody.isKinematic = true;
		my_collider.isTrigger = true;

	}

	void OnEnable(){ // Cuando movemos el gameobject de lado a lado no se actualiza main parent
		StartCoroutine(waitforupdateParent());
	}
	IEnumerator waitforupdateParent(){ // Se le da un frame para que se actualicen las transformaciones
		yield return new WaitForEndOfFrame();
		main_parent = MainActivity.getInstance().current_main_parent.transform;
	}

	DropZone temp_drop_zone;

	/// <summary>
	/// Count consecutive frames of leftward (counter1) and rightward (counter2) pointer movement;
	/// FreeObject resets both.
	/// </summary>
	int counter1 = 0;
	int counter2 = 0;
	
	void Update () {

		if(b_dragging == true){

			ObjectMovement();

			// Vector2.Lerp returns only x and y, so while dragged the object's world z is set to
			// 0.
			if( transform.position != desired_position){
				transform.position = Vector2.Lerp( transform.position, desired_position,Time.deltaTime*speed );
			}
		}
	}

	/// <summary>
	/// Starts a drag: plays the pick-up sound, reparents to main_parent at 110% scale, registers
	/// with the manager, and raises the sprite to the "Front" layer.
	/// </summary>
	public void GetObject(){

		#region [SOUNDS]
		if(audio_take == null){ // Standard sound
			SoundManagerActivity.getInstance().PlaySound(SoundManagerActivity.take2,0.0f,false,1.0f);
		}else{ // Sound of the object
			SoundManagerActivity.getInstance().PlaySound(audio_take,0.0f,false,1.0f);
		}
		#endregion

		#region [INIT VARIABLES ESCALE, PARENT & POSITION]

		Vector3 new_scale = new Vector3(b_sign*orig_scale.x, orig_scale.y,orig_scale.z); 

		transform.SetParent(main_parent);
		transform.localScale = new_scale*1.1f;
		
		//Calculate the offset position
		if(transform.parent == main_parent){	// Astros
			// SetParent keeps the world position, so the offset is measured after reparenting; a
			// grab 0.5 units right of the pivot gives an x offset of 0.5.
			offset_position = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
		}else{									// instructions in table
			offset_position = new Vector2(0.0f, 0.0f);
		}

		#endregion

		// Lets DragDropManager.asignParent know which object to move on release.
		drag_manager.asignDraggingObject(gameObject);

		// Characters go to the "Front" layer only while the character box is shown; other objects
		// always do.
		if(tag != "character" || MainActivity.getInstance().scroll_camera.character_box.activeSelf){
			GetComponent<SpriteRenderer>().sortingLayerName = "Front";
		}

		// A tilted object is straightened and its offset cleared, because the offset measured on
		// the tilted sprite no longer matches.
		if(transform.localEulerAngles.z != 0.0f){
			transform.localEulerAngles = new Vector3 (0.0f,0.0f,0.0f);
			offset_position = new Vector2(0.0f, 0.0f);
		}

		b_dragging = true;

		// Set bool to block board's scrolling
		Params.b_drag = true;
		
		// Sign of the movement
		prev_x_position = Input.mousePosition.x;

		if(particles != null ){
			particles.SetActive(true);
		}

		if( audio_loop != null){
			SoundManagerActivity.getInstance().PlaySound(audio_loop,0.0f,true,1.0f);
		}
	}

	public void FreeObject(){


		LeanTween.cancel(id_Tween);
		// Drops the 1.1 enlargement from GetObject while keeping the current facing.
		transform.localScale = new Vector3(b_sign * orig_scale.x, orig_scale.y,orig_scale.z); 
		// Get the collider below the object being dragged
		Vector3 pos_detection = Input.mousePosition;
		// The z value sets the distance from the camera for ScreenToWorldPoint; only x and y are
		// used for the point test.
		pos_detection.z = 5.0f;
		Vector2 pos_world = Camera.main.ScreenToWorldPoint(pos_detection);
		
		Collider2D[] objectsOnBox = Physics2D.OverlapPointAll(pos_world);	// All collider on the dragging object
		
		if (objectsOnBox.Length > 0) {
			// Zones are taken in array order and the first one that fits wins. It must not be this
			// object, must take object_size, and its child count must not exceed content_max_num,
			// so a zone with max 1 still qualifies while holding one child.
			foreach (Collider2D object_detected in objectsOnBox) {
				// If the obj collides int the droplzone
				if(object_detected.GetComponent<DropZone>() && object_detected.gameObject != gameObject && object_size <= object_detected.GetComponent<DropZone>().content_max_size && object_detected.transform.childCount<=object_detected.GetComponent<DropZone>().content_max_num) {
					drag_manager.asignDropZone(object_detected.gameObject);
					break;
				}

				// If the obj collides in the character box zone
				if(tag == "character" && object_detected.GetComponent<CharactersBoxScenarioController>() != null){ 
					// Returning here skips asignParent, the layer reset, and the particle and
					// loop-sound shutdown below.
					MainActivity.getInstance().AddToCharacterBox(gameObject);
					b_dragging = false;
					Params.b_drag = false;
					return;
				}
			}
		}

		b_dragging = false;

		Params.b_drag = false;

		counter1 = 0;
		counter2 = 0;

		Vector3 new_scale = new Vector3(b_sign * orig_scale.x, orig_scale.y,orig_scale.z); 
	
		// asignParent returns true when it moved the object into a drop zone and rescaled it
		// there.
		if( drag_manager.asignParent()){
			new_scale = transform.localScale;
		}

		GetComponent<SpriteRenderer>().sortingLayerName = "Objects";

		// A horizontal object left on the main parent is turned 90 degrees on release.
		if(transform.parent == main_parent && is_horizontal){
			transform.Rotate(new Vector3(0.0f,0.0f,90.0f));
		}

		if(particles != null ){
			particles.SetActive(false);
		}

		if( audio_loop != null){
			SoundManagerActivity.getInstance().StopSound(audio_loop,true);
		}

	}

	/// <summary>
	/// Runs each frame of a drag, before the Lerp in Update. Five straight frames moving left set
	/// b_sign to 1; five straight frames moving right set it to -1. A frame with no x change resets
	/// neither counter.
	/// </summary>
	void ObjectMovement(){

		#region [Shortcut to take objects]


			// Handel the mouse direction to contro objects movement
			if(Input.mousePosition.x < prev_x_position){
				counter1++;
				counter2 = 0;
				if(counter1 == 5){
				b_sign = 1;
				transform.localScale = new Vector3(b_sign*Mathf.Abs(transform.localScale.x), transform.localScale.y,transform.localScale.z); 
				}
			}else if( Input.mousePosition.x > prev_x_position){
				counter2 ++;
				counter1 = 0;
				if(counter2 == 5){
					b_sign = -1;
					transform.localScale = new Vector3(b_sign*Mathf.Abs(transform.localScale.x), transform.localScale.y,transform.localScale.z); 
				}
			}

			float screen_x = Input.mousePosition.x/Screen.width;

			// screen_x runs 0 to 1 across the screen; at 0.95 the camera moves right by
			// (0.95-0.9)*100 = 5, and at the edge by at most 10.
			if(screen_x > 0.9f){
				MainActivity.getInstance().scroll_camera.moveCam("right",(screen_x - 0.9f)*100.0f);
			}else if(screen_x < 0.1f){
				MainActivity.getInstance().scroll_camera.moveCam("left",(0.1f - screen_x)*100.0f);
			}

		#endregion

		// Stored after the direction test so the next frame compares against this frame.
		prev_x_position = Input.mousePosition.x;

		//Mover objeto a la pos del drag		
		desired_position = Camera.main.ScreenToWorldPoint(Input.mousePosition) - (Vector3)offset_position;

		#region [Check if he's overlapping with some dropzone]

		// GET COLLIDERS BELOW THE DRAGGING OBJECT
		
		Vector3 pos_detection = Input.mousePosition;
		pos_detection.z = 5.0f;
		Vector2 pos_world = Camera.main.ScreenToWorldPoint(pos_detection);
		
		Collider2D[] objectsOnBox = Physics2D.OverlapPointAll(pos_world); // All dropzones below the dragging object
		
		if (objectsOnBox.Length > 0) { 	// There are collliders in the ray

			// Only one hovered zone is tracked. While one is set, the code checks only whether it
			// is still under the pointer; a new zone can be entered on a later frame, after the
			// exit.
			if(temp_drop_zone != null){	// There is a current dropzone
				bool b_overlap = false;
				foreach (Collider2D object_detected in objectsOnBox) {
					if(object_detected.GetComponent<DropZone>() && temp_drop_zone == object_detected.GetComponent<DropZone>()) {
						b_overlap = true;
					}
				}
				if(b_overlap == false){
					temp_drop_zone.OnMouse_Exit();
					temp_drop_zone = null;
				}
			}else{
				// Hover checks size only; the child-count limit is tested at drop time and inside
				// DropZone.OnMouse_Enter.
				foreach (Collider2D object_detected in objectsOnBox) {
					// If the obj collides int the droplzone
					if(object_detected.GetComponent<DropZone>() && object_size <= object_detected.GetComponent<DropZone>().content_max_size) {
						object_detected.GetComponent<DropZone>().OnMouse_Enter();
						temp_drop_zone = object_detected.GetComponent<DropZone>();
						break;
					}
				}
			}
			
		}else if(temp_drop_zone != null) {		// There are NO colliders in the ray
			// Pointer left every collider, so the tracked zone gets its exit call and is cleared.
			temp_drop_zone.OnMouse_Exit();
			temp_drop_zone = null;
		}
		
		#endregion
	}
}
