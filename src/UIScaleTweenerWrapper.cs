/*
 * Holds scale tween settings: a from/to scale pair and default additive scale constants.
 */
using UnityEngine;

public class UIScaleTweenerWrapper : UITweenerWrapper
{
	public const float DEFAULT_SCALE_ADDITIVE = 0.05f;	//5%
	public const float DEFAULT_SCALE_ADDITIVE_DURATION = 0.025f;

	[HideInInspector]
	public float scaleFrom = 0;
	[HideInInspector]
	public float scaleTo = 0;
}
