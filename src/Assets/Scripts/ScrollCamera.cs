/*
 * Drives a 2D orthographic camera from touch input after all Update calls each frame. LateUpdate
 * eases the camera toward desired_position. It then pushes the camera back wherever a viewport
 * edge crosses the top_left or bottom_right limit transforms, and copies the corrected axis into
 * desired_position so the easing does not pull it out again. One-finger drags pan the target, and
 * two-finger pinches set desiredDistance, which becomes the orthographic size, clamped to 5..8.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollCamera : MonoBehaviour {
	
	private float distance = 5.0f;
	private float maxDistance = 8.0f;
	private float minDistance = 5.0f;
	private int zoomRate = 60;
	
	private float dampening = 10.0f;
	
	private float currentDistance = 5.0f;
	public float desiredDistance = 5.0f;
	/// <summary>
	/// Point the camera eases toward each frame; panning, moveCam and resetCamera write it, and the
	/// limit checks overwrite single axes of it.
	/// </summary>
	public Vector3 desired_position;
	/// <summary>
	/// Finger separation in pixels on the previous pinch frame; 0 means no pinch is in progress, so
	/// the first frame of a pinch gives no zoom.
	/// </summary>
	private float distance_prev;
	/// <summary>
	/// Pinch speed is scaled by p_screen / Screen.width, so each pixel of finger movement zooms
	/// less on wider screens.
	/// </summary>
	private float p_screen = 2000;
	private float speed = 50;
	private float zoom_value;
	public Transform top_left;
	public Transform bottom_right;
	public GameObject character_box;
	public bool b_zoom = true;


	// Use this for initialization
	void Start () 
	{
		this.desired_position = this.transform.position;
	}

	/// <summary>
	/// A distance outside 5..8 is clamped on the next LateUpdate; b_zoom false disables pinching
	/// and makes the limit checks hold the camera in place instead of nudging it inward.
	/// </summary>
	public void setCameraParams(float _distance, bool _b_zoom)
	{
		this.distance = _distance;
		this.currentDistance = _distance;
		this.desiredDistance = _distance;
		this.b_zoom = _b_zoom;
	}

	void LateUpdate()
	{
		Vector3 prev_position = transform.position;
		// Closes a share of the remaining gap each frame: at 60 fps smoothDeltaTime is about
		// 0.0167, so the factor is 0.25 and a 4 unit gap shrinks to 3.
		transform.position = Vector3.Lerp (transform.position, 
		                                   this.desired_position, 
		                                   Time.smoothDeltaTime * 15);
		
		//Si salgo de las coordenadas, mover la camara en esa coordenada
		float top_left_x = Camera.main.ViewportToWorldPoint(new Vector3(0,0,0)).x;
		float bot_right_x = Camera.main.ViewportToWorldPoint(new Vector3(1,1,0)).x;
		float top_left_y = Camera.main.ViewportToWorldPoint(new Vector3(0,1,0)).y;
		float bot_right_y = Camera.main.ViewportToWorldPoint(new Vector3(1,0,0)).y;
		

		// The viewport corners give the visible world edges; when the left edge passes top_left.x
		// the camera returns to last frame's x, plus 0.1 with zoom enabled, so it moves back
		// inside the limits.
		if(top_left_x < top_left.position.x)
		{
			if (b_zoom)
			{
				transform.position = new Vector3(prev_position.x + 0.1f, transform.position.y, transform.position.z);
			}
			else
			{
				transform.position = new Vector3(prev_position.x, transform.position.y, transform.position.z);
			}
			desired_position = new Vector3(transform.position.x, desired_position.y, desired_position.z);
		}//right
		if(bot_right_x > bottom_right.position.x)
		{
			if (b_zoom)
			{
				transform.position = new Vector3(prev_position.x - 0.1f, transform.position.y, transform.position.z);
			}
			else
			{
				transform.position = new Vector3(prev_position.x, transform.position.y, transform.position.z);
			}
			desired_position = new Vector3(transform.position.x, desired_position.y, desired_position.z);
		}//left
		// The y checks mirror the x ones: a top edge above top_left.y moves the camera down, a
		// bottom edge below bottom_right.y moves it up.
		if(top_left_y > top_left.position.y)
		{
			if (b_zoom)
			{
				transform.position = new Vector3(transform.position.x, prev_position.y - 0.1f, transform.position.z);
			}
			else
			{
				transform.position = new Vector3(transform.position.x, prev_position.y, transform.position.z);
			}
			desired_position = new Vector3(desired_position.x, transform.position.y, desired_position.z);
		}//top
		if(bot_right_y < bottom_right.position.y)
		{
			if (b_zoom)
			{
				transform.position = new Vector3(transform.position.x, prev_position.y + 0.1f, transform.position.z);
			}
			else
			{
				transform.position = new Vector3(transform.position.x, prev_position.y, transform.position.z);
			}
			desired_position = new Vector3(desired_position.x, transform.position.y, desired_position.z);
		}//bot

		//MOVE
	 	if (!Params.b_drag && !character_box.GetComponent<CharacterBoxController>().b_scroll && Input.touchCount == 1)
		{
			// Pans only with exactly one touch, no drag flagged in Params and the character box
			// not scrolling; the target moves against the finger by 0.1 world units per pixel, so
			// a 20 pixel drag right shifts it 2 units left.
			speed = 0.1f;
			Vector2 touch_move = Input.GetTouch(0).deltaPosition;
			desired_position = desired_position - new Vector3(touch_move.x*speed, touch_move.y*speed, 0);
		}
	
		//ZOOM
		if(Input.touchCount == 2 && b_zoom && !character_box.activeSelf){
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			float speed_zoom = 0;
			
			// Equals 4 / Screen.width, e.g. 0.004 on a 1000 pixel wide screen.
			speed_zoom = 0.002f*p_screen/Screen.width;

			
			// Spreading fingers gives a positive zoom_value and pinching a negative one,
			// proportional to the change in separation since last frame.
			if(distance_prev != 0) {
				if(Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y),new Vector2(touchOne.position.x, touchOne.position.y)) - distance_prev > 0) {
					this.zoom_value = (Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y),new Vector2(touchOne.position.x, touchOne.position.y)) - distance_prev) * speed_zoom;
				}
				else if(Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y),new Vector2(touchOne.position.x, touchOne.position.y)) - distance_prev < 0) {
					this.zoom_value = (Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y),new Vector2(touchOne.position.x, touchOne.position.y)) - distance_prev) * speed_zoom;
				}
				else {
					this.zoom_value = 0;
				}
			}
			else {
				this.zoom_value = 0;
			}
			this.distance_prev = Vector2.Distance(new Vector2(touchZero.position.x, touchZero.position.y),new Vector2(touchOne.position.x, touchOne.position.y));
		}
		else {
			// Any touch count other than two, or zoom being blocked, resets the pinch so the next
			// one starts fresh.
			this.zoom_value = 0;
			this.distance_prev = 0;
		}
		// On a 1000 pixel screen a 10 px spread gives zoom_value 0.04; at size 8 with deltaTime
		// 0.016 the size drops by 0.04*0.016*60*8, about 0.31, to 7.69, so larger sizes change
		// faster.
		this.desiredDistance = this.desiredDistance - this.zoom_value * Time.deltaTime * this.zoomRate * Mathf.Abs(this.desiredDistance);
		this.desiredDistance = Mathf.Clamp(this.desiredDistance, this.minDistance, this.maxDistance);

		this.GetComponent<Camera>().orthographicSize = desiredDistance;
	}
	
	/// <summary>
	/// Any string other than "right" moves left; the offset is speed_cam units per second, so it
	/// must be called every frame for continuous scrolling.
	/// </summary>
	public void moveCam (string movement, float speed_cam)
	{
		if (movement == "right")
		{
			this.desired_position = new Vector3(this.desired_position.x + Time.deltaTime * speed_cam, this.desired_position.y, this.desired_position.z);	
		}
		else
		{
			this.desired_position = new Vector3(this.desired_position.x - Time.deltaTime * speed_cam, this.desired_position.y, this.desired_position.z);	
		}
		
		
	}

	public void resetCamera ()
	{
		// Centers between the limits at y 0, keeping z, and snaps the transform as well so there
		// is no easing from the old spot.
		this.desired_position = new Vector3((this.bottom_right.position.x + this.top_left.position.x) / 2, 0f, this.transform.position.z);
		this.transform.position = this.desired_position;
	}

	public void define_Limits (Vector2 _top_left_limits, Vector2 _bottom_right_limits)
	{
		// Moves the limit transforms themselves; the Vector2 values become positions with z 0.
		this.top_left.position = _top_left_limits;
		this.bottom_right.position = _bottom_right_limits;
	}
}
