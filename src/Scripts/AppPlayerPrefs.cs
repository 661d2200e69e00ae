using System;
using UnityEngine;

/**
 * Component: AppPlayerPrefs.cs
 * Player segregates its cached settings
 */
public static class AppPlayerPrefs
{
	/**
	 * Player Param Type
	 */
	public enum PARAM_TYPE
	{
			STRING,
			INT,
			BOOL,
			FLOAT,
	}

	public static string language
	{
		get{
			return PlayerPrefs.GetString("lang");
		}
		
		set{
			string codigo = value;
			if(Language.SwitchLanguage(codigo)){
				PlayerPrefs.SetString("lang", codigo);
			}
		}
	}

	public static void checkFirstInit(){
		if(getValue("firstInit", AppPlayerPrefs.PARAM_TYPE.INT)!="1"){
			language = Language.CurrentLanguage().ToString();
			AppPlayerPrefs.recordValue("music", "1", AppPlayerPrefs.PARAM_TYPE.INT);
			AppPlayerPrefs.recordValue("firstInit", "1", AppPlayerPrefs.PARAM_TYPE.INT);
		}
	}
	

	/**
	* Record a new setting of the user
	* @param key Setting name
	* @param value Setting value
	* @param type Setting Type
	*/
	public static void recordValue(string key, string value, PARAM_TYPE type){
		if(type == PARAM_TYPE.STRING)		PlayerPrefs.SetString(key, value);
		if(type == PARAM_TYPE.INT)			PlayerPrefs.SetInt(key, int.Parse(value));
		if(type == PARAM_TYPE.BOOL)			PlayerPrefs.SetInt(key, int.Parse(value));
		if(type == PARAM_TYPE.FLOAT)		PlayerPrefs.SetFloat(key, float.Parse(value));
		
		PlayerPrefs.Save();
	}

	/**
	 * Get a current user setting
	 * @param key Setting name
	 * @param type Setting Type
	 */
	public static string getValue(string key, PARAM_TYPE type)
	{
		string valor = "";

		if(type == PARAM_TYPE.STRING)		valor = PlayerPrefs.GetString(key);
		if(type == PARAM_TYPE.INT)			valor = PlayerPrefs.GetInt(key).ToString();
		if(type == PARAM_TYPE.BOOL)			valor = PlayerPrefs.GetInt(key).ToString();
		if(type == PARAM_TYPE.FLOAT)		valor = PlayerPrefs.GetFloat(key).ToString();
		
		return valor;
	}

	/**
	 * Get a new Vector3 from a string
	 * @param rString String to identify
	 **/
	public static Vector3 getVector3(string rString)
	{
		string[] temp = rString.Substring(1, rString.Length-2).Split(',');
		float x = float.Parse(temp[0]);
		float y = float.Parse(temp[1]);
		float z = float.Parse(temp[2]);
		Vector3 rvalue = new Vector3(x, y, z);
		return rvalue;
	}
}
