/*
 * Holds inspector-hidden settings for a screen slide tween: direction, easing method and offset,
 * an optional edge rebound segment with its own duration, distance and easing, and an offset
 * applied to all children. It adds fields only and no behaviour.
 */
using UnityEngine;

public class UIScreenTweenerWrapper : UITweenerWrapper
{
	[HideInInspector]
	public UITweenerDefine.TweenerDirection direction = UITweenerDefine.TweenerDirection.Right;
	[HideInInspector]
	public bool simpleOffset = false;
	[HideInInspector]
	public UITweener.Method tweenMethod = UITweener.Method.EaseOut;
	[HideInInspector]
	public Vector2 tweenerOffset = Vector2.zero;
	[HideInInspector]		//边界回弹
	public bool enableRebound = false;
	[HideInInspector]		//回弹段动画时间
	public float reboundDuration = 0f;
	[HideInInspector]		//回弹距离，相对于实际位移
	public float reboundDistance = 0f;
	[HideInInspector]		//回弹动画类型
	public UITweener.Method reboundOutMethod = UITweener.Method.EaseIn;
	[HideInInspector]		//滑动所有子物体偏移位移
	public Vector3 childOffset = Vector3.zero;
}
