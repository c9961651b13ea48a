/*
 * Turns, moves and scales an object to follow a camera: the bound camera if one is set, otherwise
 * Camera.main. Instances that follow the main camera sit in a static family list, which they join
 * in Start or setBindCam and leave in OnDestroy or when bound to another camera.
 * updateLookAtFamilyRotation drives every member through updateWith in one pass. updateWith
 * applies rotation, then full-screen placement when fullScreen is set, then distance scaling when
 * needScale is set. Removals requested during that pass are queued and applied once it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class LookAtCamera : MonoBehaviour
{
	public bool lockRotationX	= false;
	public bool lockRotationY	= false;
	public bool lockRotationZ	= false;
	public bool billboard3D		= false;

	public bool needScale		= false;
	public bool fullScreen		= false;

	// v1.9.8 scaleRate/scaleDistance low-limit(x) & uplimit(y)
	public Vector2 scaleRate		= Vector2.one;
	public Vector2 scaleDistance	= Vector2.one;

	public float fullScreenDistance	= 50.0f;

	private Camera m_bindCam		= null;

	private bool m_useBindScreenSize		= false;
	private Vector2 m_bindScreenSize		= Vector2.zero;

	// v2.1.6
	private static List<LookAtCamera> m_lookAtFamily	= new List<LookAtCamera> ();
	/// <summary>
	/// Holds removals requested while the family is being iterated, so the list is not changed
	/// inside the loop.
	/// </summary>
	private static List<LookAtCamera> m_lookAtRemoves	= new List<LookAtCamera> ();
	private static bool m_lookAtExecuting		= false;

	/// <summary>
	/// These counts are adjusted from the needScale and fullScreen flags as they read when an
	/// instance is added or removed.
	/// </summary>
	private static int m_needScaleCount			= 0;	// all self-needscale yes-count
	private static int m_needFullScreenCount	= 0;	// all self-needfullscreen yes-count

	public static void addToLookAtFamily (LookAtCamera lac)
	{
		// The Contains check keeps an instance from being listed or counted twice.
		if (!m_lookAtFamily.Contains (lac)) {

			if (lac.needScale) {
				++ m_needScaleCount;
			}

			if (lac.fullScreen) {
				++ m_needFullScreenCount;
			}

			m_lookAtFamily.Add (lac);
		}
	}

	public static void removeFromLookAtFamily (LookAtCamera lac)
	{
		if (m_lookAtExecuting) {

			// v2.0.1 avoid staff-recursion
			if (!m_lookAtRemoves.Contains (lac)) {
				m_lookAtRemoves.Add (lac);
			}

		} else {
			
			if (m_lookAtFamily.Contains (lac)) {

				if (lac.needScale) {
					-- m_needScaleCount;
				}

				if (lac.fullScreen) {
					-- m_needFullScreenCount;
				}

				m_lookAtFamily.Remove (lac);
			}
		}
	}

	public static void updateLookAtFamilyRotation (Vector3 vRotation, Vector3 vLastPosition, Vector3 vPosition, float vFOV)
	{
		m_lookAtExecuting = true;

		if (m_lookAtFamily.Count > 0) {

			// The count is read once, so an instance added during the pass is first updated on the
			// next call.
			int arrayCount = m_lookAtFamily.Count;

			for (int i = 0; i < arrayCount; ++ i) {
				m_lookAtFamily [i].updateWith (vRotation, vLastPosition, vPosition, vFOV);
			}
		}

		m_lookAtExecuting = false;

		if (m_lookAtRemoves.Count > 0) {

			int arrCount = m_lookAtRemoves.Count;

			for (int i = 0; i < arrCount; ++ i) {
				// m_lookAtExecuting is false again at this point, so each queued removal takes the
				// direct path and is not queued again.
				removeFromLookAtFamily (m_lookAtRemoves [i]);
			}

			m_lookAtRemoves.Clear ();
		}
	}

	public static int getLookAtFamilyScaleCount ()
	{
		return m_needScaleCount;
	}

	public static int getLookAtFamilyFullScreenCount ()
	{
		return m_needFullScreenCount;
	}

	public void setBindCam (Camera cam, bool updateAtOnce = true)
	{
		m_bindCam = cam;

		// A camera other than Camera.main takes the instance out of the shared pass, because
		// updateSelf then reads that camera directly. Null or the main camera puts the instance
		// back into the pass.
		if (m_bindCam != null) {

			if (m_bindCam != Camera.main) {
				removeFromLookAtFamily (this);
			} else {
				addToLookAtFamily (this);
			}

		} else {
			addToLookAtFamily (this);
		}

		if (updateAtOnce) {
			updateSelf ();
		}
	}

	public void setBindScreenSize (Vector2 size)
	{
		m_useBindScreenSize = true;
		m_bindScreenSize	= size;
	}

	public void updateSelf (){

		// v1.9.4
		if (m_bindCam != null) {
			// The current and last positions are the same camera position here, so updateScaleWith
			// sees a difference of zero.
			updateWith (m_bindCam.transform.localEulerAngles, m_bindCam.transform.position, m_bindCam.transform.position, m_bindCam.fieldOfView);

		// v2.1.6
		} else if (Camera.main != null) {
			updateWith (Camera.main.transform.localEulerAngles, Camera.main.transform.position, Camera.main.transform.position, Camera.main.fieldOfView);
		}
	}

	private void Start ()
	{
		if (m_bindCam == null) {
			// v2.1.6
			addToLookAtFamily (this);
		}
	}

	private void OnDestroy ()
	{
		removeFromLookAtFamily (this);

		// v1.9.6 fix auto lose
		m_bindCam = null;
	}

	public void updateWith (Vector3 vRotation, Vector3 vLastPosition, Vector3 vPosition, float vFOV)
	{
		updateRotationWith (vRotation);

		if (fullScreen) {

			if (m_bindCam != null) {
				updateFullScreen (vPosition, vFOV, m_bindCam.transform.forward);
			} else {
				updateFullScreen (vPosition, vFOV, Camera.main.transform.forward);
			}
		}

		if (needScale) {
			updateScaleWith (vLastPosition, vPosition);
		}
	}

	public void OnEnable ()
	{
		if (m_bindCam != null) {

			updateRotationWith (m_bindCam.transform.eulerAngles);

			if (fullScreen) {
				updateFullScreen (m_bindCam.transform.position, m_bindCam.fieldOfView, m_bindCam.transform.forward);
			}
		
		} else if (Camera.main != null) {

			updateRotationWith (Camera.main.transform.eulerAngles);

			if (fullScreen) {
				updateFullScreen (Camera.main.transform.position, Camera.main.fieldOfView, Camera.main.transform.forward);
			}
		}
	}

	/// <summary>
	/// Updates the rotation with.
	/// </summary>
	public void updateRotationWith (Vector3 vRotation)
	{
		// Billboard mode saves the current angles, looks at the camera, then copies the new angle
		// only on unlocked axes, so locked axes keep their value from before LookAt.
		if (billboard3D) {

			vRotation = transform.eulerAngles;

			// v2.1.6
			if (m_bindCam != null) {
				transform.LookAt (m_bindCam.transform);
			} else {
				transform.LookAt (Camera.main.transform);
			}

			Vector3 vNewR = transform.eulerAngles;

			if (!lockRotationX) {
				vRotation.x = vNewR.x;
			}

			if (!lockRotationY) {
				vRotation.y = vNewR.y;
			}

			if (!lockRotationZ) {
				vRotation.z = vNewR.z;
			}

			transform.eulerAngles = vRotation;

		} else {

			// Plain mode copies the camera's rotation, except that locked axes keep the object's
			// own current angle.
			Vector3 vIr = transform.eulerAngles;

			if (lockRotationX || lockRotationY || lockRotationZ) {

				if (lockRotationX) {
					vRotation.x = vIr.x;
				}

				if (lockRotationY) {
					vRotation.y = vIr.y;
				}

				if (lockRotationZ) {
					vRotation.z = vIr.z;
				}
			}

			transform.eulerAngles = vRotation;
		}
	}

	// New: v1.9.8 interpolate-scale
	protected void updateScaleWith (Vector3 vLastPosition, Vector3 vPosition)
	{
		// Only the z difference between the two positions drives the scale. For example, with
		// scaleDistance (0,10) and scaleRate (1,2), a difference of 5 interpolates to 1.5, a
		// difference below 0 gives 1, and one above 10 gives 2.
		float angle = vPosition.z - vLastPosition.z;
		float scale = 0f;

		// v1.9.8
		if (this.scaleDistance.x == this.scaleDistance.y) {
			// Equal limits act as a single threshold, which also keeps the interpolation below
			// from dividing by zero.
			scale = (angle > scaleDistance.y) ? this.scaleRate.y : this.scaleRate.x;
		} else if (angle < scaleDistance.x) {
			scale = this.scaleRate.x;
		} else if (angle > scaleDistance.y) {
			scale = this.scaleRate.y;
		} else {
			// interpolate the scale-value
			scale = scaleRate.x + (angle - scaleDistance.x) / (scaleDistance.y - scaleDistance.x) * (scaleRate.y - scaleRate.x);
		}

		transform.localScale = new Vector3 (scale, scale, scale);
	}

	protected void updateFullScreen (Vector3 camPos, float camFOV, Vector3 camForward)
	{
		Vector3 vD	= camForward * fullScreenDistance;
		Vector3 vP	= camPos + vD;
		transform.position = vP;

		// This is half the visible height at fullScreenDistance, and x and y scale are set to the
		// full view size, rounded up. For example, FOV 60 and distance 50 give about 28.87, so y
		// becomes 58 and, at a 16:9 rate, x becomes 103.
		float vH	= Mathf.Tan (camFOV * 0.5f * Mathf.Deg2Rad);
		float vVH	= vH * fullScreenDistance;

		float rate	= 0f;

		// The width-to-height rate comes from setBindScreenSize when it has been called, otherwise
		// from the UI controller's protected size.
		if (m_useBindScreenSize) {
			rate	= m_bindScreenSize.x / m_bindScreenSize.y;
		} else {
			rate	= (float)TrueUIControllerCenter.instance.getUIProtectedWidth () / (float)TrueUIControllerCenter.instance.getUIProtectedHeight ();
		}

		Vector3 vSc	= transform.localScale;
		vSc.x		= Mathf.CeilToInt (vVH * 2f * rate);
		vSc.y		= Mathf.CeilToInt (vVH * 2f);
		transform.localScale = vSc;
	}
}
