using System;

/**
 * Component: ObservableActivity.cs
 * Observable Activity
 */
public abstract class ObservableActivity : Activity, Observable
{
	// Commons elements
	// -------------------
	private Observer _observer = null;

	// -------------------
	// Commons Methods
	// -------------------

	// Constructor
	protected ObservableActivity ()
	{
	}

	// --------------

	/**
	 * Action when a observer is attached
	 * @param observer Observer
	 */
	public virtual void attach(Observer observer) 
	{
		_observer = observer;
		_observer.setObservable(this);
	}

	/**
	 * Action when a observer is detached
	 * @param observer Observer
	 */
	public virtual void dettach(Observer observer) 
	{ 
		if(_observer.Equals(observer)) {
			_observer = null;
		}
		
	}

	/** 
	* Call when a Observable element call to this observer using Observer.update() method
	*/
	public virtual void notify() 
	{
		try {
			_observer.update(this);
		} catch(Exception){}
	}
}
