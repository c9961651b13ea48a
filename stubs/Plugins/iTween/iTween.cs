// iTween stand-in (tweening plug-in, not served by any registry): MoveTo and FadeTo tweens that run in the frame loop as a component on their object, with Stop, Hash and the gizmo calls (which draw nothing).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tween on its GameObject. Argument keys are read case-insensitively (an unknown key such as
/// "easyType" is ignored). MoveTo takes "position" (Vector3 or Transform) or "path" (Vector3[] or
/// Transform[], followed point to point; "movetopath" true by default starts it from where the
/// object is), "time" (default 1) or "speed", "delay", "easetype" (default easeOutExpo),
/// "looptype" ("none", "loop", "pingPong"), "orienttopath" and "oncomplete" (a method name sent
/// to the object when a non-looping tween ends).
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutExpo,
		easeInSine,
		linear,
	}

	private enum TweenKind
	{
		Move,
		Fade,
	}

	private enum LoopKind
	{
		none,
		loop,
		pingPong,
	}

	private TweenKind m_kind;
	private Hashtable m_args;
	private bool m_started;
	private bool m_stopped;
	private bool m_reverse;
	private float m_delay;
	private float m_time;
	private float m_passed;
	private EaseType m_easeType;
	private LoopKind m_loopType;
	private List<Vector3> m_points;
	private float m_pathLength;
	private Renderer[] m_renderers;
	private float[] m_fromAlpha;
	private float m_toAlpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashtable = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hashtable[args[i]] = args[i + 1];
		}
		return hashtable;
	}

	/// <summary>
	/// A new move replaces a move still running on the object.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Stop(target, TweenKind.Move);
		launch(target, TweenKind.Move, args);
	}

	/// <summary>
	/// Fades the material colour alpha of the object's renderers and its children's to alpha.
	/// </summary>
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Stop(target, TweenKind.Fade);
		launch(target, TweenKind.Fade, Hash("alpha", alpha, "time", time));
	}

	/// <summary>
	/// Stops every tween on the object where it is, without its oncomplete.
	/// </summary>
	public static void Stop(GameObject target)
	{
		iTween[] tweens = target.GetComponents<iTween>();
		for (int i = 0; i < tweens.Length; i++) {
			if (!tweens[i].m_stopped) tweens[i].stop();
		}
	}

	public static void DrawLine(Transform[] line, Color color)
	{
	}

	public static void DrawPath(Transform[] path, Color color)
	{
	}

	private static void Stop(GameObject target, TweenKind kind)
	{
		iTween[] tweens = target.GetComponents<iTween>();
		for (int i = 0; i < tweens.Length; i++) {
			if (tweens[i].m_kind == kind && !tweens[i].m_stopped) tweens[i].stop();
		}
	}

	private static void launch(GameObject target, TweenKind kind, Hashtable args)
	{
		Hashtable cleaned = new Hashtable();
		foreach (DictionaryEntry entry in args) {
			cleaned[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_args = cleaned;
		tween.m_delay = cleaned.Contains("delay") ? System.Convert.ToSingle(cleaned["delay"]) : 0f;
		tween.m_easeType = EaseType.easeOutExpo;
		if (cleaned.Contains("easetype")) {
			object ease = cleaned["easetype"];
			tween.m_easeType = ease is EaseType ? (EaseType)ease : (EaseType)System.Enum.Parse(typeof(EaseType), ease.ToString(), true);
		}
		tween.m_loopType = LoopKind.none;
		if (cleaned.Contains("looptype")) {
			tween.m_loopType = (LoopKind)System.Enum.Parse(typeof(LoopKind), cleaned["looptype"].ToString(), true);
		}
	}

	private void stop()
	{
		m_stopped = true;
		enabled = false;
		Destroy(this);
	}

	private void begin()
	{
		m_started = true;
		if (m_kind == TweenKind.Move) {
			m_points = new List<Vector3>();
			object path = m_args["path"];
			if (path != null) {
				bool moveToPath = !m_args.Contains("movetopath") || (bool)m_args["movetopath"];
				if (moveToPath) m_points.Add(transform.position);
				if (path is Transform[]) {
					Transform[] transforms = (Transform[])path;
					for (int i = 0; i < transforms.Length; i++) m_points.Add(transforms[i].position);
				} else {
					m_points.AddRange((Vector3[])path);
				}
			} else {
				object position = m_args["position"];
				m_points.Add(transform.position);
				m_points.Add(position is Transform ? ((Transform)position).position : (Vector3)position);
			}
			m_pathLength = 0f;
			for (int i = 1; i < m_points.Count; i++) {
				m_pathLength += Vector3.Distance(m_points[i - 1], m_points[i]);
			}
			if (m_args.Contains("speed")) {
				float speed = System.Convert.ToSingle(m_args["speed"]);
				m_time = speed > 0f ? m_pathLength / speed : 0f;
			} else {
				m_time = m_args.Contains("time") ? System.Convert.ToSingle(m_args["time"]) : 1f;
			}
		} else {
			m_renderers = GetComponentsInChildren<Renderer>();
			m_fromAlpha = new float[m_renderers.Length];
			for (int i = 0; i < m_renderers.Length; i++) {
				m_fromAlpha[i] = m_renderers[i].material.color.a;
			}
			m_toAlpha = System.Convert.ToSingle(m_args["alpha"]);
			m_time = m_args.Contains("time") ? System.Convert.ToSingle(m_args["time"]) : 1f;
		}
	}

	private void Update()
	{
		if (m_stopped) return;
		if (m_delay > 0f) {
			m_delay -= Time.deltaTime;
			if (m_delay > 0f) return;
		}
		if (!m_started) begin();

		m_passed += Time.deltaTime;
		float ratio = m_time > 0f ? Mathf.Clamp01(m_passed / m_time) : 1f;
		apply(ease(m_reverse ? 1f - ratio : ratio));
		if (ratio < 1f) return;

		switch (m_loopType) {
		case LoopKind.loop:
			m_passed = 0f;
			break;
		case LoopKind.pingPong:
			m_passed = 0f;
			m_reverse = !m_reverse;
			break;
		default:
			m_stopped = true;
			Destroy(this);
			if (m_args.Contains("oncomplete")) {
				gameObject.SendMessage((string)m_args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
			break;
		}
	}

	private float ease(float value)
	{
		switch (m_easeType) {
		case EaseType.linear:
			return value;
		case EaseType.easeInSine:
			return 1f - Mathf.Cos(value * Mathf.PI * 0.5f);
		default:
			return value >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * value);
		}
	}

	/// <summary>
	/// Puts the object at fraction t (0 to 1) of the move or fade.
	/// </summary>
	private void apply(float t)
	{
		if (m_kind == TweenKind.Fade) {
			for (int i = 0; i < m_renderers.Length; i++) {
				if (m_renderers[i] == null) continue;
				Color color = m_renderers[i].material.color;
				color.a = Mathf.LerpUnclamped(m_fromAlpha[i], m_toAlpha, t);
				m_renderers[i].material.color = color;
			}
			return;
		}

		Vector3 point = m_points[m_points.Count - 1];
		Vector3 direction = Vector3.zero;
		float along = m_pathLength * t;
		for (int i = 1; i < m_points.Count; i++) {
			float segment = Vector3.Distance(m_points[i - 1], m_points[i]);
			direction = m_points[i] - m_points[i - 1];
			if (along <= segment || i == m_points.Count - 1) {
				point = segment > 0f ? Vector3.LerpUnclamped(m_points[i - 1], m_points[i], along / segment) : m_points[i];
				break;
			}
			along -= segment;
		}
		transform.position = point;
		if (m_args.Contains("orienttopath") && (bool)m_args["orienttopath"] && direction != Vector3.zero) {
			transform.rotation = Quaternion.LookRotation(m_reverse ? -direction : direction);
		}
	}
}
