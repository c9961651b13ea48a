/*
 * Covers the player sprite's animation-end and pause checks, grounding and placement, teardown,
 * weapon mesh swapping, temporary rigidbodies and gravity decisions. setInitPosition can snap a
 * position onto the ground, then resets the pending move offset and the last position, and tells
 * the agent, the follow listener and the host tracker. A weapon swap takes its source object from
 * the CombinSkinnedMesh store, the weapon cache or the loader. When the object must load
 * asynchronously, the request is queued, and setWeaponModels applies the results only if the batch
 * id still matches m_asyncAvatarIdCounter and the sprite is not disposed. pause and isPauseBreak
 * share m_fPauseFrame, and updateMove uses up m_nextMoveOffset once per call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public partial class SPlayerSprite : IPlayerScriptEventListener, ISceneTriggerAreaEventListener, IPlayerSprite, IActivityVisualController
	{
		/// <summary>
		/// Maps the action id to a behavior name through PlayerBehaviorDefine, then asks the
		/// script. It returns false when no script is attached.
		/// </summary>
		public bool hasAnimation(int behaviorId)
		{
			if (m_playerScript != null)
			{
				string behaviorNameByActionID = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(behaviorId);
				return m_playerScript.hasAnimation(behaviorNameByActionID);
			}
			return false;
		}

		protected bool isAnimationEnd()
		{
			// A missing object or missing animation counts as finished, so callers that wait for
			// the end do not stall.
			if (null == m_playerObject || !m_playerScript.hasAnimation())
			{
				return true;
			}
			// In sync-frame mode the script's own end test decides.
			if (isSyncFrame())
			{
				return m_playerScript.isAnimationEnd();
			}
			// Reverse playback runs from normalized time 1 down to 0, so it is unfinished while
			// time is above 0. Forward playback is unfinished while time is below 1. For example,
			// forward at 0.6 returns false, and a clip that is no longer playing returns true
			// whatever its time.
			if (m_reverse)
			{
				if (m_playerScript.getAnimationIsPlaying(m_sCurrentBehavior) && m_playerScript.getAnimationNormalizedTime(m_sCurrentBehavior) > 0)
				{
					return false;
				}
			}
			else if (m_playerScript.getAnimationIsPlaying(m_sCurrentBehavior) && m_playerScript.getAnimationNormalizedTime(m_sCurrentBehavior) < 1)
			{
				return false;
			}
			return true;
		}

		public bool isGrounded()
		{
			// Roles that always ignore gravity report grounded whatever m_hitGround holds.
			if (m_dataMediator != null && m_dataMediator.getAlwaysIgnoreGravity())
			{
				return true;
			}
			return m_hitGround;
		}

		public void setOnGround()
		{
			m_hitGround = true;
		}

		/// <summary>
		/// Does nothing without a player object. With keepOnGround, the ray starts half a unit
		/// above the position and reaches 10 units down on the hit layers. For example, y=5 with
		/// ground at y=1 starts the ray at 5.5, and it hits after 4.5 units.
		/// </summary>
		public void setInitPosition(Vector3 position, bool keepOnGround = false)
		{
			if (null != m_playerObject)
			{
				m_hitGround = true;
				GameFunction.filterPositionInSyncMode(ref position);
				RaycastHit hitInfo;
				if (keepOnGround && !m_playerScript.igoreGround && Physics.Raycast(position + new Vector3(0f, 0.5f, 0f), Vector3.down, out hitInfo, 10f, getHitLayers()))
				{
					position = hitInfo.point;
					// The snapped hit point is a new value, so it is filtered again.
					GameFunction.filterPositionInSyncMode(ref position);
				}
				// Drops any pending displacement so the next updateMove does not push the sprite
				// away from the new spot.
				m_nextMoveOffset = Vector3.zero;
				m_initPosition = position;
				m_playerTransform.position = position;
				// m_lastPosition is set before updateHostPosition runs, so the border check
				// compares against the new spot and not the place before the jump.
				m_lastPosition = position;
				if (m_gameAgent != null)
				{
					m_gameAgent.updatePosition(position, false);
				}
				if (m_followListener != null)
				{
					m_followListener.onPositionChangedDirectly(this, position);
				}
				updateHostPosition();
				m_bPositionInitialized = true;
			}
		}

		public Vector3 getInitPosition()
		{
			return m_initPosition;
		}

		public void onAutoMoveEnd()
		{
			if (m_funMoveEnd != null)
			{
				// Reads the destination from m_moveparam only when a callback is set, so the move
				// parameters must still be present at that point. They are cleared afterwards in
				// either case.
				m_funMoveEnd(bSuccess: true, m_moveparam.destPoint());
			}
			m_moveparam = null;
		}

		public void onAutoMoveFailed()
		{
			if (m_funMoveEnd != null)
			{
				// On failure the callback gets the current transform position instead of the
				// destination.
				m_funMoveEnd(bSuccess: false, m_playerTransform.position);
			}
			m_moveparam = null;
		}

		public void pause(float pauseTime = 0f, bool bLastAttackPause = false, bool bSoundExtension = false)
		{
			if (null != m_playerScript)
			{
				// Saves the frame and the clip time, then freezes the current behavior by setting
				// its speed to 0.
				m_fPauseFrame = GlobalTimer.frameCount;
				m_fPauseTime = m_playerScript.getAnimationTime(m_sCurrentBehavior);
				m_playerScript.setAnimationSpeed(m_sCurrentBehavior, 0f);
				m_playerScript.setPauseBreak(param: true);
				pauseAudioEffects(pauseTime, bLastAttackPause, bSoundExtension);
			}
		}

		public void resume()
		{
			// Restores the stored speed. A time of -1 and a frame of 0 mark the sprite as not
			// paused, and events held during the pause then run.
			m_playerScript.setAnimationSpeed(m_sCurrentBehavior, m_fAnimationSpeed);
			m_fPauseTime = -1f;
			m_fPauseFrame = 0;
			m_playerScript.setPauseBreak(param: false);
			m_playerScript.executePauseEvents();
			resumeAudioEffects();
		}

		/// <summary>
		/// A frame of 0 means no pause. The first check after pause sees a positive frame, negates
		/// it and still returns false, and later checks return true until resume resets the frame.
		/// For example, a pause at frame 120 turns into -120 on the first check.
		/// </summary>
		protected bool isPauseBreak()
		{
			if (m_fPauseFrame != 0)
			{
				if (m_fPauseFrame < 0)
				{
					return true;
				}
				m_fPauseFrame = -m_fPauseFrame;
			}
			return false;
		}

		private void pauseAudioEffects(float pauseTime, bool bLastAttackPause, bool bSoundExtension)
		{
			float frameDelta = 0f;
			float pitchScale = 1f;
			int count = m_lActionAudios.Count;
			for (int i = 0; i < count; i++)
			{
				// Only existing sources that allow pausing are touched.
				if (m_lActionAudios[i].m_source != null && m_lActionAudios[i].getCanBePause())
				{
					if (!bSoundExtension)
					{
						m_lActionAudios[i].pauseSelf();
						continue;
					}
					// With sound extension the sound is slowed instead of stopped: pitch = dt /
					// (dt + pauseTime). For example, dt 0.02 and pauseTime 0.08 give 0.2, and a
					// pauseTime of 0 keeps pitch at 1.
					frameDelta = GlobalTimer.deltaTime;
					pitchScale = frameDelta / (frameDelta + pauseTime);
					m_lActionAudios[i].setPitchSelf(pitchScale);
				}
			}
		}

		private void resumeAudioEffects()
		{
			int count = m_lActionAudios.Count;
			for (int i = 0; i < count; i++)
			{
				if (m_lActionAudios[i].m_source != null && m_lActionAudios[i].getCanBePause())
				{
					// Both the resume and the pitch reset run, which covers paused sources and
					// slowed ones alike.
					m_lActionAudios[i].resumeSelf();
					m_lActionAudios[i].setPitchSelf(1f);
				}
			}
		}

		public void resumeEffect()
		{
			if (m_playerScript != null)
			{
				m_playerScript.resumeEffect();
			}
		}

		public Vector3 getHitPoint()
		{
			if (m_playerScript != null)
			{
				return m_playerScript.getHitPoint();
			}
			return Vector3.zero;
		}

		public void clearForReuse()
		{
			// Clears the disposed flag and per-use state so the sprite can be used again; the
			// objects it holds are left alone.
			m_bDisposed = false;
			resetShowTime();
			releaseAudioEffects();
			releaseEffectResource();
			m_animationBehaviorData = null;
			m_animationBehaviorMap = null;
			m_animationBehaviorDataLoop = 0;
			m_asDummy = false;
			m_asDummyLockController = false;
		}

		public void release(bool recycle = false)
		{
			// Setting the disposed flag makes setWeaponModels discard weapon loads that finish
			// later.
			m_bDisposed = true;
			resetShowTime();
			// The listener must be removed here, while m_playerScript is still reachable, because
			// the script is cleared a few steps later.
			if (m_playerScript != null && m_playerScript.npcArea != null)
			{
				m_playerScript.npcArea.removeListener(this);
			}
			m_followListener = null;
			m_pControllerEventListener = null;
			m_vehicle = null;
			if (recycle)
			{
				releaseEffectResource();
				if (m_playerScript != null)
				{
					m_playerScript.release();
				}
			}
			m_playerScript = null;
			m_playerTransform = null;
			m_gameAgent = null;
			m_ignoreGravityOnMove = false;
			m_allowThroughCollide = false;
			m_allowThroughCollideSides = false;
			if (recycle)
			{
				// When recycling, the model goes back to the pool under m_nModle and its string
				// form, instead of being destroyed.
				if (m_playerObject != null)
				{
					ApplicationControllerCenter.getInstance().playerApplicationController().unuseModelObject(m_nModle, m_nModle.ToString(), m_playerObject);
				}
			}
			else
			{
				if (m_dicBodyEffects.Count > 0)
				{
					// Without recycling, body effects are destroyed at once and the player object
					// is destroyed through Unity's deferred Destroy.
					foreach (GameObject value in m_dicBodyEffects.Values)
					{
						UnityEngine.Object.DestroyImmediate(value);
					}
				}
				m_dicBodyEffects.Clear();
				UnityEngine.Object.Destroy(m_playerObject);
			}
			m_playerObject = null;
			releaseAudioEffects();
			if (m_soundLoc != null)
			{
				m_soundLoc.dispose();
			}
			m_soundLoc = null;
			dicActionLeftEffects.Clear();
			dicActionRightEffects.Clear();
			if (m_clickAgent != null)
			{
				m_clickAgent.dispose();
			}
			m_clickAgent = null;
			if (m_collisionAgent != null)
			{
				m_collisionAgent.dispose();
			}
			m_collisionAgent = null;
			m_asyncAvatarDatas = null;
			// Resetting the counter means ids from weapon batches still in flight will no longer
			// match.
			m_asyncAvatarIdCounter = 0;
			m_animationBehaviorMap = null;
			m_animationBehaviorData = null;
			m_animationBehaviorDataLoop = 0;
			m_asDummy = false;
			m_asDummyLockController = false;
		}

		public void ChangeAvatar(int avatarid)
		{
			// Reads table 30 for the avatar id and returns silently if the config, script, bone
			// part or renderer is missing.
			AvatarConfigdata avatarConfigdata = (AvatarConfigdata)ConfigDataManagerCenter.getInstance().getData(30, avatarid);
			if (avatarConfigdata == null)
			{
				return;
			}
			string mBoneName = avatarConfigdata.m_sDestBone;
			if (null == m_playerScript)
			{
				if (DebugInfo.DEBUG)
				{
					Debug.LogError(string.Format("playerScript is null with avatarid:{0}", avatarid));
				}
				return;
			}
			Transform animationPart = m_playerScript.getAnimationPart(mBoneName);
			if (null == animationPart)
			{
				return;
			}
			SkinnedMeshRenderer component = animationPart.GetComponent<SkinnedMeshRenderer>();
			if (null == component)
			{
				return;
			}
			// An empty source file means the part is hidden and recorded in lNoskinParts.
			if (avatarConfigdata.m_sScrFile.Length == 0)
			{
				component.enabled = false;
				lNoskinParts.Add(component);
				return;
			}
			if (curWeaponSubs == null)
			{
				curWeaponSubs = new List<GameObject>();
			}
			GameObject gameObject = CombinSkinnedMesh.instance.getAvatarObject(avatarConfigdata.m_sScrFile);
			// An object found in the CombinSkinnedMesh store is registered in the weapon cache at
			// the level the listener asks for. Without a listener the level stays None.
			if (null != gameObject)
			{
				CacheManager.CacheLevel level = CacheManager.CacheLevel.None;
				if (m_pListener != null)
				{
					m_pListener.onRequestCacheLevel(this, ref level);
				}
				CacheManager.instance.addCache(CacheManager.CacheType.Weapon, avatarConfigdata.m_sScrFile, m_weaponModelCfg, gameObject, level);
			}
			else if (!CacheManager.instance.getCacheGO(CacheManager.CacheType.Weapon, avatarConfigdata.m_sScrFile, ref gameObject))
			{
				CacheManager.CacheLevel level2 = CacheManager.CacheLevel.None;
				if (m_pListener != null)
				{
					m_pListener.onRequestCacheLevel(this, ref level2);
				}
				gameObject = ApplicationControllerCenter.getInstance().loadApplicationController().getLoadResult<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getWeaponPath(avatarConfigdata.m_sScrFile));
				if (null == gameObject)
				{
					// Only host-level requests block on startLoadNow. Other levels hide the part
					// and queue the load for setWeaponModels.
					if (level2 == CacheManager.CacheLevel.Host)
					{
						gameObject = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getWeaponPath(avatarConfigdata.m_sScrFile), avatarConfigdata.m_sScrFile);
					}
					else
					{
						if (component != null)
						{
							component.enabled = false;
						}
						addAsyncAvatarVO(avatarConfigdata.m_sScrFile, avatarConfigdata.m_sDestBone, avatarConfigdata.m_sScrBrone);
					}
				}
				if (gameObject != null)
				{
					CombinSkinnedMesh.instance.addAvatarObject(avatarConfigdata.m_sScrFile, gameObject);
					CacheManager.instance.addCache(CacheManager.CacheType.Weapon, avatarConfigdata.m_sScrFile, m_weaponModelCfg, gameObject, level2);
				}
			}
			// A queued load leaves gameObject null, so the method stops here until the
			// asynchronous result arrives.
			if (null == gameObject || null == gameObject.transform)
			{
				return;
			}
			// A child named m_sScrBrone, if present, supplies the mesh; otherwise the root is
			// used.
			Transform transform = gameObject.transform.Find(avatarConfigdata.m_sScrBrone);
			if (null != transform)
			{
				gameObject = transform.gameObject;
			}
			if (null != gameObject)
			{
				component.enabled = true;
				SkinnedMeshRenderer component2 = gameObject.GetComponent<SkinnedMeshRenderer>();
				// For each source bone, the target skeleton's bone with the same name takes its
				// place, so the mesh follows this character. Bones with no match keep the source
				// transform. For example, with source [Hip, Hand_R] and a target that has Hand_R,
				// only Hand_R is replaced.
				if ((bool)component2)
				{
					Transform[] bones = component2.bones;
					Transform[] bones2 = component.bones;
					int boneCount = bones.Length;
					for (int i = 0; i < boneCount; i++)
					{
						Transform[] array = bones2;
						foreach (Transform transform2 in array)
						{
							if (null != transform2 && null != bones[i] && bones[i].name == transform2.name)
							{
								bones[i] = transform2;
								break;
							}
						}
					}
					component.bones = bones;
					component.sharedMesh = component2.sharedMesh;
					component.material = component2.material;
					component.materials = component2.materials;
				}
			}
			else
			{
				component.enabled = false;
			}
		}

		public void setWeaponModels(List<WeaponLoadAsyncVO> asyncVOs)
		{
			bool isLatest = true;
			if (asyncVOs != null && asyncVOs.Count > 0)
			{
				// A null or empty batch counts as current. Otherwise the first entry's id must
				// equal the latest request counter.
				isLatest = asyncVOs[0].id == m_asyncAvatarIdCounter;
			}
			if (m_bDisposed || !isLatest)
			{
				if (asyncVOs != null && asyncVOs.Count > 0)
				{
					int count = asyncVOs.Count;
					for (int i = 0; i < count; i++)
					{
						// For a stale batch, the first object seen for a file is kept in the store
						// and a different duplicate is destroyed. CombinSkinn does not run.
						GameObject gameObject = CombinSkinnedMesh.instance.getAvatarObject(asyncVOs[i].m_sScrFile);
						if (null == gameObject)
						{
							CombinSkinnedMesh.instance.addAvatarObject(asyncVOs[i].m_sScrFile, asyncVOs[i].avatar);
						}
						else if (gameObject != asyncVOs[i].avatar)
						{
							UnityEngine.Object.Destroy(asyncVOs[i].avatar);
						}
						// Clearing the reference ends the entry's hold on the object once it has
						// been stored or destroyed.
						asyncVOs[i].avatar = null;
					}
				}
				return;
			}
			if (asyncVOs != null && asyncVOs.Count > 0)
			{
				int count2 = asyncVOs.Count;
				for (int j = 0; j < count2; j++)
				{
					setWeaponModel(asyncVOs[j].m_sScrFile, asyncVOs[j].m_sDestBone, asyncVOs[j].m_sScrBrone, asyncVOs[j].avatar);
					asyncVOs[j].avatar = null;
				}
			}
			// Skin combining runs once, after every model in the batch has been applied.
			CombinSkinn();
		}

		public void setWeaponModel(string m_sScrFile, string m_sDestBone, string m_sScrBrone, GameObject avatar)
		{
			if (null == avatar || null == avatar.transform)
			{
				return;
			}
			// The first object stored for a file becomes the shared one and is cached. A different
			// instance for the same file is destroyed and the stored one is used. This happens
			// before the script and bone checks, so an object is registered even when the part is
			// missing.
			GameObject gameObject = CombinSkinnedMesh.instance.getAvatarObject(m_sScrFile);
			if (null == gameObject)
			{
				CombinSkinnedMesh.instance.addAvatarObject(m_sScrFile, avatar);
				CacheManager.CacheLevel level = CacheManager.CacheLevel.None;
				if (m_pListener != null)
				{
					m_pListener.onRequestCacheLevel(this, ref level);
				}
				CacheManager.instance.addCache(CacheManager.CacheType.Weapon, m_sScrFile, m_weaponModelCfg, avatar, level);
			}
			else if (gameObject != avatar)
			{
				UnityEngine.Object.Destroy(avatar);
				avatar = gameObject;
			}
			string mBoneName = m_sDestBone;
			if (null == m_playerScript)
			{
				return;
			}
			Transform animationPart = m_playerScript.getAnimationPart(mBoneName);
			if (null == animationPart)
			{
				return;
			}
			SkinnedMeshRenderer component = animationPart.GetComponent<SkinnedMeshRenderer>();
			if (null == component)
			{
				return;
			}
			Transform transform = avatar.transform.Find(m_sScrBrone);
			if (null != transform)
			{
				avatar = transform.gameObject;
			}
			// Uses the same name-based bone remap as ChangeAvatar.
			component.enabled = true;
			SkinnedMeshRenderer component2 = avatar.GetComponent<SkinnedMeshRenderer>();
			if ((bool)component2)
			{
				Transform[] bones = component2.bones;
				Transform[] bones2 = component.bones;
				int boneCount = bones.Length;
				for (int i = 0; i < boneCount; i++)
				{
					Transform[] array = bones2;
					foreach (Transform transform2 in array)
					{
						if (null != transform2 && null != bones[i] && bones[i].name == transform2.name)
						{
							bones[i] = transform2;
							break;
						}
					}
				}
				component.bones = bones;
				component.sharedMesh = component2.sharedMesh;
				component.material = component2.material;
				component.materials = component2.materials;
			}
		}

		private bool isNoSkinPart(SkinnedMeshRenderer part)
		{
			// Reports parts that ChangeAvatar hid because their source file was empty.
			if (lNoskinParts != null)
			{
				return lNoskinParts.Contains(part);
			}
			return false;
		}

		protected void activeSeesaw(bool lockAll)
		{
			// The flag stops a second call from re-adding the sphere; removal happens only through
			// deactiveSeesaw.
			if (!m_bOnSeesaw)
			{
				m_bOnSeesaw = true;
				addRigibody(PrimitiveType.Sphere, ref m_rigibodyBox, lockAll);
			}
		}

		protected void deactiveSeesaw()
		{
			if (m_bOnSeesaw)
			{
				m_bOnSeesaw = false;
				removeRigibody(ref m_rigibodyBox);
			}
		}

		protected void activeFreeRotate()
		{
			// Uses a cube body held in m_rigidbodyCube, with position not fully locked.
			if (!m_isFreeRotate)
			{
				m_isFreeRotate = true;
				addRigibody(PrimitiveType.Cube, ref m_rigidbodyCube, lockAll: false);
			}
		}

		protected void deactiveFreeRotate()
		{
			if (m_isFreeRotate)
			{
				m_isFreeRotate = false;
				removeRigibody(ref m_rigidbodyCube);
			}
		}

		protected void addRigibody(PrimitiveType type, ref Rigidbody rigidbodyComp, bool lockAll)
		{
			// Builds the primitive only once: name, rigidbody layer, ignore-collide tag, mass 75
			// and gravity. Later calls only reset the constraints and reactivate it.
			if (null == rigidbodyComp)
			{
				GameObject gameObject = GameObject.CreatePrimitive(type);
				gameObject.gameObject.name = "RoleRigibody";
				gameObject.gameObject.layer = GameCommonInfo.GAME_LAYER_DEFINE_Rigidbody;
				gameObject.tag = GameCommonInfo.GAME_TAG_DEFINE_IgnoreCollide;
				rigidbodyComp = gameObject.AddComponent<Rigidbody>();
				rigidbodyComp.useGravity = true;
				rigidbodyComp.mass = 75f;
				if (type == PrimitiveType.Sphere)
				{
					gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					if (lockAll)
					{
						rigidbodyComp.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
					}
					else
					{
						// When not locked, the sphere can move only vertically.
						rigidbodyComp.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
					}
				}
				else
				{
					gameObject.transform.localScale = Vector3.one;
					// Infinite angular drag and unit inertia keep the cube from spinning freely
					// under collisions.
					rigidbodyComp.angularDrag = float.PositiveInfinity;
					rigidbodyComp.inertiaTensor = Vector3.one;
					BoxCollider component = gameObject.GetComponent<BoxCollider>();
					// The box matches the carrier footprint and the role height. For example, size
					// (1,0.8), offset (0,0.2) and height 2 give center (0,1,0.2) and size
					// (1,2,0.8).
					component.center = new Vector3(m_carrierOffset.x, getHeight() * 0.5f, m_carrierOffset.y);
					component.size = new Vector3(m_carrierSize.x, getHeight(), m_carrierSize.y);
					if (lockAll)
					{
						rigidbodyComp.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
					}
					else if (isInCopy())
					{
						// In a copy the cube keeps its position but may still turn about Z.
						// Elsewhere it may also move vertically.
						rigidbodyComp.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					}
					else
					{
						rigidbodyComp.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					}
				}
				rigidbodyComp.MovePosition(m_playerTransform.position);
			}
			else if (type == PrimitiveType.Sphere)
			{
				if (lockAll)
				{
					rigidbodyComp.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
				}
				else
				{
					rigidbodyComp.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			}
			else if (lockAll)
			{
				rigidbodyComp.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			}
			else if (isInCopy())
			{
				rigidbodyComp.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			}
			else
			{
				rigidbodyComp.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			}
			// removeRigibody only deactivates the body, so a reused body must be moved back to the
			// player when it is reactivated.
			if (!rigidbodyComp.gameObject.activeInHierarchy)
			{
				rigidbodyComp.gameObject.SetActive(value: true);
				rigidbodyComp.MovePosition(m_playerTransform.position);
			}
		}

		protected void removeRigibody(ref Rigidbody rigidbodyComp)
		{
			if (null != rigidbodyComp)
			{
				// The body is kept for reuse. Zeroing Z takes away any tilt the physics gave the
				// player.
				rigidbodyComp.gameObject.SetActive(value: false);
				Vector3 eulerAngles = m_playerTransform.eulerAngles;
				eulerAngles.z = 0f;
				m_playerTransform.eulerAngles = eulerAngles;
			}
		}

		public void setCarrierSize(Vector2 value)
		{
			m_carrierSize = value;
		}

		public void setCarrierOffset(Vector2 value)
		{
			m_carrierOffset = value;
		}

		public void activeClickAgent()
		{
			// Created once as a child of the visual object and sized from the carrier size, offset
			// and height. A second call does nothing until deactiveClickAgent.
			if (m_clickAgent == null)
			{
				m_clickAgent = NGUITools.AddChild<RoleSpriteClickAgent>(getVisualObject());
				m_clickAgent.name = "click_agent";
				m_clickAgent.setSize(m_carrierSize, m_carrierOffset, getHeight());
				m_clickAgent.config = m_playerScript;
			}
		}

		public void deactiveClickAgent()
		{
			if (m_clickAgent != null)
			{
				m_clickAgent.dispose();
				UnityEngine.Object.Destroy(m_clickAgent.gameObject);
				m_clickAgent = null;
			}
		}

		public void updateMove()
		{
			// The pending offset is applied once and then cleared, so the next frame starts from
			// zero. While airborne, the projector is flagged for an update.
			updateMoveInner(m_nextMoveOffset);
			m_nextMoveOffset = Vector3.zero;
			updateHostPosition();
			if (!m_hitGround)
			{
				m_playerScript.m_bNeedUpdateProjector = true;
			}
		}

		private void updateHostPosition()
		{
			if (m_dataMediator != null)
			{
				// nIsHost works out the role once: 0 means not yet known, 1 means the local
				// player, -1 means any other role.
				if (nIsHost == 0)
				{
					nIsHost = ((m_dataMediator.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER && m_dataMediator.getPlayerData().uniqueID == GameCommonInfo.MY_UID) ? 1 : (-1));
				}
				if (nIsHost > 0 && Camera.main != null)
				{
					GameDistanceInfo.m_hostPos = getPosition();
					GameDistanceInfo.m_mainCameraPos = Camera.main.transform.position;
					// The SeaBorder achievement fires when the host leaves the current border from
					// a last position inside it. This only happens in scene type 4 with move type
					// 0.
					if (SceneAchievementPoint.canTriggerAchieve(SceneConfigEnums.AchievementIDs.SeaBorder) && m_dataMediator.getSceneType() == 4 && m_dataMediator.getSceneMoveType() == 0 && !GameFunction.isInCurrentBorder(GameDistanceInfo.m_hostPos) && GameFunction.isInCurrentBorder(m_lastPosition))
					{
						SceneAchievementPoint.triggerAchieve(SceneConfigEnums.AchievementIDs.SeaBorder);
					}
				}
			}
		}

		protected void updateDynamicGroundHeight()
		{
			// Resets the values on every call, so with no users the height stays infinite and the
			// main ground stays null.
			m_dynamicGroundMinHeight = float.PositiveInfinity;
			m_dynamicGroundMain = null;
			if (m_dynamicGrounds != null && m_dynamicGrounds.hasUser())
			{
				SceneDynamicGroundObject sceneDynamicGroundObject = null;
				int userCount = m_dynamicGrounds.getUserCount();
				for (int i = 0; i < userCount; i++)
				{
					sceneDynamicGroundObject = m_dynamicGrounds.getUserAt(i);
					// The main ground is the first user whose area contains the position, or user
					// 0 if none does. The minimum height is the lowest among all users; for
					// example, heights 3, 1 and 2 give 1.
					if (m_dynamicGroundMain == null && sceneDynamicGroundObject.isInArea(getPosition()))
					{
						m_dynamicGroundMain = sceneDynamicGroundObject;
					}
					if (m_dynamicGroundMinHeight == float.PositiveInfinity)
					{
						m_dynamicGroundMinHeight = sceneDynamicGroundObject.getGroundHeight();
					}
					else if (m_dynamicGroundMinHeight > sceneDynamicGroundObject.getGroundHeight())
					{
						m_dynamicGroundMinHeight = sceneDynamicGroundObject.getGroundHeight();
					}
				}
				if (m_dynamicGroundMain == null)
				{
					m_dynamicGroundMain = m_dynamicGrounds.getUserAt(0);
				}
			}
		}

		protected bool needSelfGravity(bool noMove = false)
		{
			// The checks run in order: a move override, no mediator (gravity on), ignore-gravity
			// or flying (gravity off). With noMove set, gravity applies only in states 1, 2 and 4.
			if (m_ignoreGravityOnMove)
			{
				return false;
			}
			if (m_dataMediator == null)
			{
				return true;
			}
			if (m_dataMediator.getIgnoreGravity() || isFlying())
			{
				return false;
			}
			if (noMove && m_dataMediator.getState() != 1 && m_dataMediator.getState() != 2 && m_dataMediator.getState() != 4)
			{
				return false;
			}
			return true;
		}

		protected bool isFlying()
		{
			// A missing mediator counts as flying. Otherwise the flying flag, fly-up speed or any
			// of the listed states qualify.
			if (m_dataMediator == null)
			{
				return true;
			}
			if (m_dataMediator.isFlying() || m_dataMediator.existFlyUpSpeed() || m_dataMediator.getState() == 8 || m_dataMediator.getState() == 64 || m_dataMediator.getState() == 1073741824 || m_dataMediator.getState() == 65536 || m_dataMediator.getState() == 131072)
			{
				return true;
			}
			return false;
		}

		protected float getSelfGravity()
		{
			// States 1, 2 and 4 scale gravity by half the frame time. If ms_g returned 20 with dt
			// 0.02, the result would be 0.2. All other states use a fixed 0.1.
			if (m_dataMediator != null && (m_dataMediator.getState() == 2 || m_dataMediator.getState() == 4 || m_dataMediator.getState() == 1))
			{
				return ActivityCommonSetting.ms_g() * GlobalTimer.deltaTime * 0.5f;
			}
			return 0.1f;
		}

		protected bool ignoreRoleHitForced()
		{
			// States 512 and 1024, and behaviors 3025 and 3026, skip role hits.
			if (m_dataMediator != null && (m_dataMediator.getState() == 512 || m_dataMediator.getState() == 1024))
			{
				return true;
			}
			if (getCurrentBehavior() == 3025 || getCurrentBehavior() == 3026)
			{
				return true;
			}
			return false;
		}

		protected void doMultiGroundCheck(Vector3 basePoint, float checkDistance, ref bool hitResult)
		{
			// Runs only when the check is enabled with a positive radius; otherwise hitResult is
			// left unchanged. Up to four rays are cast at -X, +X, -Z and +Z from the base point,
			// stopping at the first hit, and roboRay keeps the last ray's result. For example,
			// radius 0.3 offsets the rays by 0.3 along each axis.
			if (m_playerScript.useMultiGroundCheck && m_playerScript.multiGroundCheckRadius > 0f)
			{
				hitResult = Physics.Raycast(basePoint + new Vector3(m_playerScript.multiGroundCheckRadius * -1f, 0f, 0f), Vector3.down, out roboRay, checkDistance, getHitLayers());
				if (!hitResult)
				{
					hitResult = Physics.Raycast(basePoint + new Vector3(m_playerScript.multiGroundCheckRadius, 0f, 0f), Vector3.down, out roboRay, checkDistance, getHitLayers());
				}
				if (!hitResult)
				{
					hitResult = Physics.Raycast(basePoint + new Vector3(0f, 0f, m_playerScript.multiGroundCheckRadius * -1f), Vector3.down, out roboRay, checkDistance, getHitLayers());
				}
				if (!hitResult)
				{
					hitResult = Physics.Raycast(basePoint + new Vector3(0f, 0f, m_playerScript.multiGroundCheckRadius), Vector3.down, out roboRay, checkDistance, getHitLayers());
				}
			}
		}
	}
}
