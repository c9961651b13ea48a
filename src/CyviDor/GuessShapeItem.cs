/*
 * UI item holding a shape's grid index, flags, and its shape and colour sprites.
 */
using UnityEngine;

namespace CyviDor {

public class GuessShapeItem : UIWrapper {

	public Vector3 index;
	public bool isShow;
	public bool isAnswer;
	public int cellX;
	public UISpriteWrapper shapeSp;
	public UISpriteWrapper colorSp;
}
}
