/*
 * Global values: b_drag is true while DragObject holds an object, and CARD_WIDTH is set through
 * setCardSize.
 */
using UnityEngine;

public static class Params{

	public static bool b_drag = false;
		
	public static float CARD_WIDTH;

	public enum TAG{None, character};

	public static void setCardSize(float _width){
		CARD_WIDTH = _width;
	}
}
