/**
 * Component: Observer.cs
 * Observer of an Observable element
 */
public interface Observer {
	/**
	 * Keep the observed element
	 * @param observable Observed element
	 */
	void setObservable(Observable observable);

	/**
	 * Called by the observed element when it notifies
	 * @param observable Observed element
	 */
	void update(Observable observable);
}
