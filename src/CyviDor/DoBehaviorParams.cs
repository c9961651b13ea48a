/*
 * Holds the settings and the per-run state for one scripted behaviour that moves through start,
 * doing, end and cancel phases. Public settings move between instances through assign, and reset
 * puts them back to defaults. Neither assign nor reset touches the private runtime fields, which
 * change only through their get and set pairs. The class never moves its own state forward. The
 * only time-driven logic is updateAnimationTime, which counts down by whatever delta it is given.
 */
using UnityEngine;
using System.Collections.Generic;


namespace CyviDor {
	/// <summary>
	/// Scripted behaviour parameters with start, doing, end and cancel phases. The phase data is
	/// copied by assign, while the runtime state is kept apart in private fields.
	/// </summary>
	public class DoBehaviorParams : BaseParamsObject{
		/// <summary>
		/// Set true by assign and false by reset, so a caller can tell whether the object holds
		/// assigned data. A newly constructed object starts false.
		/// </summary>
		public bool used = false;
		public int behaviorId = 0;
		public float behaviorTime = 0f;
		/// <summary>
		/// Starts null after construction and becomes an empty list only after reset, while
		/// behaviorTimes stays null after reset, so readers of either list must handle null.
		/// </summary>
		public List<int> behaviorIds;
		public List<float> behaviorTimes = null;
		public bool loop = false;
		/// <summary>
		/// reset puts id and both skill indexes back to -1 but the behavior ids to 0.
		/// </summary>
		public int id = -1;
		public int triggerSrc = -1;
		/// <summary>
		/// Runtime value: assign and reset leave it as it is, so a reused object keeps the last
		/// cancel time until setCancelTime is called.
		/// </summary>
		private float m_cancelTime = 0f;
		public float startDelay = 0f;
		public float endDelay = 0f;
		public SceneActionTriggerPoint point = null;
		public SceneActionTriggerConfig config = null;
		
		public bool startMove = false;
		public Vector3 startPosition = Vector3.zero;
		public Vector3 startMovePosition = Vector3.zero;
		public AnimationCurve startMoveHorizonCurve;
		public AnimationCurve startMoveVerticalCurve;
		public bool locateStartPosition = false;
		public Vector3 realStartPosition = Vector3.zero;
		/// <summary>
		/// Stays None until setOldFace is called, and it survives assign and reset like the other
		/// private fields.
		/// </summary>
		private SceneConfigEnums.RoleFace m_oldFace = SceneConfigEnums.RoleFace.None;
		public bool startChangeFace = false;
		public float startFace = 0;
		public float doingPauseTime = 0f;
		
		public bool endMove = false;
		public Vector3 endPosition = Vector3.zero;
		public Vector3 endMovePosition = Vector3.zero;
		public AnimationCurve endMoveHorizonCurve;
		public AnimationCurve endMoveVerticalCurve;
		public float endPauseTime = 0f;
		public bool locateEndPosition = false;
		public Vector3 realEndPosition = Vector3.zero;
		public bool endChangeFace = false;
		public float endFace = 0;

		public bool cancelMove = false;
		public AnimationCurve cancelMoveHorizonCurve;
		public AnimationCurve cancelMoveVerticalCurve;
		public float cancelPauseTime = 0f;
		public List<Vector3> movePath = null;
		public List<float> moveTimes = null;
		
		public int originBehavior = 0;
		public SceneConfigEnums.TriggerSkillType startSkillType = SceneConfigEnums.TriggerSkillType.None;
		public int startSkillIndex = -1;
		public int startBehavior = 0;
		public bool reverseStartBehavior = false;
		public SceneConfigEnums.TriggerSkillType endSkillType = SceneConfigEnums.TriggerSkillType.None;
		public int endSkillIndex = -1;
		public int endBehavior = 0;
		public bool reverseEndBehavior = false;

		private int m_animationId = -1;
		private float m_animationTime = 0f;
		private bool m_hasAnimationTime = false;
		
		/// <summary>
		/// The members are grouped by phase, but this class checks no order between them. setState
		/// accepts any value, so a caller can jump from any member to any other.
		/// </summary>
		public enum DoBehaviorState {
			None,
			StartTransit,
			StartReady,
			Start,

			IngPause,
			IngReady,
			Ing,
			Pause,

			EndPause,
			EndReady,
			End,
			
			FinishReady,
			Finish,
			
			CancelPause,
			CancelReady,
			Cancel,
			CancelEnd
		}
		
		/// <summary>
		/// Starts at None, the first member, because the field has no initializer, and only
		/// setState changes it.
		/// </summary>
		private DoBehaviorState m_state;
		private Vector3 m_startRolePosition = Vector3.zero;
		private float m_pauseTime = 0f;
		private float m_transitTime = 0f;
		private float m_transitDuration = 0f;
		private float m_endTime = 0f;
		
		/// <summary>
		/// Survives assign and reset, so a reused object keeps a true value until
		/// setFinishEventDone(false) is called.
		/// </summary>
		private bool m_finisheEventDone = false;
		
		
		public DoBehaviorParams()	{
		}
		
		/// <summary>
		/// Lists and curves are shared by reference, not copied, so a later change to the source
		/// shows up here too.
		/// </summary>
		public void assign(DoBehaviorParams obj) {
			behaviorId = obj.behaviorId;
			behaviorTime = obj.behaviorTime;
			behaviorIds = obj.behaviorIds;
			behaviorTimes = obj.behaviorTimes;
			loop = obj.loop;
			id = obj.id;
			triggerSrc = obj.triggerSrc;
			startDelay = obj.startDelay;
			endDelay = obj.endDelay;
			point = obj.point;
			config = obj.config;
			
			startMove = obj.startMove;
			startPosition = obj.startPosition;
			startMovePosition = obj.startMovePosition;
			startMoveHorizonCurve = obj.startMoveHorizonCurve;
			startMoveVerticalCurve = obj.startMoveVerticalCurve;
			locateStartPosition = obj.locateStartPosition;
			realStartPosition = obj.realStartPosition;
			startChangeFace = obj.startChangeFace;
			startFace = obj.startFace;
			doingPauseTime = obj.doingPauseTime;
			
			endMove = obj.endMove;
			endPosition = obj.endPosition;
			endMovePosition = obj.endMovePosition;
			endMoveHorizonCurve = obj.endMoveHorizonCurve;
			endMoveVerticalCurve = obj.endMoveVerticalCurve;
			endPauseTime = obj.endPauseTime;
			locateEndPosition = obj.locateEndPosition;
			startSkillType = obj.startSkillType;
			startSkillIndex = obj.startSkillIndex;
			startBehavior = obj.startBehavior;
			reverseStartBehavior = obj.reverseStartBehavior;
			realEndPosition = obj.realEndPosition;
			endChangeFace = obj.endChangeFace;
			endFace = obj.endFace;

			cancelMove = obj.cancelMove;
			cancelMoveHorizonCurve = obj.cancelMoveHorizonCurve;
			cancelMoveVerticalCurve = obj.cancelMoveVerticalCurve;
			cancelPauseTime = obj.cancelPauseTime;
			realStartPosition = obj.realStartPosition;
			endSkillType = obj.endSkillType;
			endSkillIndex = obj.endSkillIndex;
			endBehavior = obj.endBehavior;
			reverseEndBehavior = obj.reverseEndBehavior;
			movePath = obj.movePath;
			moveTimes = obj.moveTimes;
			userObject = obj.userObject;
			
			// used is set only after every field has been copied.
			used = true;
		}
		
		/// <summary>
		/// A fresh behaviorIds list is created, so no list is shared with params assigned earlier.
		/// </summary>
		public void reset() {
			base.reset();
			
			behaviorId = 0;
			behaviorTime = 0f;
			behaviorIds = new List<int>();
			behaviorTimes = null;
			loop = false;
			id = -1;
			startDelay = 0f;
			endDelay = 0f;
			point = null;
			config = null;
			
			startMove = false;
			startPosition = Vector3.zero;
			startMovePosition = Vector3.zero;
			// Fresh curves are created so no curve is shared with params assigned earlier.
			startMoveHorizonCurve = new AnimationCurve();
			startMoveVerticalCurve = new AnimationCurve();
			locateStartPosition = false;
			realStartPosition = Vector3.zero;
			startChangeFace = false;
			startFace = 0;
			doingPauseTime = 0f;
			
			endMove = false;
			endPosition = Vector3.zero;
			endMovePosition = Vector3.zero;
			endMoveHorizonCurve = new AnimationCurve();
			endMoveVerticalCurve = new AnimationCurve();
			endPauseTime = 0f;
			locateEndPosition = false;
			realEndPosition = Vector3.zero;
			endChangeFace = false;
			endFace = 0;

			cancelMove = false;
			cancelMoveHorizonCurve = new AnimationCurve();
			cancelMoveVerticalCurve = new AnimationCurve();
			cancelPauseTime = 0f;
			startSkillType = SceneConfigEnums.TriggerSkillType.None;
			startSkillIndex = -1;
			startBehavior = 0;
			realStartPosition = Vector3.zero;
			endSkillType = SceneConfigEnums.TriggerSkillType.None;
			endSkillIndex = -1;
			endBehavior = 0;
			// Only the end reverse flag is cleared here; the start reverse flag keeps whatever
			// value it had.
			reverseEndBehavior = false;
			movePath = null;
			moveTimes = null;
			used = false;
			userObject = null;
		}

		public void setState(DoBehaviorState value) {
			m_state = value;
		}
		public DoBehaviorState getState() {
			return m_state;
		}

		public void setCancelTime(float value) {
			m_cancelTime = value;
		}
		public float getCancelTime() {
			return m_cancelTime;
		}

		public void setOldFace(SceneConfigEnums.RoleFace face) {
			m_oldFace = face;
		}
		public SceneConfigEnums.RoleFace getOldFace() {
			return m_oldFace;
		}

		public void setStartRolePosition(Vector3 value) {
			m_startRolePosition = value;
		}
		public Vector3 getStartRolePosition() {
			return m_startRolePosition;
		}

		public void setPauseTime(float value) {
			m_pauseTime = value;
		}
		public float getPauseTime() {
			return m_pauseTime;
		}

		public void setTransitTime(float value) {
			m_transitTime = value;
		}
		public float getTransitTime() {
			return m_transitTime;
		}

		public void setTransitDuration(float value) {
			m_transitDuration = value;
		}
		public float getTransitDuration() {
			return m_transitDuration;
		}

		public void setEndTime(float value) {
			m_endTime = value;
		}
		public float getEndTime() {
			return m_endTime;
		}

		/// <summary>
		/// Arms a countdown: updateAnimationTime returns true once the value reaches zero, and
		/// false while nothing is armed.
		/// </summary>
		public void setAnimationTime(int id, float value) {
			m_hasAnimationTime = true;
			m_animationId = id;
			m_animationTime = value;
		}
		/// <summary>
		/// After this call updateAnimationTime returns false on every call and getAnimationId
		/// returns -1, until setAnimationTime arms a new countdown.
		/// </summary>
		public void resetAnimationTime () {
			m_hasAnimationTime = false;
			m_animationId = -1;
			m_animationTime = 0;
		}
		/// <summary>
		/// Returns the id from the last setAnimationTime, even after the countdown has reached
		/// zero. It returns -1 before any set and after resetAnimationTime.
		/// </summary>
		public int getAnimationId () {
			return m_animationId;
		}
		/// <summary>
		/// The remaining time keeps falling after it passes zero, so once this returns true it
		/// returns true on every later call. For example, armed with 0.5 and stepped by 0.2 it
		/// gives false at 0.3, false at 0.1, then true at -0.1 and after.
		/// </summary>
		public bool updateAnimationTime(float deltaTime) {
			if (m_hasAnimationTime) {
				m_animationTime -= deltaTime;
				if (m_animationTime <= 0) {
					return true;
				}
			}
			return false;
		}

		public void setFinishEventDone(bool value) {
			m_finisheEventDone = value;
		}
		public bool getFinishEventDone() {
			return m_finisheEventDone;
		}
	}
}
