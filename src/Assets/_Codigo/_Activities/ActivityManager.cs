using System.Collections.Generic;

/**
 * Component: ActivityManager.cs
 * Keeps the activities of the game
 */
public class ActivityManager {
	// Commons elements
	// -------------------
	private static ActivityManager _instance;

	public List<Activity> activities = new List<Activity>();
	public List<Activity> exception_list = new List<Activity>();

	/**
	 * Get a unique instance from this Class
	 */
	public static ActivityManager getInstance() {
		if (_instance == null) {
			_instance = new ActivityManager();
		}
		return _instance;
	}

	/**
	 * Register an activity
	 * @param activity Activity to keep
	 */
	public void register(Activity activity) {
		activities.Add(activity);
	}

	/**
	 * Add an activity to the exception list
	 * @param activity Activity to keep apart
	 */
	public void addActivityToExceptionList(Activity activity) {
		exception_list.Add(activity);
	}
}
