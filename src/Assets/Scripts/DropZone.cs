using UnityEngine;

public class DropZone : MonoBehaviour {

	public AudioClip sound_drop; // Sonido cuando resivo un objeto

	private Rigidbody2D my_rigidbody;
	private Collider2D my_collider;

	public DragDropManager drag_manager;

	public int content_max_size=1; // Size a partir de el que no resive más objetos
	public int content_max_num=1; // size a partir del que no resibe mas objectos

	public float reescale_value = 1.0f; // rescalar la escala del objeto a soltar

	public bool b_fixed_position; // Fijar el objeto al soltar en un lugar determinado 
	public Vector3 fixed_position; // Posición relativa al parent a la que se fija el objeto

	public float objects_rotation; // Girar la rotación del objeto soltado

	public enum DROPZONE_TYPE{NONE,HAND,SEAT,TABLE,BED}
	public DROPZONE_TYPE type;

	private GameObject my_character;

	void Start () {

		drag_manager = GameObject.Find("/Main").GetComponent<DragDropManager>(); // Reference to dragmanager

		if(!gameObject.GetComponent<DragObject>()){
			if(!GetComponent<Collider2D>()){ // Check if the object has Polygon collider
				gameObject.AddComponent<PolygonCollider2D>();
			}
			my_collider = GetComponent<Collider2D>();
			
			if(!GetComponent<Rigidbody2D>()){ // Include rigidbody
				gameObject.AddComponent<Rigidbody2D>();
			}
			my_rigidbody = GetComponent<Rigidbody2D>();

			my_rigidbody.isKinematic = true;
			my_collider.isTrigger = true;
		}

		if(type == DROPZONE_TYPE.HAND){
			GetComponent<HandController>().CloseHand();
			my_character = transform.parent.parent.parent.gameObject; 
		}

	}

	public void OnMouse_Enter(){

		if( drag_manager.dragging_object != null && drag_manager.dragging_object.GetComponent<DragObject>().object_size <= content_max_size && type == DROPZONE_TYPE.HAND){
			if(drag_manager.dragging_object == my_character){
				return;
			}
			if(transform.childCount <= content_max_num){
				GetComponent<HandController>().OpenHand();
			}else{
				return;
			}
		}
	}

	public void OnMouse_Exit(){
		
		if( drag_manager.dragging_object != null && drag_manager.dragging_object.GetComponent<DragObject>().object_size <= content_max_size  && type == DROPZONE_TYPE.HAND){
			if(drag_manager.dragging_object == my_character){
				return;
			}
			if(transform.childCount <= content_max_num){
				GetComponent<HandController>().CloseHand();
			}else{
				return;
			}
		}
	}
}
