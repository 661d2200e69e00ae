using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * Component: Gui.cs
 * Base GUI
 */
public abstract class Gui : MonoBehaviour
{
	// Commons elements
	// -------------------	
	public bool is_visible = false;

	// Gameobjects
	protected List<GameObject> gameObjects;
	private CanvasGroup canvas_group;

	protected static string language_sheet_general = "General";

	// Constructor
	protected Gui(){}
	
	/**
	 * Show the current interface
	 **/
	public virtual void show(){
		refresh ();
		unfreeze ();
		Active(true);
		is_visible = true;
	}
	
	/**
	 * Hide current interface
	 **/
	public virtual void hide(){
		Active(false);
		is_visible = false;
		gameObject.SetActive(true);
	}

	/**
	 * Hook to freeze current Gui
	 **/
	public virtual void freeze(){
	}

	/**
	 * Hook to unfreeze current Gui
	 **/
	public virtual void unfreeze(){
	}

	/**
	 * If some information need to be refresh when GUI open, you can put it here.
	 **/
	public virtual void refresh(){
	}

	/**
	 * Hide and show current Gui
	 * @param state `true` if need to be visible or false otherwise
	 **/
	protected void Active(bool state){
	
		Transform[] trans = gameObject.GetComponentsInChildren<Transform>(true);
		foreach(Transform tran in trans){
			tran.gameObject.SetActive(state);
		}
	
	}

	/**
	 * Get a child by name
	 * @param name Child name that need return
	 **/
	protected GameObject getChild(string name){
		return gameObjects.FindAll(delegate(GameObject objective) {
			return objective.name==name ? true : false;
			})[0];
	}

	/**
	 * Get a child component by name
	 * @param name Child name`s component that need return
	 **/
	protected T getComponentInChildren<T>(string name) where T: Component
	{
		try{
			return getChild(name).GetComponent<T>();
		}catch(Exception){
			return null;
		}
	}
	
	// -------------------
	// Commons Methods
	// -------------------
	protected virtual void Awake(){
	
		Transform[] trans = gameObject.GetComponentsInChildren<Transform>(true);
		gameObjects = new List<GameObject>();

		canvas_group = GetComponent<CanvasGroup>();

		foreach(Transform tran in trans){
			gameObjects.Add(tran.gameObject);
		}

		hide ();
	}
}
