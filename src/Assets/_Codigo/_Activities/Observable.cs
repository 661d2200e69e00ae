/**
 * Component: Observable.cs
 * Element that notifies an Observer
 */
public interface Observable {
	/**
	 * Attach an observer
	 * @param observer Observer
	 */
	void attach(Observer observer);

	/**
	 * Detach an observer
	 * @param observer Observer
	 */
	void dettach(Observer observer);

	/**
	 * Notify the observer
	 */
	void notify();
}
