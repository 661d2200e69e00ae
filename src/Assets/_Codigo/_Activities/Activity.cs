using UnityEngine;

/**
 * Component: Activity.cs
 * Base Activity: a part of the game that is opened and closed
 */
public abstract class Activity : MonoBehaviour {
	/**
	 * Activity states
	 */
	public enum State {
		OPENING,
		OPENED,
		CLOSING,
		CLOSED,
	}

	// Commons elements
	// -------------------
	protected State _state = State.CLOSED;
	private static GameObject activities_group;

	/**
	 * Change the activity state
	 */
	public State setState {
		set { _state = value; }
	}

	/**
	 * Activity initializer: the activity starts opening
	 * @return bool Return true if the activity can go on opening
	 */
	public virtual bool init() {
		setState = State.OPENING;
		return true;
	}

	/**
	 * Activity finisher: the activity starts closing
	 * @return bool Return true if the activity can go on closing
	 */
	public virtual bool finish() {
		setState = State.CLOSING;
		return true;
	}

	/**
	 * Put the activity's GameObject under the root "Activities"
	 * @param activity Activity to move
	 */
	public static void moveToActivitiesGroup(Activity activity) {
		if (activities_group == null) {
			activities_group = new GameObject("Activities");
		}
		activity.transform.SetParent(activities_group.transform);
	}
}
