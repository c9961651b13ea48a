/*
 * Drives one buff model in the weapon scene: it runs idle bob and spin tweens on the model, flies
 * the whole object along a curve between a center point and the position recorded in Awake, keeps
 * a liner's start point on the object each frame, and chains the trail and effects into one caller
 * callback. Awake must run before tweenShow or setLinerSlot, because it records the home position
 * and builds this wrapper's own liner materials. Show and hide share the single
 * tweenPositionCurve, so each removes the other's finish handler before adding its own. The
 * callbacks passed to cutLiner and playSuccessEffect each sit in one field, which is cleared
 * before the callback runs.
 */
using UnityEngine;

namespace CyviDor
{
	public class WeaponModelBuffWrapper : MonoBehaviour , global::IDispose
	{
		public bool available = true;
		public GameObject model;
		public Billboard billboard;
		public MeshRenderer meshRender;
		public BoxCollider boxCollider;

		public WeaponModelBuffLiner liner;
		public MeshUILabelWrapper nameLabel;
		public MeshUILabelWrapper lvLabel;
		public Transform linePoint;
		public GameObject glowEffect;
		public SceneEffectObject successEffect;
		public SceneEffectObject completeEffect;
		public GameObject completeTrail;
		/// <summary>
		/// Offsets added to the trail's endpoints to get its curve handles, so a trail from the
		/// origin gets a fromHandle of (0, 1.8, 0) and bows upward.
		/// </summary>
		public Vector3 completeTrailStartHandle = new Vector3(0f , 1.8f , 0f);
		public Vector3 completeTrailEndHandle = new Vector3(0f , 0.8f , 0f);
		public float completeTrailDuration = 0.5f;
		public Material mainLinerMaterial;
		public Material normalLinerMaterial;
		
		public TweenRotation tweenRotation;
		public TweenPosition tweenPosition;
		public TweenPositionCurve tweenPositionCurve;
		
		private Transform m_transform;
		/// <summary>
		/// -1 means no slot has been assigned; setLinerSlot maps 0 to the main material and any
		/// other value to the normal one.
		/// </summary>
		private int m_linerSlot = -1;
		/// <summary>
		/// Gates the per-frame liner follow in Update, and decides whether showLiner and hideLiner
		/// clear the liner first; only setLinerShow changes it.
		/// </summary>
		private bool m_linerShown = false;
		
		public int index;
		
		private global::UIStatic.UIDelegate<WeaponModelBuffWrapper> m_cutCallback;
		private Material m_mainMat;
		private Material m_normalMat;
		private TweenPositionCurve trailTweenCurve;
		private EventDelegate.Callback m_effectCallback;

		
		/// <summary>
		/// Captured once in Awake and used as the landing point of every tweenShow, so moving the
		/// object after Awake does not change where it returns to.
		/// </summary>
		private Vector3 m_originalPos = Vector3.zero;

		/// <summary>
		/// The position is read before any tween is added, so the recorded home is the position the
		/// object had in the scene.
		/// </summary>
		private void Awake() {
			m_transform = transform;
			m_originalPos = m_transform.position;
			initTweenRotation();
			initTweenPosition();
			initTweenPositionCurve();

			// Each wrapper gets its own copies of the two liner materials, so changes to one
			// liner's material do not reach the shared assets; outside play mode both stay null.
			if (Application.isPlaying) {
				m_mainMat = new Material(mainLinerMaterial);
				m_normalMat = new Material(normalLinerMaterial);
			}
		}

		private void Update() {
			if (m_linerShown && liner.visible) {
				// Re-anchors the liner's start to the object's current position every frame, so
				// the line follows the curve tweens while the flag is set and the liner is
				// visible.
				liner.moveFrom(m_transform.position , false , false);
			}
		}

		
		/// <summary>
		/// Returns at once when a tween is already assigned, so a tween set in the inspector keeps
		/// its own settings; otherwise it reuses or adds one on the model, not on this object.
		/// </summary>
		protected void initTweenPosition() {
			if (tweenPosition != null) {
				return;
			}
			
			tweenPosition = model.GetComponent<TweenPosition>();
			if (tweenPosition == null) {
				tweenPosition = model.AddComponent<TweenPosition>();
			}
			
			tweenPosition.from = Vector3.zero;
			tweenPosition.to = new Vector3(0.05f , 0.08f , 0f);
			tweenPosition.duration = 5f;
			// The start delay is drawn from 0 to 0.35 seconds for each wrapper.
			tweenPosition.delay = UtilityFunction.rangeNumber(0f , 0.35f);
			tweenPosition.style = UITweener.Style.PingPong;
			tweenPosition.ignoreTimeScale = true;
			// Left off until onTweenShowComplete plays it, so the model bobs only after it has
			// landed.
			tweenPosition.enabled = false;
		}



		protected void initTweenRotation() {
			if (tweenRotation != null) {
				return;
			}
			
			tweenRotation = model.GetComponent<TweenRotation>();
			if (tweenRotation == null) {
				tweenRotation = model.AddComponent<TweenRotation>();
			}
			
			tweenRotation.from = Vector3.zero;
			// One full turn about Y every 20 seconds, looping, and turned on only by
			// setFocus(true).
			tweenRotation.to = new Vector3(0f , 360f , 0f);
			tweenRotation.duration = 20f;
			tweenRotation.method = UITweener.Method.Linear;
			tweenRotation.style = UITweener.Style.Loop;
			tweenRotation.ignoreTimeScale = true;
			tweenRotation.selfAxis = true;
			tweenRotation.enabled = false;
		}


		
		protected void initTweenPositionCurve() {
			if (tweenPositionCurve != null) {
				return;
			}
			
			// Unlike the idle tweens, this one sits on the wrapper's own object, so it moves the
			// liner origin, labels and model together; the world-space flag matches the world
			// positions that tweenShow and tweenHide pass in.
			tweenPositionCurve = gameObject.GetComponent<TweenPositionCurve>();
			if (tweenPositionCurve == null) {
				tweenPositionCurve = gameObject.AddComponent<TweenPositionCurve>();
			}
			
			tweenPositionCurve.duration = 0.5f;
			tweenPositionCurve.moveByHandle = true;
			tweenPositionCurve.ignoreTimeScale = true;
			tweenPositionCurve.worldSpace = true;
			tweenPositionCurve.enabled = false;
		}
		
		public void show() {
			gameObject.SetActive(true);
			showLiner();
		}
		
		public void hide() {
			gameObject.SetActive(false);
			hideLiner();
		}
		
		public void tweenShow(Vector3 centerPos) {
			gameObject.SetActive(true);

			// Drops a pending hide handler, so a hide that is cut short by this show cannot switch
			// the object off when the shared tween finishes.
			EventDelegate.Remove(tweenPositionCurve.onFinished , onTweenHideComplete);

			// Worked case: center (0,0,0) and home (2,0,0) give distance 2 and direction (2,0,0),
			// so fromHandle = (0+1+1.2, 0, 0) = (2.2,0,0) and toHandle = (2+1-1.2, 0, 0) =
			// (1.8,0,0). Direction is not normalized, so the handle offset grows with the square
			// of the distance.
			var distanceToCenter = Vector3.Distance(centerPos , m_originalPos);
			var direction = m_originalPos - centerPos;
			tweenPositionCurve.from = centerPos;
			tweenPositionCurve.to = m_originalPos;
			tweenPositionCurve.fromHandle = centerPos + new Vector3(distanceToCenter * 0.5f , 0f , 0f) + direction * distanceToCenter * 0.3f;
			tweenPositionCurve.toHandle = m_originalPos + new Vector3(distanceToCenter * 0.5f , 0f , 0f) - direction * distanceToCenter * 0.3f;

			EventDelegate.Add(tweenPositionCurve.onFinished , onTweenShowComplete);

			tweenPositionCurve.ResetToBeginning();
			tweenPositionCurve.PlayForward();
		}
		
		public void tweenHide(Vector3 centerPos) {
			// The liner is hidden at the start of the flight, and showLiner runs again only after
			// a later tweenShow lands.
			hideLiner();

			EventDelegate.Remove(tweenPositionCurve.onFinished , onTweenShowComplete);

			// Starts from wherever the object is now, not from the home position, so a hide that
			// cuts into a show continues from mid-flight; the handles bow toward -X, the opposite
			// of tweenShow.
			var from = m_transform.position;
			var distanceToCenter = Vector3.Distance(centerPos , from);
			var direction = centerPos - from;
			tweenPositionCurve.from = from;
			tweenPositionCurve.to = centerPos;
			tweenPositionCurve.fromHandle = from + new Vector3(-distanceToCenter * 0.5f , 0f , 0f) + direction * distanceToCenter * 0.3f;
			tweenPositionCurve.toHandle = centerPos + new Vector3(-distanceToCenter * 0.5f , 0f , 0f) - direction * distanceToCenter * 0.3f;
			
			EventDelegate.Add(tweenPositionCurve.onFinished , onTweenHideComplete);
			
			tweenPositionCurve.ResetToBeginning();
			tweenPositionCurve.PlayForward();
		}

		protected void onTweenShowComplete() {
			// Removes itself, so the handler fires once for each tweenShow.
			EventDelegate.Remove(tweenPositionCurve.onFinished , onTweenShowComplete);

			showLiner();

			tweenPosition.PlayForward();
		}

		protected void onTweenHideComplete() {
			EventDelegate.Remove(tweenPositionCurve.onFinished , onTweenHideComplete);
			// Deactivates the object only when the hide flight ends, so it stays visible while it
			// flies to the center.
			gameObject.SetActive(false);
		}

		public Vector3 getLinerPoint() {
			if (linePoint != null) {
				return linePoint.transform.position;
			}
			else {
				// With no linePoint assigned, the liner attaches at this object's own position.
				return transform.position;
			}
		}

		/// <summary>
		/// When the flag is off the liner is cleared before it is shown; when the flag is on, its
		/// current content is kept.
		/// </summary>
		public void showLiner() {
			if (!m_linerShown) {
				liner.clear();
			}

			liner.show();
		}

		public void hideLiner() {
			if (!m_linerShown) {
				liner.clear();
			}

			liner.hide();
		}

		/// <summary>
		/// A second call before the animation ends replaces the stored callback, so only the latest
		/// caller is notified.
		/// </summary>
		public void cutLiner(UIStatic.UIDelegate<WeaponModelBuffWrapper> callback) {
			m_cutCallback = callback;
			liner.startAnimation(onLinerAnimationComplete);
		}

		protected void onLinerAnimationComplete() {
			if (m_cutCallback != null) {
				// The field is copied and cleared before the call, so the callback can safely call
				// cutLiner again, and a second completion does nothing.
				var callback = m_cutCallback;
				m_cutCallback = null;
				callback(this);
			}
		}

		/// <summary>
		/// Only records the flag; it does not show or hide the liner, which callers must do with
		/// showLiner or hideLiner.
		/// </summary>
		public void setLinerShow(bool value) {
			if (m_linerShown == value) {
				return;
			}

			m_linerShown = value;
		}

		public bool isLinerShown() {
			return m_linerShown;
		}

		public void setLinerSlot(int value) {
			m_linerSlot = value;
			if (m_linerSlot == 0) {
				liner.setMaterial(m_mainMat);
			}
			else {
				liner.setMaterial(m_normalMat);
			}
		}

		public int getLinerSlot() {
			return m_linerSlot;
		}
		
		/// <summary>
		/// While focused, the billboard is locked to Y and the model spins; on unfocus, the spin
		/// stops and the model's local rotation goes back to zero, so it does not stay at a random
		/// angle.
		/// </summary>
		public void setFocus(bool value) {
			if (value) {
				billboard.lockDirection = BillboardLockDirection.Y;
				tweenRotation.enabled = true;
				tweenRotation.PlayForward();
			}
			else {
				tweenRotation.enabled = false;
				model.transform.localEulerAngles = Vector3.zero;
				billboard.lockDirection = BillboardLockDirection.None;
			}
		}

		/// <summary>
		/// Returns early when nothing changes, so the shader is not reassigned; since available
		/// starts true, a first call with true does nothing.
		/// </summary>
		public void setAvailable(bool value) {
			if (available == value) {
				return;
			}

			available = value;

			if (available) {
				meshRender.material.shader = Shader.Find("TrueOne/BufferShader");
				if (glowEffect != null) {
					glowEffect.SetActive(true);
				}
			}
			else {
				meshRender.material.shader = Shader.Find("Custom/Buff Disable");
				meshRender.material.SetColor("_Color" , Color.black);
				if (glowEffect != null) {
					glowEffect.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Success path: trail, then completeEffect, then successEffect, then the callback. Failure
		/// path: trail, then completeEffect, then the callback. Any effect that is not assigned is
		/// skipped, and the next step runs at once.
		/// </summary>
		public void playSuccessEffect(Vector3 from , bool success , EventDelegate.Callback callback) {
			m_effectCallback = callback;
			playSuccessTrail(from , transform.position);

			if (completeEffect != null) {
				if (success) {
					completeEffect.play(onCompleteEffectComplete , 0f);
				}
				else {
					completeEffect.play(onSuccessEffectAllComplete , 0f);
				}
			}
			else {
				if (success) {
					onCompleteEffectComplete(null);
				}
				else {
					onSuccessEffectAllComplete(null);
				}
			}
		}

		protected void playSuccessTrail(Vector3 from , Vector3 to) {
			if (completeTrail != null) {
				// Any trail flight still running is stopped before the trail is moved to the new
				// start.
				if (trailTweenCurve != null) {
					trailTweenCurve.enabled = false;
				}
				
				// Deactivating before the move and reactivating after places the trail at the
				// start point before it turns back on.
				completeTrail.SetActive(false);
				completeTrail.transform.position = from;
				completeTrail.SetActive(true);
				
				if (trailTweenCurve == null) {
					trailTweenCurve = completeTrail.gameObject.GetComponent<TweenPositionCurve>();
				}
				
				// Settings, including the duration, are applied only when the component is added;
				// a tween already on the trail keeps its own settings.
				if (trailTweenCurve == null) {
					trailTweenCurve = completeTrail.gameObject.AddComponent<TweenPositionCurve>();
					trailTweenCurve.ignoreTimeScale = true;
					trailTweenCurve.worldSpace = true;
					trailTweenCurve.moveByHandle = true;
					trailTweenCurve.duration = completeTrailDuration;
				}

				trailTweenCurve.from = from;
				trailTweenCurve.to = to;
				trailTweenCurve.fromHandle = from + completeTrailStartHandle;
				trailTweenCurve.toHandle = to + completeTrailEndHandle;
				
				trailTweenCurve.ResetToBeginning();
				trailTweenCurve.PlayForward();
			}
		}

		protected void onCompleteEffectComplete(SceneEffectObject effect) {
			if (successEffect != null) {
				successEffect.play(onSuccessEffectAllComplete , 0f);
			}
			else {
				onSuccessEffectAllComplete(null);
			}
		}

		protected void onSuccessEffectAllComplete(SceneEffectObject effect) {
			if (m_effectCallback != null) {
				var callback = m_effectCallback;
				m_effectCallback = null;
				callback();
			}
		}

		/// <summary>
		/// Stops each tween and drops its reference, then disposes the liner and both labels
		/// through UIWrapperHelper; the wrapper must not be shown or tweened afterwards.
		/// </summary>
		public void dispose(bool destroy) {
			if (tweenRotation != null) {
				tweenRotation.enabled = false;
				tweenRotation = null;
			}
			
			if (tweenPosition != null) {
				tweenPosition.enabled = false;
				tweenPosition = null;
			}
			
			if (tweenPositionCurve != null) {
				tweenPositionCurve.enabled = false;
				tweenPositionCurve = null;
			}

			billboard = null;
			meshRender = null;
			UIWrapperHelper.instance.dispose(liner , false , destroy , true);
			liner = null;
			UIWrapperHelper.instance.dispose(nameLabel , false , destroy , true);
			nameLabel = null;
			UIWrapperHelper.instance.dispose(lvLabel , false , destroy , true);
			lvLabel = null;
		}
	}
}
