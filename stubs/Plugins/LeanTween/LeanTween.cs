// LeanTween stand-in (tweening plug-in, not served by any registry): move, moveX and scale tweens that really run in the frame loop, linear, with cancel, isTweening and setOnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One running tween: from its start value to its target over time seconds.
/// </summary>
public class LTDescr
{
	internal enum Kind
	{
		Move,
		MoveX,
		Scale,
	}

	internal GameObject target;
	internal Kind kind;
	internal Vector3 from;
	internal Vector3 to;
	internal float time;
	internal float passed;
	internal Action onComplete;

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>
	/// Moves the object to the value at the current fraction; true once done.
	/// </summary>
	internal bool update(float deltaTime)
	{
		passed += deltaTime;
		float ratio = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
		Vector3 value = Vector3.LerpUnclamped(from, to, ratio);
		Transform transform = target.transform;
		switch (kind) {
		case Kind.Move:
			transform.position = value;
			break;
		case Kind.MoveX:
			Vector3 position = transform.position;
			position.x = value.x;
			transform.position = position;
			break;
		case Kind.Scale:
			transform.localScale = value;
			break;
		}
		return ratio >= 1f;
	}
}

/// <summary>
/// Tweens run on a hidden object's Update, as the real plug-in does. A finished tween calls
/// its onComplete after it is removed, so the callback may start the next tween on the object.
/// </summary>
public class LeanTween : MonoBehaviour
{
	private static readonly List<LTDescr> s_tweens = new List<LTDescr>();
	private static GameObject s_runner;

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		return add(gameObject, LTDescr.Kind.Move, gameObject.transform.position, to, time);
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time)
	{
		Vector3 from = gameObject.transform.position;
		return add(gameObject, LTDescr.Kind.MoveX, from, new Vector3(to, from.y, from.z), time);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return add(gameObject, LTDescr.Kind.Scale, gameObject.transform.localScale, to, time);
	}

	public static bool isTweening(GameObject gameObject)
	{
		for (int i = 0; i < s_tweens.Count; i++) {
			if (s_tweens[i].target == gameObject) return true;
		}
		return false;
	}

	/// <summary>
	/// Stops the object's tweens where they are, without their onComplete.
	/// </summary>
	public static void cancel(GameObject gameObject)
	{
		s_tweens.RemoveAll(tween => tween.target == gameObject);
	}

	private static LTDescr add(GameObject gameObject, LTDescr.Kind kind, Vector3 from, Vector3 to, float time)
	{
		if (s_runner == null) {
			s_runner = new GameObject("~LeanTween");
			s_runner.AddComponent<LeanTween>();
			DontDestroyOnLoad(s_runner);
		}
		LTDescr tween = new LTDescr();
		tween.target = gameObject;
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.time = time;
		s_tweens.Add(tween);
		return tween;
	}

	private void Update()
	{
		LTDescr[] tweens = s_tweens.ToArray();
		for (int i = 0; i < tweens.Length; i++) {
			LTDescr tween = tweens[i];
			if (!s_tweens.Contains(tween)) continue;
			if (tween.target == null) {
				s_tweens.Remove(tween);
				continue;
			}
			if (tween.update(Time.deltaTime)) {
				s_tweens.Remove(tween);
				if (tween.onComplete != null) tween.onComplete();
			}
		}
	}
}
