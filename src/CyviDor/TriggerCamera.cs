/*
 * Runs scripted camera actions (a move along a path, a shake, a blur) for scene trigger points,
 * and runs path-only moves for callers that pass path data directly. The singleton keeps one
 * reusable runner per action kind in m_threadMap. A trigger prepares every runner whose kind is
 * flagged on the point, then starts them. Each runner issues one step at a time to the host camera
 * with moveNext as the completion callback, until it runs out of steps and calls stop, which
 * reports to onThreadComplete. Per-trigger bookkeeping sits in m_pointStateMap, keyed by the point
 * or path object; a point trigger finishes only once the Move, Shake and Blur flags have all been
 * collected there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class TriggerCamera
	{
		/// <summary>
		/// Bookkeeping record for one running trigger, stored in m_pointStateMap. For a point,
		/// state starts with the flags of the action kinds that did not start, and onThreadComplete
		/// ORs in each finished runner's kind. For a path run, state stays None and only param and
		/// callback are used.
		/// </summary>
		public class PointCacheData
		{
			public SceneConfigEnums.CameraActionType state;

			public object param;

			/// <summary>
			/// Called with the point (null for path runs), the caller's param and the success flag
			/// of the runner that finished last.
			/// </summary>
			public UIStatic.UIDelegate<SceneCameraTriggerPoint, object, bool> callback;

			public PointCacheData(SceneConfigEnums.CameraActionType vState = SceneConfigEnums.CameraActionType.None, object vParam = null, UIStatic.UIDelegate<SceneCameraTriggerPoint, object, bool> vCallback = null)
			{
				this.state = vState;
				this.param = vParam;
				this.callback = vCallback;
			}
		}

		/// <summary>
		/// Holds the four easing methods for one path step: position, rotation, offset and FOV. The
		/// parameterless constructor leaves all four Linear and is used for the pause, return and
		/// fallback smooth-entry steps. completeAtOnce overwrites these objects in place.
		/// </summary>
		public class UITweenerMethod4
		{
			public UITweener.Method positionMethod = UITweener.Method.Linear;

			public UITweener.Method rotationMethod = UITweener.Method.Linear;

			public UITweener.Method offsetMethod = UITweener.Method.Linear;

			public UITweener.Method fovMethod = UITweener.Method.Linear;

			public UITweenerMethod4()
			{
			}

			public UITweenerMethod4(UITweener.Method pMethod, UITweener.Method rMethod, UITweener.Method oMethod, UITweener.Method fMethod)
			{
				this.positionMethod = pMethod;
				this.rotationMethod = rMethod;
				this.offsetMethod = oMethod;
				this.fovMethod = fMethod;
			}
		}

		/// <summary>
		/// Base for the action runners. They are step sequencers driven by camera callbacks, not OS
		/// threads. The call order is preapre, then start; subclasses override startNext to issue
		/// the step at m_pathMoveIndex, and the camera calls moveNext when that step ends. stop is
		/// guarded by m_executing, so notify fires at most once per start.
		/// </summary>
		public class TriggerCameraThread
		{
			/// <summary>
			/// Action-kind flag that onThreadComplete ORs into PointCacheData.state when this
			/// runner finishes.
			/// </summary>
			public SceneConfigEnums.CameraActionType m_state = SceneConfigEnums.CameraActionType.None;

			/// <summary>
			/// Null while a path-data run is prepared; onThreadComplete uses that to choose its
			/// path branch. stop does not clear it, so the addTo* methods pair it with m_executing
			/// when they test whether a point is still running.
			/// </summary>
			public SceneCameraTriggerPoint m_currentPoint;

			public bool m_currentLockPlayerControl;

			public bool m_currentEndLockPlayerControl;

			public bool m_currentIgnoreRoleDistance;

			public bool m_currentIgnoreCameraLimitRegion;

			/// <summary>
			/// Assigned by TriggerCamera before preapre is called; every step and the completion
			/// logic act on this camera.
			/// </summary>
			public HostCameraBase m_hostCamera;

			public UIStatic.UIDelegate<TriggerCamera.TriggerCameraThread, bool> m_callback;

			/// <summary>
			/// Index into the step lists of the step now running; moveNext increments it and
			/// startNext ends the run once it reaches the list count.
			/// </summary>
			public int m_pathMoveIndex;

			public bool m_executing;

			public TriggerCameraThread(SceneConfigEnums.CameraActionType state, UIStatic.UIDelegate<TriggerCamera.TriggerCameraThread, bool> callback)
			{
				this.m_state = state;
				this.m_callback = callback;
			}

			public virtual void preapre(SceneCameraTriggerPoint point, GameObject target)
			{
				this.m_currentPoint = point;
			}

			public virtual void skip()
			{
			}

			public virtual void start()
			{
				this.m_executing = true;
				this.m_pathMoveIndex = 0;
			}

			/// <summary>
			/// With completeFirst set, the subclass end state is applied before the owner is
			/// notified, so the callback sees the final camera. A runner that is not executing
			/// returns at once, which makes stopAll harmless on idle runners.
			/// </summary>
			public virtual void stop(bool success, bool completeFirst)
			{
				if (!this.m_executing)
				{
					return;
				}
				this.m_executing = false;
				if (completeFirst)
				{
					this.complete();
				}
				this.notify(success);
			}

			/// <summary>
			/// Passed to the host camera as the end-of-step callback; each call advances exactly
			/// one step and issues it.
			/// </summary>
			protected void moveNext()
			{
				this.m_pathMoveIndex++;
				this.startNext();
			}

			protected virtual void startNext()
			{
			}

			protected virtual void complete()
			{
			}

			public virtual void completeAtOnce()
			{
			}

			protected void notify(bool success)
			{
				if (this.m_callback != null)
				{
					this.m_callback(this, success);
				}
			}
		}

		/// <summary>
		/// Plays a camera path as a series of steps. m_path, m_times and m_methods are parallel
		/// lists read at m_pathMoveIndex; the getters fall back to 0 and Linear when an index is
		/// out of range. Marker points (target change, pause, return to player) are inserted by
		/// preapre and fillPath. startNext recognises them with Equals and handles them specially
		/// instead of moving to their values.
		/// </summary>
		public class TriggerCameraMoveThread : TriggerCamera.TriggerCameraThread
		{
			public List<ISceneCameraPoint> m_path = new List<ISceneCameraPoint>();

			public List<float> m_times = new List<float>();

			public List<TriggerCamera.UITweenerMethod4> m_methods = new List<TriggerCamera.UITweenerMethod4>();

			public SceneConfigEnums.CameraLockType m_currentEndLock;

			public bool m_currentEndIgnoreRegion;

			public bool m_currentSmoothly;

			public float m_currentEndPause;

			public bool m_currentFollowPlayer;

			public bool m_currentAudioFollowPlayer;

			public int m_currentMovePriority;

			public GameObject m_currentTarget;

			public SceneCameraTriggerPathData m_currentPath;

			public SceneConfigEnums.CameraTriggerState m_currentEndState;

			/// <summary>
			/// Camera FOV, position and rotation captured in start; the return step moves back to
			/// them when it neither resets nor follows the player.
			/// </summary>
			public float m_moveFOVCache;

			public Vector3 m_movePositionCache = Vector3.zero;

			public Vector3 m_moveRotationCache = Vector3.zero;

			/// <summary>
			/// Marker for the return-to-player step, which fillPath appends when the end state is
			/// Reset.
			/// </summary>
			private SceneCameraPointData m_hostCameraData;

			/// <summary>
			/// Marker compared in startNext for a follow-return step; a zero time resets the
			/// camera, otherwise the step follows the player.
			/// </summary>
			private SceneCameraPointData m_hostFollowCameraData;

			/// <summary>
			/// Marker for the end-pause step, which fillPath appends when endPause is above zero.
			/// </summary>
			private SceneCameraPointData m_pauseCameraData;

			/// <summary>
			/// Marker inserted at index 0 for a smooth run with a replace target; startNext fills
			/// its values from the target before moving to it.
			/// </summary>
			private SceneCameraPointData m_targetChangeCameraData;

			/// <summary>
			/// Set by completeAtOnce so that any step started afterwards is cut short at once with
			/// skipMove.
			/// </summary>
			private bool m_skipNow;

			public IPlayer m_host;

			public TriggerCameraMoveThread(UIStatic.UIDelegate<TriggerCamera.TriggerCameraThread, bool> callback) : base(SceneConfigEnums.CameraActionType.Move, callback)
			{
			}

			/// <summary>
			/// Copies the point's settings, drops any replace target left by a previous run, then
			/// builds the step lists with fillPath. For a smooth run with a target, the
			/// target-change marker goes to the front of m_path only. The smooth time that fillPath
			/// already put at m_times[0] then belongs to that marker, and the first path point
			/// takes source time 0.
			/// </summary>
			public override void preapre(SceneCameraTriggerPoint point, GameObject target)
			{
				base.preapre(point, target);
				this.m_currentPath = null;
				this.m_currentEndState = this.m_currentPoint.endCameraState;
				this.m_currentLockPlayerControl = this.m_currentPoint.lockPlayerControl;
				this.m_currentEndLockPlayerControl = this.m_currentPoint.endLockPlayerControl;
				this.m_currentIgnoreRoleDistance = this.m_currentPoint.ignoreRoleDistance;
				this.m_currentIgnoreCameraLimitRegion = this.m_currentPoint.ignoreCameraLimitRegion;
				this.m_currentEndIgnoreRegion = this.m_currentPoint.endIgnoreRegionCheck;
				this.m_currentEndLock = point.cameraEndLock;
				this.m_currentSmoothly = point.smoothly;
				this.m_currentEndPause = point.endPause;
				this.m_currentFollowPlayer = point.followPlayer;
				this.m_currentAudioFollowPlayer = point.audioFollowPlayer;
				this.m_currentMovePriority = point.movePriority;
				// The camera still follows the old replace target; it is cleared here so the new
				// run starts without it.
				if (this.m_currentTarget != null)
				{
					this.m_hostCamera.setReplaceTarget(null);
					this.m_hostCamera.setReplaceTargetHeight(0f);
					this.m_currentTarget = null;
				}
				this.m_currentTarget = target;
				// The backToPlayer argument is true only for the Reset end state, which appends
				// the return-to-player step.
				this.fillPath(point.path, point.reverse, this.m_currentEndState == SceneConfigEnums.CameraTriggerState.Reset, this.m_currentEndPause, this.m_currentSmoothly, point.time, point.followPlayer);
				if (this.m_currentSmoothly && this.m_currentTarget != null)
				{
					if (this.m_targetChangeCameraData == null)
					{
						this.m_targetChangeCameraData = new SceneCameraPointData();
					}
					this.m_path.Insert(0, this.m_targetChangeCameraData);
				}
			}

			/// <summary>
			/// Path-data variant of the point preapre. It takes every setting as an argument and
			/// sets m_currentPoint to null so completion goes through the path branch of
			/// onThreadComplete. It looks up the host camera and player itself. For a smooth run
			/// with a target it inserts the smooth time and methods again, so both the marker and
			/// the first point get the smooth time. It always returns true.
			/// </summary>
			public bool preapre(SceneCameraTriggerPathData path, GameObject replaceTarget, float defaultTime, SceneConfigEnums.CameraLockType endCameraLock, SceneConfigEnums.CameraTriggerState endCameraState, bool smoothly, float endPauseTime, bool followPlayer, bool lockPlayerControl, bool endLockPlayerControl, bool endIgnoreRegion, bool ignoreRoleDistance, bool ignoreCameraLimitRetion, bool reverse = false, int movePriority = 0)
			{
				this.m_currentPath = path;
				this.m_currentPoint = null;
				this.m_currentEndState = endCameraState;
				this.m_currentLockPlayerControl = lockPlayerControl;
				this.m_currentEndLockPlayerControl = endLockPlayerControl;
				this.m_currentIgnoreRoleDistance = ignoreRoleDistance;
				this.m_currentIgnoreCameraLimitRegion = ignoreCameraLimitRetion;
				this.m_currentEndIgnoreRegion = endIgnoreRegion;
				this.m_currentEndLock = endCameraLock;
				this.m_currentSmoothly = smoothly;
				this.m_currentEndPause = endPauseTime;
				this.m_currentFollowPlayer = followPlayer;
				this.m_currentAudioFollowPlayer = false;
				this.m_currentMovePriority = movePriority;
				// This replaces the camera that addToThread assigned just before, using the same
				// lookup.
				this.m_hostCamera = TriggerCamera.instance.getFirstAvailableCamera();
				this.m_host = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
				if (this.m_currentTarget != null)
				{
					this.m_hostCamera.setReplaceTarget(null);
					this.m_hostCamera.setReplaceTargetHeight(0f);
					this.m_currentTarget = null;
				}
				this.m_currentTarget = replaceTarget;
				this.fillPath(path, reverse, this.m_currentEndState == SceneConfigEnums.CameraTriggerState.Reset, this.m_currentEndPause, this.m_currentSmoothly, defaultTime, followPlayer);
				if (this.m_currentSmoothly && this.m_currentTarget != null)
				{
					if (this.m_targetChangeCameraData == null)
					{
						this.m_targetChangeCameraData = new SceneCameraPointData();
					}
					this.m_path.Insert(0, this.m_targetChangeCameraData);
					this.m_times.Insert(0, path.getSmoothTime());
					this.m_methods.Insert(0, new TriggerCamera.UITweenerMethod4(path.getSmoothPositionMethod(), path.getSmoothRotationMethod(), path.getSmoothOffsetMethod(), path.getSmoothFOVMethod()));
				}
				return true;
			}

			/// <summary>
			/// Brings the camera straight to the end result without animating. For any end state
			/// but Reset, the last path entry is applied directly. For Reset, following, locking
			/// and the replace target are cleared and the camera is reset. It neither stops nor
			/// notifies; the caller finishes the trigger itself.
			/// </summary>
			public override void skip()
			{
				this.m_skipNow = false;
				if (this.m_currentEndState != SceneConfigEnums.CameraTriggerState.Reset)
				{
					if (this.m_path.Count > 0)
					{
						this.m_path[this.m_path.Count - 1].applyTo(this.m_hostCamera);
					}
				}
				else if (this.m_hostCamera != null)
				{
					this.m_hostCamera.stopFollow();
					this.m_hostCamera.lockCameraType = SceneConfigEnums.CameraLockType.None;
					this.m_hostCamera.setReplaceTarget(null);
					this.m_hostCamera.setReplaceTargetHeight(0f);
					this.m_hostCamera.resetCamera();
				}
				base.skip();
			}

			/// <summary>
			/// When checkMoveCompleted finds nothing to animate, stop runs complete and notifies at
			/// once, inside start. Otherwise the starting camera is cached for a later return. A
			/// non-smooth run then snaps to its first point and removes it, so steps move onward
			/// from there. Example: source points p0, p1, p2 with times t0, t1, t2. The snap lands
			/// on p0, then step 0 moves to p1 in t0 and step 1 to p2 in t1.
			/// </summary>
			public override void start()
			{
				base.start();
				this.m_skipNow = false;
				if (this.checkMoveCompleted(this.m_path))
				{
					this.stop(true, true);
				}
				else
				{
					// The dummy position is locked unless the run follows the player and does not
					// end in Reset.
					this.m_hostCamera.setLockDummyPos(!this.m_currentFollowPlayer || this.m_currentEndState == SceneConfigEnums.CameraTriggerState.Reset, false, false);
					this.m_movePositionCache = this.m_hostCamera.transform.position;
					this.m_moveRotationCache = this.m_hostCamera.transform.eulerAngles;
					this.m_moveFOVCache = this.m_hostCamera.getThisCameraFOV();
					// The snap is skipped when the only step is the Reset return, since that step
					// has to animate back to the player.
					if (!this.m_currentSmoothly && (this.m_path.Count > 1 || this.m_currentEndState != SceneConfigEnums.CameraTriggerState.Reset))
					{
						this.m_path[0].applyTo(this.m_hostCamera);
						this.m_path.RemoveAt(0);
					}
					this.startNext();
				}
			}

			/// <summary>
			/// The replace target is released before base.stop, so complete() and the owner
			/// callback see the camera without it. This runs even when the runner is idle.
			/// </summary>
			public override void stop(bool success, bool completeFirst)
			{
				this.m_skipNow = false;
				if (this.m_currentTarget != null)
				{
					this.m_hostCamera.setReplaceTarget(null);
					this.m_hostCamera.setReplaceTargetHeight(0f);
					this.m_currentTarget = null;
				}
				base.stop(success, completeFirst);
			}

			/// <summary>
			/// Issues the step at m_pathMoveIndex and picks its behaviour from the kind of point.
			/// The previous path entry supplies the right Bezier handle and the current point its
			/// left handle; step 0 has no predecessor and so gets no right handle. A point already
			/// snapped and removed by start does not count as a predecessor.
			/// </summary>
			protected override void startNext()
			{
				base.startNext();
				if (this.m_pathMoveIndex >= this.m_path.Count)
				{
					this.stop(true, true);
				}
				else
				{
					bool isStarted = true;
					float moveTime = this.getMoveTime(this.m_pathMoveIndex);
					ISceneCameraPoint rightHandlePoint;
					if (this.m_pathMoveIndex >= 1 && this.m_pathMoveIndex < this.m_path.Count)
					{
						ISceneCameraPoint sceneCameraPoint = this.m_path[this.m_pathMoveIndex - 1];
						rightHandlePoint = sceneCameraPoint;
					}
					else
					{
						rightHandlePoint = null;
					}
					ISceneCameraPoint currentPoint = this.m_path[this.m_pathMoveIndex];
					// The lock is cleared for every step so the camera can move; complete restores
					// the configured end lock.
					this.m_hostCamera.lockCameraType = SceneConfigEnums.CameraLockType.None;
					UITweener.Method positionMethod = this.getPositionMethod(this.m_pathMoveIndex);
					UITweener.Method rotationMethod = this.getRotationMethod(this.m_pathMoveIndex);
					UITweener.Method offsetMethod = this.getOffsetMethod(this.m_pathMoveIndex);
					UITweener.Method fovMethod = this.getFOVMethod(this.m_pathMoveIndex);
					// Target-change step. The marker's values are first computed from the replace
					// target. A zero time applies them at once and never starts a move, so the
					// recursion below advances; otherwise the camera animates to them. In both
					// cases the target becomes the replace target.
					if (currentPoint.Equals(this.m_targetChangeCameraData))
					{
						this.m_hostCamera.calculateCameraProperties(this.m_currentTarget, this.m_targetChangeCameraData);
						if (moveTime <= 0f)
						{
							isStarted = false;
							if (this.m_currentTarget != null)
							{
								this.m_hostCamera.setReplaceTarget(this.m_currentTarget);
								this.m_hostCamera.setReplaceTargetHeight(0f);
							}
							this.m_targetChangeCameraData.applyTo(this.m_hostCamera);
						}
						else
						{
							isStarted = this.m_hostCamera.startMoveTo(currentPoint.hasCameraPosition(), currentPoint.hasCameraRotation(), currentPoint.hasCameraFOV(), currentPoint.getCameraPosition(), currentPoint.getCameraRotation(), currentPoint.getCameraFOV(), (rightHandlePoint != null) ? rightHandlePoint.hasRightHandle() : false, (rightHandlePoint != null) ? rightHandlePoint.getRightHandle() : Vector3.zero, currentPoint.hasLeftHandle(), currentPoint.getLeftHandle(), positionMethod, rotationMethod, fovMethod, moveTime, new EventDelegate.Callback(this.moveNext), this.m_currentMovePriority, false);
							if (this.m_currentTarget != null)
							{
								this.m_hostCamera.setReplaceTarget(this.m_currentTarget);
								this.m_hostCamera.setReplaceTargetHeight(0f);
							}
						}
					}
					else if (currentPoint.Equals(this.m_pauseCameraData))
					{
						// Pause step: it waits for m_currentEndPause, not the list time, before
						// moveNext advances.
						isStarted = this.m_hostCamera.startFollow(positionMethod, rotationMethod, offsetMethod, fovMethod, this.m_currentEndPause, false, new EventDelegate.Callback(this.moveNext), this.m_currentMovePriority, true);
					}
					else if (currentPoint.Equals(this.m_hostCameraData))
					{
						// Return step. A zero time resets the camera at once. A Reset end or a
						// follow-player run follows the player over moveTime. Any other run moves
						// back to the position, rotation and FOV cached in start.
						if (moveTime <= 0f)
						{
							isStarted = false;
							this.m_hostCamera.resetCamera();
						}
						else if (this.m_currentEndState == SceneConfigEnums.CameraTriggerState.Reset || this.m_currentFollowPlayer)
						{
							isStarted = this.m_hostCamera.startFollow(positionMethod, rotationMethod, offsetMethod, fovMethod, moveTime, true, new EventDelegate.Callback(this.moveNext), this.m_currentMovePriority, false);
						}
						else
						{
							isStarted = this.m_hostCamera.startMoveTo(true, true, true, this.m_movePositionCache, this.m_moveRotationCache, this.m_moveFOVCache, (rightHandlePoint != null) ? rightHandlePoint.hasRightHandle() : false, (rightHandlePoint != null) ? rightHandlePoint.getRightHandle() : Vector3.zero, currentPoint.hasLeftHandle(), currentPoint.getLeftHandle(), positionMethod, rotationMethod, fovMethod, moveTime, new EventDelegate.Callback(this.moveNext), this.m_currentMovePriority, false);
						}
					}
					else if (currentPoint.Equals(this.m_hostFollowCameraData))
					{
						if (moveTime <= 0f)
						{
							isStarted = false;
							this.m_hostCamera.resetCamera();
						}
						else
						{
							isStarted = this.m_hostCamera.startFollow(positionMethod, rotationMethod, offsetMethod, fovMethod, moveTime, true, new EventDelegate.Callback(this.moveNext), this.m_currentMovePriority, false);
						}
					}
					else if (this.m_currentFollowPlayer)
					{
						// While the run follows the player, an ordinary point sets rotation,
						// distance, offset and FOV relative to the player instead of a world
						// position.
						isStarted = this.m_hostCamera.startFollow(currentPoint.hasCameraRotation(), currentPoint.hasCameraDistance(), currentPoint.hasCameraOffset(), currentPoint.hasCameraFOV(), currentPoint.getCameraRotation(), currentPoint.getCameraDistance(), currentPoint.getCameraOffset(), currentPoint.getCameraFOV(), positionMethod, rotationMethod, offsetMethod, fovMethod, moveTime, false, new EventDelegate.Callback(this.moveNext), this.m_currentMovePriority, false);
					}
					else
					{
						// An ordinary point on a fixed path moves to its world position, rotation
						// and FOV.
						isStarted = this.m_hostCamera.startMoveTo(currentPoint.hasCameraPosition(), currentPoint.hasCameraRotation(), currentPoint.hasCameraFOV(), currentPoint.getCameraPosition(), currentPoint.getCameraRotation(), currentPoint.getCameraFOV(), (rightHandlePoint != null) ? rightHandlePoint.hasRightHandle() : false, (rightHandlePoint != null) ? rightHandlePoint.getRightHandle() : Vector3.zero, currentPoint.hasLeftHandle(), currentPoint.getLeftHandle(), positionMethod, rotationMethod, fovMethod, moveTime, new EventDelegate.Callback(this.moveNext), this.m_currentMovePriority, false);
					}
					// A false isStarted means nothing was started and no callback will come, so the
					// next step is advanced at once; recursion continues through zero-time steps.
					if (!isStarted)
					{
						this.moveNext();
					}
					else if (this.m_skipNow)
					{
						this.m_hostCamera.skipMove();
					}
				}
			}

			/// <summary>
			/// A missing time counts as 0, which makes the marker steps in startNext resolve at
			/// once without animating.
			/// </summary>
			protected float getMoveTime(int index)
			{
				if (index < 0 || index >= this.m_times.Count)
				{
					return 0f;
				}
				return this.m_times[index];
			}

			/// <summary>
			/// A step without configured methods eases linearly; the other three getters below fall
			/// back the same way.
			/// </summary>
			protected UITweener.Method getPositionMethod(int index)
			{
				if (index < 0 || index >= this.m_methods.Count)
				{
					return UITweener.Method.Linear;
				}
				return this.m_methods[index].positionMethod;
			}

			protected UITweener.Method getRotationMethod(int index)
			{
				if (index < 0 || index >= this.m_methods.Count)
				{
					return UITweener.Method.Linear;
				}
				return this.m_methods[index].rotationMethod;
			}

			protected UITweener.Method getOffsetMethod(int index)
			{
				if (index < 0 || index >= this.m_methods.Count)
				{
					return UITweener.Method.Linear;
				}
				return this.m_methods[index].offsetMethod;
			}

			protected UITweener.Method getFOVMethod(int index)
			{
				if (index < 0 || index >= this.m_methods.Count)
				{
					return UITweener.Method.Linear;
				}
				return this.m_methods[index].fovMethod;
			}

			/// <summary>
			/// Applies the end state once the path has finished. Reset resets the camera.
			/// ReplaceAll copies distance, offset and FOV from the last path entry, and it and
			/// ReplaceRotation both copy rotation, each only where that entry has the value. The
			/// configured end lock is set last, after the per-step clearing in startNext.
			/// </summary>
			protected override void complete()
			{
				base.complete();
				this.m_hostCamera.setIgnoreRegions(this.m_currentEndIgnoreRegion);
				if (this.m_currentEndState == SceneConfigEnums.CameraTriggerState.Reset)
				{
					this.m_hostCamera.resetCamera();
				}
				else if (this.m_currentEndState == SceneConfigEnums.CameraTriggerState.ReplaceAll || this.m_currentEndState == SceneConfigEnums.CameraTriggerState.ReplaceRotation)
				{
					if (this.m_path.Count > 0)
					{
						ISceneCameraPoint sceneCameraPoint = this.m_path[this.m_path.Count - 1];
						if (this.m_currentEndState == SceneConfigEnums.CameraTriggerState.ReplaceAll)
						{
							if (sceneCameraPoint.hasCameraDistance())
							{
								this.m_hostCamera.setCurrentDistance(sceneCameraPoint.getCameraDistance());
							}
							if (sceneCameraPoint.hasCameraOffset())
							{
								this.m_hostCamera.setCurrentOffset(sceneCameraPoint.getCameraOffset());
							}
							if (sceneCameraPoint.hasCameraFOV())
							{
								this.m_hostCamera.setCurrentFOV(sceneCameraPoint.getCameraFOV());
							}
						}
						if (sceneCameraPoint.hasCameraRotation())
						{
							this.m_hostCamera.setCurrentRotation(sceneCameraPoint.getCameraRotation());
						}
					}
				}
				this.m_hostCamera.lockCameraType = this.m_currentEndLock;
			}

			/// <summary>
			/// Rebuilds the three parallel lists from the source path, then appends the pause and
			/// return steps and prepends the smooth entry. With reverse, source indexes are read
			/// backwards and each point keeps its own time and methods. Example: three points give
			/// p2, p1, p0 with t2, t1, t0.
			/// </summary>
			protected void fillPath(ISceneCameraTriggerPath srcPath, bool reverse, bool backToPlayer, float endPause, bool smoothly, float time, bool followPlayer)
			{
				this.m_path.Clear();
				this.m_times.Clear();
				this.m_methods.Clear();
				if (srcPath != null)
				{
					int pathCount = srcPath.getPathCount();
					if (reverse)
					{
						for (int i = pathCount - 1; i >= 0; i--)
						{
							this.m_path.Add(srcPath.getPathPoint(i));
							this.m_times.Add(srcPath.getTime(i));
							this.m_methods.Add(new TriggerCamera.UITweenerMethod4(srcPath.getPositionMethod(i), srcPath.getRotationMethod(i), srcPath.getOffsetMethod(i), srcPath.getFOVMethod(i)));
						}
					}
					else
					{
						for (int j = 0; j < pathCount; j++)
						{
							this.m_path.Add(srcPath.getPathPoint(j));
							this.m_times.Add(srcPath.getTime(j));
							this.m_methods.Add(new TriggerCamera.UITweenerMethod4(srcPath.getPositionMethod(j), srcPath.getRotationMethod(j), srcPath.getOffsetMethod(j), srcPath.getFOVMethod(j)));
						}
					}
				}
				// The pause step's list time is endPause, but startNext reads m_currentEndPause
				// for the actual wait.
				if (endPause > 0f)
				{
					if (this.m_pauseCameraData == null)
					{
						this.m_pauseCameraData = new SceneCameraPointData();
					}
					this.m_path.Add(this.m_pauseCameraData);
					this.m_times.Add(endPause);
					this.m_methods.Add(new TriggerCamera.UITweenerMethod4());
				}
				// The return time is the caller's time when the source path is empty, otherwise
				// the source's reset time. Without followPlayer it is 0, which makes startNext
				// reset the camera instantly.
				if (backToPlayer)
				{
					if (this.m_hostCameraData == null)
					{
						this.m_hostCameraData = new SceneCameraPointData();
					}
					this.m_path.Add(this.m_hostCameraData);
					if (followPlayer)
					{
						if (srcPath == null || srcPath.getPathCount() <= 0)
						{
							this.m_times.Add(time);
						}
						else
						{
							this.m_times.Add(srcPath.getResetTime());
						}
					}
					else
					{
						this.m_times.Add(0f);
					}
					this.m_methods.Add(new TriggerCamera.UITweenerMethod4());
				}
				// Only a time and a method are inserted, not a point, so every time moves one step
				// later and the move into the first point uses the smooth time. Example: times t0,
				// t1, t2 with smooth time s give s, t0, t1, t2. Then p0 is reached in s and p1 in
				// t0.
				if (smoothly)
				{
					if (srcPath == null || srcPath.getPathCount() <= 0)
					{
						this.m_times.Insert(0, time);
						this.m_methods.Insert(0, new TriggerCamera.UITweenerMethod4());
					}
					else
					{
						this.m_times.Insert(0, srcPath.getSmoothTime());
						this.m_methods.Insert(0, new TriggerCamera.UITweenerMethod4(srcPath.getSmoothPositionMethod(), srcPath.getSmoothRotationMethod(), srcPath.getSmoothOffsetMethod(), srcPath.getSmoothFOVMethod()));
					}
				}
			}

			/// <summary>
			/// Reports true when there is nothing to animate: an empty list, or a single entry that
			/// is not smooth and does not end in Reset. That single entry is applied to the camera
			/// here as a side effect. A smooth single entry also counts as done when it is the
			/// return marker and the camera is already in its default state.
			/// </summary>
			protected bool checkMoveCompleted(List<ISceneCameraPoint> path)
			{
				if (path.Count <= 0)
				{
					return true;
				}
				bool result = false;
				if (path.Count <= 1)
				{
					ISceneCameraPoint sceneCameraPoint = this.m_path[0];
					if (!this.m_currentSmoothly)
					{
						if (this.m_currentEndState != SceneConfigEnums.CameraTriggerState.Reset)
						{
							result = true;
							this.m_path[0].applyTo(this.m_hostCamera);
						}
					}
					else if (sceneCameraPoint.Equals(this.m_hostCameraData) && this.m_hostCamera.isDefaultState())
					{
						result = true;
					}
				}
				return result;
			}

			/// <summary>
			/// Fast-forwards a running path. All times are set to 0 and all methods to Linear,
			/// m_skipNow makes later steps skip at once, and skipMove cuts short the step now
			/// running. Marker steps then resolve immediately because their time is 0.
			/// completeAtOnce does not stop the runner itself; the run ends through the normal step
			/// callbacks.
			/// </summary>
			public override void completeAtOnce()
			{
				base.completeAtOnce();
				this.m_skipNow = true;
				if (this.m_times.Count > 0)
				{
					int count = this.m_times.Count;
					for (int i = 0; i < count; i++)
					{
						this.m_times[i] = 0f;
						if (i < this.m_methods.Count)
						{
							this.m_methods[i].fovMethod = UITweener.Method.Linear;
							this.m_methods[i].offsetMethod = UITweener.Method.Linear;
							this.m_methods[i].positionMethod = UITweener.Method.Linear;
							this.m_methods[i].rotationMethod = UITweener.Method.Linear;
						}
					}
				}
				if (this.m_hostCamera != null)
				{
					this.m_hostCamera.skipMove();
				}
			}
		}

		/// <summary>
		/// Runs shakes at set times. m_shakeTimes holds start times measured from the start of the
		/// run, and m_shakeValues holds each shake's value. m_timeCache tracks how far along the
		/// run is, so each step's delay is its start time minus that position.
		/// </summary>
		public class TriggerCameraShakeThread : TriggerCamera.TriggerCameraThread
		{
			public float m_timeCache;

			public List<float> m_shakeTimes = new List<float>();

			public List<int> m_shakeValues = new List<int>();

			public TriggerCameraShakeThread(UIStatic.UIDelegate<TriggerCamera.TriggerCameraThread, bool> callback) : base(SceneConfigEnums.CameraActionType.Shake, callback)
			{
			}

			protected float getShakeTime(int index)
			{
				if (index < 0 || index >= this.m_shakeTimes.Count)
				{
					return 0f;
				}
				return this.m_shakeTimes[index];
			}

			protected int getShakeValue(int index)
			{
				if (index < 0 || index >= this.m_shakeValues.Count)
				{
					return 0;
				}
				return this.m_shakeValues[index];
			}

			public override void preapre(SceneCameraTriggerPoint point, GameObject target)
			{
				base.preapre(point, target);
				this.fillShakeValues(point.timeList, point.valueList);
			}

			public override void start()
			{
				base.start();
				// Each run measures its start times from zero again.
				this.m_timeCache = 0f;
				this.startNext();
			}

			public override void skip()
			{
				base.skip();
			}

			protected override void startNext()
			{
				base.startNext();
				if (this.m_pathMoveIndex >= this.m_shakeTimes.Count)
				{
					this.stop(true, true);
				}
				else
				{
					float shakeDelay = this.getShakeTime(this.m_pathMoveIndex);
					int shakeValue = this.getShakeValue(this.m_pathMoveIndex);
					shakeDelay -= this.m_timeCache;
					this.m_timeCache += shakeDelay;
					// The value startShake returns is added as well, so the next delay is counted
					// from its end. Example: times 0.5 and 2.0, with startShake returning 1.0 each
					// time. Step 0 waits 0.5 and the position becomes 1.5; step 1 then waits 0.5
					// and the position becomes 3.0.
					this.m_timeCache += this.m_hostCamera.startShake(shakeValue, shakeDelay, new EventDelegate.Callback(this.moveNext));
				}
			}

			/// <summary>
			/// A shake still running when the runner stops is ended here, including on
			/// completeAtOnce and stopAll.
			/// </summary>
			protected override void complete()
			{
				base.complete();
				this.m_hostCamera.stopShake();
			}

			/// <summary>
			/// Both lists must be non-empty or no steps are kept. The step count comes from the
			/// times list, and a missing value reads as 0 through getShakeValue.
			/// </summary>
			protected void fillShakeValues(List<float> timeList, List<int> valueList)
			{
				this.m_shakeTimes.Clear();
				this.m_shakeValues.Clear();
				if (timeList.Count > 0 && valueList.Count > 0)
				{
					this.m_shakeTimes.AddRange(timeList);
					this.m_shakeValues.AddRange(valueList);
				}
			}

			/// <summary>
			/// A shake has nothing to fast-forward, so it stops at once with success; complete()
			/// then ends the shake.
			/// </summary>
			public override void completeAtOnce()
			{
				base.completeAtOnce();
				this.stop(true, true);
			}
		}

		/// <summary>
		/// Runs blur changes at set times. Each entry has a start time measured from the start of
		/// the run, a duration and a value; a value of 0 unblurs, and any other value blurs at
		/// value times 0.001. The step count comes from m_blurDelays, and missing entries read as 0
		/// through the getters.
		/// </summary>
		public class TriggerCameraBlurThread : TriggerCamera.TriggerCameraThread
		{
			public float m_timeCache;

			public List<float> m_blurDelays = new List<float>();

			public List<float> m_blurTimes = new List<float>();

			public List<int> m_blurValues = new List<int>();

			public TriggerCameraBlurThread(UIStatic.UIDelegate<TriggerCamera.TriggerCameraThread, bool> callback) : base(SceneConfigEnums.CameraActionType.Blur, callback)
			{
			}

			protected float getBlurDelay(int index)
			{
				if (index < 0 || index >= this.m_blurDelays.Count)
				{
					return 0f;
				}
				return this.m_blurDelays[index];
			}

			protected float getBlurTime(int index)
			{
				if (index < 0 || index >= this.m_blurTimes.Count)
				{
					return 0f;
				}
				return this.m_blurTimes[index];
			}

			protected int getBlurValue(int index)
			{
				if (index < 0 || index >= this.m_blurValues.Count)
				{
					return 0;
				}
				return this.m_blurValues[index];
			}

			public override void preapre(SceneCameraTriggerPoint point, GameObject target)
			{
				base.preapre(point, target);
				this.fillBlurValues(point.blurDelayList, point.blurTimeList, point.blurValueList);
			}

			public override void start()
			{
				base.start();
				this.m_timeCache = 0f;
				this.startNext();
			}

			/// <summary>
			/// Applies only the last entry, with no delay or duration, so the camera ends in the
			/// final blur state. An entry whose value is 0 unblurs instead.
			/// </summary>
			public override void skip()
			{
				base.skip();
				int lastIndex = this.m_blurDelays.Count - 1;
				if (lastIndex >= 0)
				{
					int blurValue = this.getBlurValue(lastIndex);
					if (blurValue == 0)
					{
						this.m_hostCamera.StartUnblur(0f, 0f, new EventDelegate.Callback(this.moveNext));
					}
					else
					{
						this.m_hostCamera.StartBlur(0f, 0f, (float)blurValue * 0.001f, new EventDelegate.Callback(this.moveNext));
					}
				}
			}

			protected override void startNext()
			{
				base.startNext();
				if (this.m_pathMoveIndex >= this.m_blurDelays.Count)
				{
					this.stop(true, true);
				}
				else
				{
					float blurDelay = this.getBlurDelay(this.m_pathMoveIndex);
					float blurTime = this.getBlurTime(this.m_pathMoveIndex);
					int blurValue = this.getBlurValue(this.m_pathMoveIndex);
					// Delays are turned from start times into waits after the previous blur ended.
					// Example: start times 0 and 3 with durations 1 and 1. Step 0 waits 0 and the
					// position becomes 1; step 1 waits 2 and the position becomes 4.
					blurDelay -= this.m_timeCache;
					this.m_timeCache += blurDelay;
					this.m_timeCache += blurTime;
					if (blurValue == 0)
					{
						this.m_hostCamera.StartUnblur(blurDelay, blurTime, new EventDelegate.Callback(this.moveNext));
					}
					else
					{
						// The value is scaled by 0.001, so 500 passes 0.5 as the blur amount.
						this.m_hostCamera.StartBlur(blurDelay, blurTime, (float)blurValue * 0.001f, new EventDelegate.Callback(this.moveNext));
					}
				}
			}

			protected override void complete()
			{
				base.complete();
			}

			/// <summary>
			/// All three lists must be non-empty or no steps are kept; their lengths are not
			/// checked against each other.
			/// </summary>
			protected void fillBlurValues(List<float> delayList, List<float> timeList, List<int> valueList)
			{
				this.m_blurDelays.Clear();
				this.m_blurTimes.Clear();
				this.m_blurValues.Clear();
				if (delayList.Count > 0 && timeList.Count > 0 && valueList.Count > 0)
				{
					this.m_blurDelays.AddRange(delayList);
					this.m_blurTimes.AddRange(timeList);
					this.m_blurValues.AddRange(valueList);
				}
			}

			/// <summary>
			/// Blur has nothing to fast-forward, so the runner stops at once with success.
			/// </summary>
			public override void completeAtOnce()
			{
				base.completeAtOnce();
				this.stop(true, true);
			}
		}

		/// <summary>
		/// Looked up again on every addToThread; completeTrigger and startTrigger act on whichever
		/// camera was looked up last.
		/// </summary>
		private HostCameraBase m_hostCamera;

		/// <summary>
		/// The local player, refreshed on each addToThread; completeTrigger reports completion for
		/// this player's fighter only when it is set.
		/// </summary>
		private IPlayer m_host;

		/// <summary>
		/// One runner per action kind, created once in the constructor. Only one trigger per kind
		/// can run at a time; a new one stops the runner that is running.
		/// </summary>
		private Dictionary<SceneConfigEnums.CameraActionType, TriggerCamera.TriggerCameraThread> m_threadMap;

		/// <summary>
		/// Keyed by the point or path object of each running trigger; an entry exists from start
		/// until its completion is handled.
		/// </summary>
		private Dictionary<object, TriggerCamera.PointCacheData> m_pointStateMap;

		private static TriggerCamera m_instance = null;

		/// <summary>
		/// Created on first access and shared afterwards.
		/// </summary>
		public static TriggerCamera instance
		{
			get
			{
				if (TriggerCamera.m_instance == null)
				{
					TriggerCamera.m_instance = new TriggerCamera();
				}
				return TriggerCamera.m_instance;
			}
		}

		/// <summary>
		/// Every runner reports its completion to onThreadComplete.
		/// </summary>
		public TriggerCamera()
		{
			this.m_threadMap = new Dictionary<SceneConfigEnums.CameraActionType, TriggerCamera.TriggerCameraThread>();
			this.m_threadMap.Add(SceneConfigEnums.CameraActionType.Move, new TriggerCamera.TriggerCameraMoveThread(new UIStatic.UIDelegate<TriggerCamera.TriggerCameraThread, bool>(this.onThreadComplete)));
			this.m_threadMap.Add(SceneConfigEnums.CameraActionType.Shake, new TriggerCamera.TriggerCameraShakeThread(new UIStatic.UIDelegate<TriggerCamera.TriggerCameraThread, bool>(this.onThreadComplete)));
			this.m_threadMap.Add(SceneConfigEnums.CameraActionType.Blur, new TriggerCamera.TriggerCameraBlurThread(new UIStatic.UIDelegate<TriggerCamera.TriggerCameraThread, bool>(this.onThreadComplete)));
			this.m_pointStateMap = new Dictionary<object, TriggerCamera.PointCacheData>();
		}

		/// <summary>
		/// Each runner is completed and then notified with success false; runners that are not
		/// executing return at once.
		/// </summary>
		public void stopAll()
		{
			TriggerCamera.TriggerCameraThread triggerCameraThread = null;
			triggerCameraThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Move];
			triggerCameraThread.stop(false, true);
			triggerCameraThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Shake];
			triggerCameraThread.stop(false, true);
			triggerCameraThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Blur];
			triggerCameraThread.stop(false, true);
		}

		/// <summary>
		/// For a point, the finished runner's kind is ORed into the cached state. Only when all
		/// three kinds are present is the entry removed, completeTrigger run and the caller's
		/// callback called with this last runner's success. Example: a point with Move and Blur
		/// starts with state Shake. Move ending gives Move and Shake, and Blur ending completes the
		/// set. A runner whose point has no entry is ignored.
		/// </summary>
		protected void onThreadComplete(TriggerCamera.TriggerCameraThread thread, bool success)
		{
			if (thread.m_currentPoint != null)
			{
				TriggerCamera.PointCacheData pointCacheData = null;
				if (this.m_pointStateMap.TryGetValue(thread.m_currentPoint, out pointCacheData))
				{
					pointCacheData = this.m_pointStateMap[thread.m_currentPoint];
					pointCacheData.state |= thread.m_state;
					if ((pointCacheData.state & SceneConfigEnums.CameraActionType.Move) == SceneConfigEnums.CameraActionType.Move && (pointCacheData.state & SceneConfigEnums.CameraActionType.Shake) == SceneConfigEnums.CameraActionType.Shake && (pointCacheData.state & SceneConfigEnums.CameraActionType.Blur) == SceneConfigEnums.CameraActionType.Blur)
					{
						this.m_pointStateMap.Remove(thread.m_currentPoint);
						this.completeTrigger(thread.m_currentPoint, false);
						if (pointCacheData.callback != null)
						{
							pointCacheData.callback(thread.m_currentPoint, pointCacheData.param, success);
						}
					}
				}
			}
			else if (thread is TriggerCamera.TriggerCameraMoveThread)
			{
				TriggerCamera.TriggerCameraMoveThread triggerCameraMoveThread = thread as TriggerCamera.TriggerCameraMoveThread;
				if (triggerCameraMoveThread.m_currentPath != null)
				{
					TriggerCamera.PointCacheData pathCacheData = null;
					if (this.m_pointStateMap.TryGetValue(triggerCameraMoveThread.m_currentPath, out pathCacheData))
					{
						pathCacheData = this.m_pointStateMap[triggerCameraMoveThread.m_currentPath];
						this.m_pointStateMap.Remove(triggerCameraMoveThread.m_currentPath);
						if (pathCacheData.callback != null)
						{
							pathCacheData.callback(thread.m_currentPoint, pathCacheData.param, success);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the main camera's HostCameraBase when it is enabled. A disabled one is still
		/// returned when an enabled SecondPersonCamera sits on the same object. Otherwise the first
		/// enabled HostCameraBase there is returned, and null when there is no main camera or no
		/// component fits.
		/// </summary>
		public HostCameraBase getFirstAvailableCamera()
		{
			if (Camera.main != null)
			{
				HostCameraBase hostCamera = Camera.main.gameObject.GetComponent<HostCameraBase>();
				if (hostCamera != null)
				{
					if (!hostCamera.enabled)
					{
						SecondPersonCamera secondPersonCamera = Camera.main.gameObject.GetComponent<SecondPersonCamera>();
						if (secondPersonCamera != null && secondPersonCamera.enabled)
						{
							return hostCamera;
						}
						HostCameraBase[] components = Camera.main.gameObject.GetComponents<HostCameraBase>();
						for (int i = 0; i < components.Length; i++)
						{
							if (components[i].enabled)
							{
								return components[i];
							}
						}
					}
					else
					{
						return hostCamera;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns false when the point is already running, when no camera is found, when no runner
		/// takes the point, or after a skip; callers use that false to run the callback themselves.
		/// A kind gets its flag preset when the point does not request it or when its runner is
		/// already running this point. Without the preset that kind would never report and the
		/// trigger would never finish.
		/// </summary>
		protected bool addToThread(SceneCameraTriggerPoint point, GameObject target, object param = null, UIStatic.UIDelegate<SceneCameraTriggerPoint, object, bool> callback = null, bool skip = false)
		{
			if (this.m_pointStateMap.ContainsKey(point))
			{
				return false;
			}
			this.m_hostCamera = this.getFirstAvailableCamera();
			if (this.m_hostCamera == null)
			{
				return false;
			}
			this.m_host = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			List<TriggerCamera.TriggerCameraThread> threads = new List<TriggerCamera.TriggerCameraThread>();
			SceneConfigEnums.CameraActionType cameraActionType = SceneConfigEnums.CameraActionType.None;
			// Preparing a kind stops a runner that is busy with another point; that run completes
			// and may finish its own trigger first.
			if (!this.addToMoveThread(threads, point, this.m_hostCamera, this.m_host, target))
			{
				cameraActionType |= SceneConfigEnums.CameraActionType.Move;
			}
			if (!this.addToShakeThread(threads, point, this.m_hostCamera, this.m_host, target))
			{
				cameraActionType |= SceneConfigEnums.CameraActionType.Shake;
			}
			if (!this.addToBlurThread(threads, point, this.m_hostCamera, this.m_host, target))
			{
				cameraActionType |= SceneConfigEnums.CameraActionType.Blur;
			}
			if (threads.Count <= 0)
			{
				return false;
			}
			int count = threads.Count;
			int i = 0;
			// A skipped trigger applies its start and end effects around the runners' skip, with
			// no cache entry and no start UI, and completeTrigger suppresses the end UI.
			if (skip)
			{
				this.startTrigger(point);
				i = 0;
				while (i < count)
				{
					threads[i].skip();
					i++;
				}
				this.completeTrigger(point, true);
				return false;
			}
			// The entry is added before any runner starts, because a move with nothing to animate
			// stops inside start and onThreadComplete needs the entry to exist.
			this.m_pointStateMap.Add(point, new TriggerCamera.PointCacheData(cameraActionType, param, callback));
			this.startTrigger(point);
			i = 0;
			while (i < count)
			{
				threads[i].start();
				i++;
			}
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(point.startUITriggers, point.startUITrigger, null, null, false);
			TriggerManager.instance.processStartTriggerAudio(point);
			return true;
		}

		/// <summary>
		/// Runs only the move runner from path data. It returns false for a null path, for no
		/// camera, or when this same path is already running. A different running move is first
		/// stopped with success and its end state applied. Completion is handled by the path branch
		/// of onThreadComplete.
		/// </summary>
		public bool addToThread(SceneCameraTriggerPathData path, GameObject replaceTarget, float defaultTime, SceneConfigEnums.CameraLockType endCameraLock, SceneConfigEnums.CameraTriggerState endCameraState, bool smoothly, float endPauseTime, bool followPlayer, bool lockPlayerControl, bool endLockPlayerControl, bool endIgnoreRegion, bool ignoreRoleDistance, bool ignoreCameraLimitRegion, bool reverse = false, object param = null, UIStatic.UIDelegate<SceneCameraTriggerPoint, object, bool> callback = null, bool skip = false)
		{
			if (path == null)
			{
				return false;
			}
			this.m_hostCamera = this.getFirstAvailableCamera();
			if (this.m_hostCamera == null)
			{
				return false;
			}
			this.m_host = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			TriggerCamera.TriggerCameraMoveThread triggerCameraMoveThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Move] as TriggerCamera.TriggerCameraMoveThread;
			if (triggerCameraMoveThread.m_currentPath == path && triggerCameraMoveThread.m_executing)
			{
				return false;
			}
			if (triggerCameraMoveThread.m_executing)
			{
				triggerCameraMoveThread.stop(true, true);
			}
			triggerCameraMoveThread.m_hostCamera = this.m_hostCamera;
			triggerCameraMoveThread.preapre(path, replaceTarget, defaultTime, endCameraLock, endCameraState, smoothly, endPauseTime, followPlayer, lockPlayerControl, endLockPlayerControl, endIgnoreRegion, ignoreRoleDistance, ignoreCameraLimitRegion, reverse, 0);
			// Dictionary.Add throws if this path is still cached; a skipped path run removes its
			// entry and runs the callback itself, since it never reaches onThreadComplete.
			this.m_pointStateMap.Add(path, new TriggerCamera.PointCacheData(SceneConfigEnums.CameraActionType.None, param, callback));
			if (skip)
			{
				triggerCameraMoveThread.skip();
				this.m_pointStateMap.Remove(path);
				if (callback != null)
				{
					callback(null, param, true);
				}
			}
			else
			{
				triggerCameraMoveThread.start();
			}
			return true;
		}

		/// <summary>
		/// Returns false both when the point lacks the Move flag and when the move runner is
		/// already running this point; addToThread presets the flag in either case. It also hands
		/// the runner the camera and player before preapre, which reads them.
		/// </summary>
		protected bool addToMoveThread(List<TriggerCamera.TriggerCameraThread> threads, SceneCameraTriggerPoint point, HostCameraBase hostCamera, IPlayer host, GameObject target)
		{
			if ((point.actionTypes & SceneConfigEnums.CameraActionType.Move) != SceneConfigEnums.CameraActionType.Move)
			{
				return false;
			}
			TriggerCamera.TriggerCameraMoveThread triggerCameraMoveThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Move] as TriggerCamera.TriggerCameraMoveThread;
			if (triggerCameraMoveThread.m_currentPoint == point && triggerCameraMoveThread.m_executing)
			{
				return false;
			}
			if (triggerCameraMoveThread.m_executing)
			{
				triggerCameraMoveThread.stop(true, true);
			}
			triggerCameraMoveThread.m_hostCamera = hostCamera;
			triggerCameraMoveThread.m_host = host;
			triggerCameraMoveThread.preapre(point, target);
			threads.Add(triggerCameraMoveThread);
			return true;
		}

		/// <summary>
		/// Same pattern as the move case for the shake runner, which receives no player.
		/// </summary>
		protected bool addToShakeThread(List<TriggerCamera.TriggerCameraThread> threads, SceneCameraTriggerPoint point, HostCameraBase hostCamera, IPlayer host, GameObject target)
		{
			if ((point.actionTypes & SceneConfigEnums.CameraActionType.Shake) != SceneConfigEnums.CameraActionType.Shake)
			{
				return false;
			}
			TriggerCamera.TriggerCameraShakeThread triggerCameraShakeThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Shake] as TriggerCamera.TriggerCameraShakeThread;
			if (triggerCameraShakeThread.m_currentPoint == point && triggerCameraShakeThread.m_executing)
			{
				return false;
			}
			if (triggerCameraShakeThread.m_executing)
			{
				triggerCameraShakeThread.stop(true, true);
			}
			triggerCameraShakeThread.m_hostCamera = hostCamera;
			triggerCameraShakeThread.preapre(point, target);
			threads.Add(triggerCameraShakeThread);
			return true;
		}

		/// <summary>
		/// Same pattern for the blur runner.
		/// </summary>
		protected bool addToBlurThread(List<TriggerCamera.TriggerCameraThread> threads, SceneCameraTriggerPoint point, HostCameraBase hostCamera, IPlayer host, GameObject target)
		{
			if ((point.actionTypes & SceneConfigEnums.CameraActionType.Blur) != SceneConfigEnums.CameraActionType.Blur)
			{
				return false;
			}
			TriggerCamera.TriggerCameraBlurThread triggerCameraBlurThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Blur] as TriggerCamera.TriggerCameraBlurThread;
			if (triggerCameraBlurThread.m_currentPoint == point && triggerCameraBlurThread.m_executing)
			{
				return false;
			}
			if (triggerCameraBlurThread.m_executing)
			{
				triggerCameraBlurThread.stop(true, true);
			}
			triggerCameraBlurThread.m_hostCamera = hostCamera;
			triggerCameraBlurThread.preapre(point, target);
			threads.Add(triggerCameraBlurThread);
			return true;
		}

		/// <summary>
		/// The callback runs at once with success true whenever addToThread returns false, whether
		/// the trigger was rejected, had no actions, or was skipped.
		/// </summary>
		public void trigger(SceneCameraTriggerPoint point, object param = null, UIStatic.UIDelegate<SceneCameraTriggerPoint, object, bool> callback = null, bool skip = false)
		{
			if (!this.addToThread(point, null, param, callback, skip) && callback != null)
			{
				callback(point, param, true);
			}
		}

		/// <summary>
		/// This overload leaves a false result to the caller and does not call the callback for it.
		/// </summary>
		public bool trigger(SceneCameraTriggerPoint point, GameObject replaceTarget, object param = null, UIStatic.UIDelegate<SceneCameraTriggerPoint, object, bool> callback = null, bool skip = false)
		{
			return this.addToThread(point, replaceTarget, param, callback, skip);
		}

		public bool trigger(SceneCameraTriggerPathData path, GameObject replaceTarget, float defaultTime, SceneConfigEnums.CameraLockType endCameraLock, SceneConfigEnums.CameraTriggerState endCameraState, bool smoothly, float endPauseTime, bool followPlayer, bool lockPlayerControl, bool endLockPlayerControl, bool endIgnoreRegion, bool ignoreRoleDistance, bool ignoreCameraLimitRegion, bool reverse = false, object param = null, UIStatic.UIDelegate<SceneCameraTriggerPoint, object, bool> callback = null, bool skip = false)
		{
			return this.addToThread(path, replaceTarget, defaultTime, endCameraLock, endCameraState, smoothly, endPauseTime, followPlayer, lockPlayerControl, endLockPlayerControl, endIgnoreRegion, ignoreRoleDistance, ignoreCameraLimitRegion, reverse, param, callback, skip);
		}

		/// <summary>
		/// Fast-forwards every runner whose current point is this one. Shake and blur stop at once,
		/// and move skips through its remaining steps. Runners that already finished this point
		/// still hold it; for shake and blur, stop then returns early.
		/// </summary>
		public void skip(SceneCameraTriggerPoint point)
		{
			if (point == null)
			{
				return;
			}
			TriggerCamera.TriggerCameraThread triggerCameraThread = null;
			triggerCameraThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Shake];
			if (triggerCameraThread != null && point.Equals(triggerCameraThread.m_currentPoint))
			{
				triggerCameraThread.completeAtOnce();
			}
			triggerCameraThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Blur];
			if (triggerCameraThread != null && point.Equals(triggerCameraThread.m_currentPoint))
			{
				triggerCameraThread.completeAtOnce();
			}
			triggerCameraThread = this.m_threadMap[SceneConfigEnums.CameraActionType.Move];
			if (triggerCameraThread != null && point.Equals(triggerCameraThread.m_currentPoint))
			{
				triggerCameraThread.completeAtOnce();
			}
		}

		/// <summary>
		/// Undoes what startTrigger set and fires the end effects, in order: audio follow and the
		/// dummy lock, player control, the distance and region overrides, completion reports, end
		/// UI unless skipped, the end notification, and end audio. It reads the point's own flags,
		/// not the runner copies.
		/// </summary>
		protected void completeTrigger(SceneCameraTriggerPoint point, bool skip = false)
		{
			if (point == null)
			{
				return;
			}
			HostCameraBase.keepAudioFollowHost = false;
			if (this.m_hostCamera != null)
			{
				this.m_hostCamera.setLockDummyPos(false, true, point.followPlayer || point.endCameraState == SceneConfigEnums.CameraTriggerState.Reset);
			}
			// Player control is called again with the second argument opposite to startTrigger's
			// call; with endLockPlayerControl it is called once more with the end flags.
			if (point.lockPlayerControl)
			{
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(point, true, false, true, false);
				if (point.endLockPlayerControl)
				{
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(point, false, true, true, true);
				}
			}
			else if (point.endLockPlayerControl)
			{
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(point, false, true, true, true);
			}
			if (point.ignoreRoleDistance)
			{
				GameDistanceInfo.m_ignoreDistance = false;
			}
			if (point.ignoreCameraLimitRegion && this.m_hostCamera != null)
			{
				this.m_hostCamera.ignoreJudgeRegion = false;
			}
			if (this.m_host != null)
			{
				ApplicationControllerCenter.getInstance().battleApplicationController().addTriggerActionComplete(this.m_host.getFighter(), point.id);
				// When the point's id finishes no layout goal, the point's name is tried instead.
				if (!ApplicationControllerCenter.getInstance().terrainApplicationController().tryFinishLayoutGoalByTrigger(point.id))
				{
					ApplicationControllerCenter.getInstance().terrainApplicationController().tryFinishLayoutGoalByTrigger(point.getPointName());
				}
			}
			if (!skip)
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(point.endUITriggers, point.endUITrigger, null, null, false);
			}
			if (!string.IsNullOrEmpty(point.endNotification))
			{
				ApplicationFacade.getInstance().SendNotification(point.endNotification);
			}
			TriggerManager.instance.processEndTriggerAudio(point);
		}

		/// <summary>
		/// Sets shared state before the runners start: the dummy lock (Move only), audio follow,
		/// player control, and the static distance and region overrides. m_hostCamera must already
		/// be set, which addToThread guarantees before calling it.
		/// </summary>
		protected void startTrigger(SceneCameraTriggerPoint point)
		{
			if (point == null)
			{
				return;
			}
			if ((point.actionTypes & SceneConfigEnums.CameraActionType.Move) == SceneConfigEnums.CameraActionType.Move)
			{
				// Uses the same lock rule as the move runner's start, so the lock is in place even
				// before that runner begins.
				this.m_hostCamera.setLockDummyPos(!point.followPlayer || point.endCameraState == SceneConfigEnums.CameraTriggerState.Reset, false, false);
			}
			HostCameraBase.keepAudioFollowHost = point.audioFollowPlayer;
			if (point.lockPlayerControl)
			{
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(point, false, false, true, true);
			}
			GameDistanceInfo.m_ignoreDistance = point.ignoreRoleDistance;
			this.m_hostCamera.ignoreJudgeRegion = point.ignoreCameraLimitRegion;
		}
	}
}
