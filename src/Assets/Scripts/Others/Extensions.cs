using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * Component: Extensions.cs
 * Helper extension methods
 */
public static class Extensions
{
	/**
	 * Set only the local Y position of a transform
	 * @param trans Transform to move
	 * @param y New local Y position
	 **/
	public static void SetLocalPosY(this Transform trans, float y)
	{
		Vector3 position = trans.localPosition;
		position.y = y;
		trans.localPosition = position;
	}

	/**
	 * Find a transform by name in the whole hierarchy, the target included
	 * @param name Name to look for
	 **/
	public static Transform FindChildByName(this Transform target, string name)
	{
		if(target.name == name){
			return target;
		}

		for(int i = 0; i < target.childCount; i++){
			Transform found = target.GetChild(i).FindChildByName(name);
			if(found != null){
				return found;
			}
		}
		return null;
	}

	/**
	 * Find a transform whose name starts with a text in the whole hierarchy, the target included
	 * @param startsWith Start of the name
	 **/
	public static Transform FindChildStartingWith(this Transform target, string startsWith)
	{
		if(target.name.StartsWith(startsWith)){
			return target;
		}

		for(int i = 0; i < target.childCount; i++){
			Transform found = target.GetChild(i).FindChildStartingWith(startsWith);
			if(found != null){
				return found;
			}
		}
		return null;
	}

	/**
	 * Get the direct children whose name starts with a text
	 * @param startsWith Start of the name
	 **/
	public static List<Transform> FindChildsStartingWith(this Transform target, string startsWith)
	{
		List<Transform> children = new List<Transform>();
		for(int i = 0; i < target.childCount; i++){
			Transform child = target.GetChild(i);
			if(child.name.StartsWith(startsWith)){
				children.Add(child);
			}
		}
		return children;
	}

	/**
	 * Get the direct children whose name contains a text
	 * @param containsName Text the name must contain
	 **/
	public static List<Transform> FindChildsContains(this Transform target, string containsName)
	{
		List<Transform> children = new List<Transform>();
		for(int i = 0; i < target.childCount; i++){
			Transform child = target.GetChild(i);
			if(child.name.Contains(containsName)){
				children.Add(child);
			}
		}
		return children;
	}

	/**
	 * Check if a string contains another one using a comparison rule
	 **/
	public static bool Contains(this string source, string toCheck, StringComparison comp)
	{
		return source.IndexOf(toCheck, comp) >= 0;
	}

	/**
	 * Replace text between '#' marks with colour tags
	 * @param hl_color Highlight colour
	 **/
	public static string ImportantCharactersFormat(this string source, string hl_color = "00c2d4")
	{
		bool highlighting = false;
		char[] chars = source.ToCharArray();
		string result = string.Empty;
		for(int i = 0; i < chars.Length; i++){
			if(chars[i] == '#'){
				if(!highlighting){
					highlighting = true;
					result = result + "[" + hl_color + "]";
				}else{
					highlighting = false;
					result += "[-]";
				}
			}else{
				result += chars[i];
			}
		}
		return result;
	}
}
