/*
 * Drives a player sprite's pose, facing, scale, visibility, show-time sequence and model instance.
 * Left/right facing is set by the sign of the transform's local X scale, and depth facing by its Y
 * rotation. m_playerScale holds the scale magnitude that both setScale and the turn methods write
 * back. A model swap first tries the player application controller's pool by model key, falling
 * back to instantiating a prefab. It then returns the old object through unuseModelObject and runs
 * initGameobject to rebind the transform, RoleSpriteConfig script and character controller before
 * the current behavior is replayed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	public partial class SPlayerSprite : IPlayerScriptEventListener, ISceneTriggerAreaEventListener, IPlayerSprite, IActivityVisualController
	{
		/// <summary>
		/// Returns the sprite to a neutral state for reuse: scale 1, forced sync off, seesaw
		/// detached only if it has users, controller listener and last-collision data dropped,
		/// behavior config cleared. Model, position and facing are left as they are, because
		/// setScale keeps the current left/right mirroring.
		/// </summary>
		public void reset()
		{
			this.m_keepFaceCamera = false;
			this.m_fCurrentDelta = 0f;
			this.setScale(1f);
			this.setAlpha(1f);
			this.turnOffForceSyncMode();
			if (this.m_seeSawObjs.hasUser())
			{
				this.deactiveSeesaw();
				this.m_seeSawObjs.clearUsers();
			}
			this.m_pControllerEventListener = null;
			this.m_lastHitRoleOrNot = false;
			this.m_lastMoveCollision = CollisionFlags.None;
			this.clearBehaviorConfig(false);
			this.m_asDummy = false;
			this.m_asDummyLockController = false;
		}
		public Vector3 getPosition()
		{
			// An unbound sprite reports the origin. A bound one passes its world position through
			// filterPositionInSyncMode by reference before returning it.
			if (null != this.m_playerTransform)
			{
				Vector3 position = this.m_playerTransform.position;
				GameFunction.filterPositionInSyncMode(ref position);
				return position;
			}
			return Vector3.zero;
		}
		public Vector3 getCachedPosition()
		{
			// This is the cached value, not a transform read; SetModel reuses it to restore
			// position when it reinitializes the same model number.
			return this.m_tempCurrentPosition;
		}
		public Vector3 getGroundPosition()
		{
			// Grounded sprites return their own position. Airborne ones cast down at most 3 units
			// against getHitLayers, so a sprite at y=5 over ground at y=0 misses and keeps y=5.
			if (!this.isGrounded())
			{
				Vector3 position = this.getPosition();
				RaycastHit raycastHit;
				if (Physics.Raycast(position, Vector3.down, out raycastHit, 3f, this.getHitLayers()))
				{
					position = raycastHit.point;
					GameFunction.filterPositionInSyncMode(ref position);
				}
				return position;
			}
			return this.getPosition();
		}
		public int getHitLayers()
		{
			// Missiles test against the layer set without walls.
			if (this.m_isMissile)
			{
				return GameCommonInfo.getHitNoWallAvailableLayers();
			}
			return GameCommonInfo.getHitAvailableLayers();
		}
		public int getWalkableMask()
		{
			if (null != this.m_playerScript)
			{
				return this.m_playerScript.getAgentWalkableMask();
			}
			// -1 has every bit set, so without a script every layer counts as walkable.
			return -1;
		}
		public int getMoveUpState()
		{
			return this.m_moveUpState;
		}
		public Vector3 getLastPosition()
		{
			return this.m_lastPosition;
		}
		public void setPositionOffset(Vector3 offset)
		{
			// Offsets accumulate in m_nextMoveOffset and are ignored while movement is locked or
			// sync is forced.
			if (this.m_lockMove)
			{
				return;
			}
			// This check runs before the first-position setup, so a zero offset never marks the
			// position as initialized.
			if (Vector3.zero == offset)
			{
				return;
			}
			if (this.isForceSync())
			{
				return;
			}
			GameFunction.filterPositionInSyncMode(ref offset);
			// On the first accepted offset with m_initFirstPosDirectly set, the offset is applied
			// at once and not accumulated. Otherwise the current position is pinned and the offset
			// is queued. Example: offsets (1,0,0) then (0,0,2) with the flag set move the sprite
			// immediately by (1,0,0), then queue (0,0,2).
			if (!this.m_bPositionInitialized)
			{
				this.m_bPositionInitialized = true;
				if (this.m_initFirstPosDirectly)
				{
					this.setPositionDirectly(this.getPosition() + offset);
					return;
				}
				this.setPositionDirectly(this.getPosition());
			}
			this.m_nextMoveOffset += offset;
		}
		/// <summary>
		/// The turn methods test only for the value 2, which collapses every turn into turnLeft or
		/// turnRight. unlockDirection restores 0.
		/// </summary>
		public void lockDirection(int value)
		{
			this.m_lockDirection = value;
		}
		public void unlockDirection()
		{
			this.m_lockDirection = 0;
		}
		public bool isFaceLeft()
		{
			// Plain negation, so there is no neutral facing: whatever is not right counts as left.
			return !this.isFaceRight();
		}
		/// <summary>
		/// Clears m_direction and sets yaw to 0 every time. The mirroring work runs only on an
		/// actual change of side, so repeated calls are cheap.
		/// </summary>
		public virtual void turnRight()
		{
			if (this.m_lockTurn)
			{
				return;
			}
			this.m_direction = Vector3.zero;
			if (this.m_playerTransform != null)
			{
				this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 0f, this.m_playerTransform.rotation.z);
			}
			if (!this.isFaceRight())
			{
				if (this.m_playerTransform != null)
				{
					this.m_playerTransform.localScale = new Vector3(this.m_playerScale, this.m_playerScale, this.m_playerScale);
				}
				if (null != this.m_playerScript && null != this.m_playerScript.m_title)
				{
					this.m_playerScript.m_title.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				// Right-facing shows the right-hand weapon effects and hides the left ones.
				// turnLeft does the opposite, and both then refresh action effects through
				// actionEffectsTurn.
				int count = this.m_lWeaponEffectsLeft.Count;
				for (int i = 0; i < count; i++)
				{
					this.m_lWeaponEffectsLeft[i].SetActive(false);
				}
				count = this.m_lWeaponEffectsRight.Count;
				for (int j = 0; j < count; j++)
				{
					this.m_lWeaponEffectsRight[j].SetActive(true);
				}
				this.actionEffectsTurn();
			}
		}
		/// <summary>
		/// Mirror of turnRight: negative X scale, title scaled by -1 on X, left weapon effects
		/// shown.
		/// </summary>
		public virtual void turnLeft()
		{
			if (this.m_lockTurn)
			{
				return;
			}
			this.m_direction = Vector3.zero;
			if (this.m_playerTransform != null)
			{
				this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 0f, this.m_playerTransform.rotation.z);
			}
			if (!this.isFaceLeft())
			{
				if (this.m_playerTransform != null)
				{
					this.m_playerTransform.localScale = new Vector3(-this.m_playerScale, this.m_playerScale, this.m_playerScale);
				}
				if (null != this.m_playerScript && null != this.m_playerScript.m_title)
				{
					this.m_playerScript.m_title.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				int count = this.m_lWeaponEffectsLeft.Count;
				for (int i = 0; i < count; i++)
				{
					this.m_lWeaponEffectsLeft[i].SetActive(true);
				}
				count = this.m_lWeaponEffectsRight.Count;
				for (int j = 0; j < count; j++)
				{
					this.m_lWeaponEffectsRight[j].SetActive(false);
				}
				this.actionEffectsTurn();
			}
		}
		/// <summary>
		/// Yaw is 270 when facing right and 90 when facing left; turnDown uses the opposite pair.
		/// Neither changes m_direction or the X scale, and m_isFreeTurn blocks both.
		/// </summary>
		public void turnUp()
		{
			if (this.m_lockTurn)
			{
				return;
			}
			if (this.m_isFreeTurn)
			{
				return;
			}
			// With direction locked to 2, up becomes a plain right turn, and down becomes a left
			// turn.
			if (this.m_lockDirection == 2)
			{
				this.turnRight();
				return;
			}
			if (this.isFaceRight())
			{
				if (this.m_playerTransform != null)
				{
					this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 270f, this.m_playerTransform.rotation.z);
				}
			}
			else if (this.m_playerTransform != null)
			{
				this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 90f, this.m_playerTransform.rotation.z);
			}
		}
		public void turnDown()
		{
			if (this.m_lockTurn)
			{
				return;
			}
			if (this.m_isFreeTurn)
			{
				return;
			}
			if (this.m_lockDirection == 2)
			{
				this.turnLeft();
				return;
			}
			if (this.isFaceRight())
			{
				if (this.m_playerTransform != null)
				{
					this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 90f, this.m_playerTransform.rotation.z);
				}
			}
			else if (this.m_playerTransform != null)
			{
				this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 270f, this.m_playerTransform.rotation.z);
			}
		}
		/// <summary>
		/// Snaps a direction into eight sectors using a 0.1 dead zone on the normalized x and z.
		/// The sign of x picks the mirroring, and z picks the yaw. Example: (1,0,1) normalizes to
		/// (0.707,0,0.707), giving positive scale and yaw 315. (-1,0,1) gives negative scale and
		/// yaw 45. (0,0,1) gives positive scale and yaw 270.
		/// </summary>
		public void turnDirection(Vector3 direction)
		{
			if (this.m_lockTurn)
			{
				return;
			}
			if (this.m_lockDirection == 2)
			{
				if (direction.x < 0f)
				{
					this.turnLeft();
				}
				else
				{
					this.turnRight();
				}
				direction = Vector3.zero;
				return;
			}
			direction = Vector3.Normalize(direction);
			// Near-sideways input clears any earlier depth yaw first. A zero vector normalizes to
			// zero and ends here with yaw 0 and positive scale.
			if ((double)Math.Abs(direction.z) < 0.10000000149011612 && this.m_playerTransform != null)
			{
				this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 0f, this.m_playerTransform.rotation.z);
			}
			if ((double)direction.x > 0.10000000149011612)
			{
				if (this.m_playerTransform != null)
				{
					// Scale is written directly here, so unlike turnLeft/turnRight the title and
					// weapon effects are not switched.
					this.m_playerTransform.localScale = new Vector3(this.m_playerScale, this.m_playerScale, this.m_playerScale);
				}
				if ((double)direction.z > 0.10000000149011612)
				{
					if (this.m_playerTransform != null)
					{
						this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 315f, this.m_playerTransform.rotation.z);
					}
				}
				else if ((double)direction.z < -0.10000000149011612 && this.m_playerTransform != null)
				{
					this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 45f, this.m_playerTransform.rotation.z);
				}
			}
			else if ((double)direction.x < -0.10000000149011612)
			{
				if (this.m_playerTransform != null)
				{
					this.m_playerTransform.localScale = new Vector3(-this.m_playerScale, this.m_playerScale, this.m_playerScale);
				}
				if ((double)direction.z > 0.10000000149011612)
				{
					if (this.m_playerTransform != null)
					{
						this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 45f, this.m_playerTransform.rotation.z);
					}
				}
				else if ((double)direction.z < -0.10000000149011612 && this.m_playerTransform != null)
				{
					this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 315f, this.m_playerTransform.rotation.z);
				}
			}
			else if ((double)Math.Abs(direction.x) <= 0.10000000149011612)
			{
				if (this.m_playerTransform != null)
				{
					this.m_playerTransform.localScale = new Vector3(this.m_playerScale, this.m_playerScale, this.m_playerScale);
				}
				if ((double)direction.z > 0.10000000149011612)
				{
					if (this.m_playerTransform != null)
					{
						this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 270f, this.m_playerTransform.rotation.z);
					}
				}
				else if ((double)direction.z < -0.10000000149011612 && this.m_playerTransform != null)
				{
					this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, 90f, this.m_playerTransform.rotation.z);
				}
			}
			// Stores the normalized input, not the snapped sector, then refreshes the projector
			// rotation from it.
			this.m_direction = direction;
			if (null != this.m_playerScript)
			{
				this.m_playerScript.updateProjectorRotation();
			}
		}
		/// <summary>
		/// Yaw is the full angle_360 from Vector3.right to the flattened direction, and the X scale
		/// is left untouched.
		/// </summary>
		public void turnRealDirection(Vector3 direction)
		{
			if (this.m_lockTurn)
			{
				return;
			}
			if (this.m_lockDirection == 2)
			{
				if (direction.x < 0f)
				{
					this.turnLeft();
				}
				else
				{
					this.turnRight();
				}
				direction = Vector3.zero;
				return;
			}
			direction = Vector3.Normalize(direction);
			// y is cleared after normalizing, so a tilted input is stored shorter than unit
			// length. For example, (1,1,0) becomes (0.707,0.707,0), then (0.707,0,0).
			direction.y = 0f;
			float yaw = UtilityFunction.angle_360(Vector3.right, direction);
			if (this.m_playerTransform != null)
			{
				this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, yaw, this.m_playerTransform.rotation.z);
			}
			this.m_direction = direction;
			if (null != this.m_playerScript)
			{
				this.m_playerScript.updateProjectorRotation();
			}
		}
		/// <summary>
		/// Like turnRealDirection, except the yaw is measured from Vector3.left when the model is
		/// mirrored (negative X scale). The rotation therefore adds to the side the model already
		/// shows.
		/// </summary>
		public void tryTurnRealDirection(Vector3 direction)
		{
			if (this.m_lockTurn)
			{
				return;
			}
			if (this.m_lockDirection == 2)
			{
				if (direction.x < 0f)
				{
					this.turnLeft();
				}
				else
				{
					this.turnRight();
				}
				direction = Vector3.zero;
				return;
			}
			direction = Vector3.Normalize(direction);
			direction.y = 0f;
			float scaleX = this.getScaleX();
			float yaw = 0f;
			if (0f > scaleX)
			{
				yaw = UtilityFunction.angle_360(Vector3.left, direction);
			}
			else
			{
				yaw = UtilityFunction.angle_360(Vector3.right, direction);
			}
			if (this.m_playerTransform != null)
			{
				this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, yaw, this.m_playerTransform.rotation.z);
			}
			this.m_direction = direction;
			if (null != this.m_playerScript)
			{
				this.m_playerScript.updateProjectorRotation();
			}
		}
		/// <summary>
		/// Requires m_playerTransform and m_playerScript to be bound, and ignores m_lockDirection.
		/// The stored direction is Vector3.right rotated about up by fAngle; for example, 90 gives
		/// (0,0,-1).
		/// </summary>
		public void turnAngle(float fAngle)
		{
			if (this.m_lockTurn)
			{
				return;
			}
			this.m_playerTransform.rotation = Quaternion.Euler(this.m_playerTransform.rotation.x, fAngle, this.m_playerTransform.rotation.z);
			this.m_direction = Quaternion.AngleAxis(fAngle, Vector3.up) * Vector3.right;
			this.m_playerScript.updateProjectorRotation();
		}
		/// <summary>
		/// Flips to the opposite side through turnRight/turnLeft, so weapon effects and title
		/// follow.
		/// </summary>
		public void turnBody()
		{
			if (this.m_lockTurn)
			{
				return;
			}
			if (this.isFaceLeft())
			{
				this.turnRight();
				return;
			}
			this.turnLeft();
		}
		public Vector3 getDirection()
		{
			return this.m_direction;
		}
		public void setScale(float scale)
		{
			// Captures the outline baseline once, from the first call that finds a main renderer:
			// the material's _Outline width, or 0.005 when the property is absent, plus
			// _OutlineColor if present. A material whose _Outline reads 0 is re-read on later
			// calls.
			if (0f == this.m_fInitOutline && null != this.m_playerScript && null != this.m_playerScript.mainRender)
			{
				if (this.m_playerScript.mainRender.material.HasProperty("_Outline"))
				{
					this.m_fInitOutline = this.m_playerScript.mainRender.material.GetFloat("_Outline");
				}
				else
				{
					this.m_fInitOutline = 0.005f;
				}
				if (this.m_playerScript.mainRender.material.HasProperty("_OutlineColor"))
				{
					this.m_cInitOutlineColor = this.m_playerScript.mainRender.material.GetColor("_OutlineColor");
				}
			}
			// Facing is read before m_playerScale changes, so the new X scale keeps the old sign.
			bool facedRight = this.isFaceRight();
			this.m_playerScale = scale;
			if (null != this.m_playerScript)
			{
				if (this.m_playerTransform != null)
				{
					this.m_playerTransform.localScale = new Vector3(facedRight ? this.m_playerScale : (-this.m_playerScale), this.m_playerScale, this.m_playerScale);
				}
				this.m_playerScript.setScale(scale);
				// The outline width follows the scale from the captured baseline: 0.005 at scale 2
				// becomes 0.01. Nothing is written when the material lacks _Outline.
				if (this.m_fInitOutline > 0f && null != this.m_playerScript.mainRender && this.m_playerScript.mainRender.material.HasProperty("_Outline"))
				{
					this.m_playerScript.mainRender.material.SetFloat("_Outline", this.m_fInitOutline * scale);
				}
			}
		}
		public float getScale()
		{
			return this.m_playerScale;
		}
		public void setAlpha(float v)
		{
		}
		public float getScaleX()
		{
			// The X scale sign carries the mirroring; an unbound sprite reports 1 on every axis.
			if (this.m_playerTransform == null)
			{
				return 1f;
			}
			return this.m_playerTransform.localScale.x;
		}
		public float getScaleY()
		{
			if (this.m_playerTransform == null)
			{
				return 1f;
			}
			return this.m_playerTransform.localScale.y;
		}
		public float getScaleZ()
		{
			if (this.m_playerTransform == null)
			{
				return 1f;
			}
			return this.m_playerTransform.localScale.z;
		}
		public float getAlpha()
		{
			return 1f;
		}
		public void setRotateZ(float rotate)
		{
			if (this.m_playerTransform != null)
			{
				// Keeps the current Euler x and y and replaces only the z roll.
				Vector3 eulerAngles = this.m_playerTransform.eulerAngles;
				this.m_playerTransform.rotation = Quaternion.Euler(eulerAngles.x, eulerAngles.y, rotate);
			}
		}
		public float getRotateZ()
		{
			if (this.m_playerTransform == null)
			{
				return 0f;
			}
			return this.m_playerTransform.eulerAngles.z;
		}
		public bool isGhostAvailable()
		{
			return false;
		}
		public void attachPlayerFilter()
		{
		}
		public void show()
		{
			// Both show and hide do nothing while the sprite waits for reuse. hide also returns
			// body effects before deactivating the object.
			if (this.m_waitForReuse)
			{
				return;
			}
			this.m_isShown = true;
			if (null != this.m_playerObject)
			{
				this.m_playerObject.SetActive(true);
			}
		}
		public void hide()
		{
			if (this.m_waitForReuse)
			{
				return;
			}
			this.m_isShown = false;
			this.releaseEffectResource();
			if (null != this.m_playerObject)
			{
				this.m_playerObject.SetActive(false);
			}
		}
		public void releaseEffectResource()
		{
			// Body effects go back to BattleEffectManger under their int keys, and the dictionary
			// is emptied even when it was already empty.
			if (this.m_dicBodyEffects.Count > 0)
			{
				foreach (KeyValuePair<int, GameObject> bodyEffect in this.m_dicBodyEffects)
				{
					BattleEffectManger.instance.recircleBodyEffect(bodyEffect.Key, bodyEffect.Value);
				}
			}
			this.m_dicBodyEffects.Clear();
			if (null != this.m_playerTransform)
			{
				Transform transform = null;
				int childCount = this.m_playerTransform.childCount;
				// Only direct children are checked for ParticleEffect. Walking from the last index
				// down stays correct even if children are detached meanwhile.
				for (int i = childCount - 1; i >= 0; i--)
				{
					transform = this.m_playerTransform.GetChild(i);
					ParticleEffect component = transform.GetComponent<ParticleEffect>();
					if (null != component)
					{
						component.EndPlay();
					}
				}
			}
		}
		public void showTimeReady(IFightPlayer player)
		{
			// show runs before the checks, although it also returns early while waiting for reuse.
			// Preparation is skipped once show time is complete or when no show-time script
			// exists.
			this.show();
			if (this.m_waitForReuse)
			{
				return;
			}
			if (this.m_isShowTimeComplete)
			{
				return;
			}
			if (this.m_playerScript.getShowTimeScript() == null)
			{
				return;
			}
			this.processShowTimeReady(player);
		}
		/// <summary>
		/// Returns -1 whenever nothing is played; otherwise it returns what processShowTime
		/// returns. m_isShowTime is cleared first in every case except waiting for reuse.
		/// </summary>
		public int showTime(IFightPlayer player, bool skip = false)
		{
			if (this.m_waitForReuse)
			{
				return -1;
			}
			this.m_isShowTime = false;
			if (this.m_isShowTimeComplete)
			{
				this.show();
				return -1;
			}
			// Without a script, show time is marked complete at once. Gravity is re-enabled if the
			// script config asked to ignore it, and the sprite is shown.
			if (this.m_playerScript.getShowTimeScript() == null)
			{
				this.m_isShowTimeComplete = true;
				if (this.m_playerScript.getShowTimeIgnoreGravity())
				{
					this.m_dataMediator.setIgnoreGravity(false, false);
				}
				this.show();
				return -1;
			}
			return this.processShowTime(player, skip);
		}
		public int showTimeWith(ShowTimeActionScript script, IFightPlayer player, bool skip = false)
		{
			// The new script is installed before the completion check. An already completed show
			// time therefore returns -1 until resetShowTime runs.
			this.m_playerScript.setShowTimeScript(script);
			return this.showTime(player, skip);
		}
		public bool isShowTime(RoleSpriteConfig.ShowCondition condition, bool showTime, object[] conditionValues)
		{
			// Registers the condition with the script through addShowCondition and returns its
			// result; false when no script is bound.
			if (this.m_playerScript != null)
			{
				return this.m_playerScript.addShowCondition(condition, showTime, conditionValues);
			}
			return false;
		}
		public void resetShowTime()
		{
			// Stops any running sequence, then clears all three show-time flags so the next
			// showTime can play again.
			this.processShowTimeStop();
			this.m_isShowTimeComplete = false;
			this.m_isShowTime = false;
			this.m_isShowTimeReady = false;
		}
		public void breakShowTime()
		{
			// Acts only while show time is playing or prepared.
			if (!this.m_isShowTime && !this.m_isShowTimeReady)
			{
				return;
			}
			if (this.m_showTimeExecutor != null)
			{
				this.m_showTimeExecutor.stop(true);
			}
			this.m_isShowTimeReady = false;
			// Completion processing runs only if playback had started; a sprite that was merely
			// prepared just loses its ready flag.
			if (this.m_isShowTime)
			{
				this.processShowTimeComplete();
				this.m_isShowTime = false;
			}
		}
		public int getNPCId()
		{
			if (this.m_playerScript != null)
			{
				return this.m_playerScript.npcID;
			}
			return -1;
		}
		public bool isVisible()
		{
			// Uses activeSelf, so an object under an inactive parent still counts as visible.
			return !(this.m_playerObject == null) && this.m_playerObject.activeSelf;
		}
		public void setPlayerSpriteEventListener(IPlayerSpriteEventListener listener)
		{
			this.m_pListener = listener;
		}
		public int getCurrentFrame()
		{
			return this.m_nFrameIndex;
		}
		public void SetModel(int m, bool bCity, int nConfigId = 0)
		{
			bool isSameModel = this.m_nModle == m;
			// Same model with a live object is a no-op. The same number with no object falls
			// through and later restores the cached position.
			if (this.m_nModle == m && null != this.m_playerObject)
			{
				return;
			}
			// m_nModle is updated before loading, so a failed load leaves the new number with the
			// previous object.
			this.m_nModle = m;
			string key = m.ToString();
			// The pool is tried first with the bare model number as key, and a prefab is
			// instantiated only when the pool has nothing.
			this.m_playerObject = ApplicationControllerCenter.getInstance().playerApplicationController().getModelObjectByKey(m, key);
			if (this.m_playerObject == null)
			{
				UnityEngine.Object prefab = this.getPrefab(this.m_nModle, nConfigId);
				if (prefab == null)
				{
					if (DebugInfo.DEBUG)
					{
						DebugInfo.LogError(string.Format("模型{0}加载错误", this.m_nModle));
					}
					return;
				}
				this.m_playerObject = (UnityEngine.Object.Instantiate(prefab) as GameObject);
			}
			this.m_playerObject.SetActive(true);
			// Local transform is reset, and the weapon-avatar key becomes the bare model number
			// because the fresh object carries no weapon avatars yet.
			this.m_playerObject.transform.localPosition = Vector3.zero;
			this.m_playerObject.transform.localScale = Vector3.one;
			this.m_playerObject.transform.localEulerAngles = Vector3.zero;
			this.m_sWeaponavatars = string.Format("{0}", this.m_nModle);
			this.initGameobject(false, true);
			this.showVisual();
			if (isSameModel)
			{
				this.setInitPosition(this.m_tempCurrentPosition, false);
			}
		}
		private UnityEngine.Object getPrefab(int nModel, int nConfigId = 0)
		{
			// A non-positive config id falls back to the role config id from the data mediator.
			// The cache level starts at None, and the listener may raise it through the ref
			// argument.
			int configId = nConfigId;
			if (configId <= 0 && this.m_dataMediator != null)
			{
				configId = this.m_dataMediator.getPlayerData().getRoleConfig().getId();
			}
			CacheManager.CacheLevel none = CacheManager.CacheLevel.None;
			if (this.m_pListener != null)
			{
				this.m_pListener.onRequestCacheLevel(this, ref none);
			}
			return ApplicationControllerCenter.getInstance().playerApplicationController().getModelPrefab(nModel, configId, none);
		}
		public int getModel()
		{
			return this.m_nModle;
		}
		public void setScriptUID(int uid)
		{
			if (this.m_playerScript != null)
			{
				this.m_playerScript.uniqueID = uid;
			}
		}
		public void setScriptGroupId(int groupId)
		{
			if (this.m_playerScript != null)
			{
				this.m_playerScript.groupID = groupId;
			}
		}
		public void setScriptSubGroupId(int groupId)
		{
			if (this.m_playerScript != null)
			{
				this.m_playerScript.subGroupID = groupId;
			}
		}
		public void ChangeModel(int m)
		{
			if (m == this.m_nModle)
			{
				return;
			}
			bool isSameKey = false;
			// With a weapon config, the key joins the model and the current action's avatars; for
			// example, model 1001 with avatars "3" gives "1001_3".
			string modelKey = (this.m_weaponModelCfg != null) ? string.Format("{0}_{1}", m, this.m_weaponModelCfg.getBehaviorAvatarsStr(this.m_nCurrentAction)) : string.Format("{0}", m);
			GameObject gameObject = ApplicationControllerCenter.getInstance().playerApplicationController().getModelObjectByKey(m, modelKey, ref isSameKey);
			if (null == gameObject)
			{
				// A freshly instantiated prefab has no weapon avatars, so its key drops back to
				// the bare model number.
				modelKey = string.Format("{0}", m);
				UnityEngine.Object prefab = this.getPrefab(m, 0);
				if (prefab == null)
				{
					if (DebugInfo.DEBUG)
					{
						DebugInfo.LogError(string.Format("模型{0}加载错误", m));
					}
					return;
				}
				gameObject = (UnityEngine.Object.Instantiate(prefab) as GameObject);
			}
			else
			{
				gameObject.SetActive(true);
			}
			if (null != gameObject)
			{
				Transform parent = null;
				// The new object takes the old one's position and parent before the old one
				// returns to the pool under its old model and key. m_playerTransform is set
				// together with m_playerObject in initGameobject.
				if (null != this.m_playerObject)
				{
					parent = this.m_playerObject.transform.parent;
					gameObject.transform.position = this.m_playerTransform.position;
					ApplicationControllerCenter.getInstance().playerApplicationController().unuseModelObject(this.m_nModle, this.m_sWeaponavatars, this.m_playerObject);
					gameObject.transform.parent = parent;
				}
				this.m_playerObject = gameObject;
				this.m_sWeaponavatars = modelKey;
				this.m_nModle = m;
				this.initGameobject(false, false);
				this.showVisual();
			}
			// isSameKey is true when the pooled object already matched the weapon key. Only otherwise
			// are the weapon avatars rebuilt.
			if (!isSameKey)
			{
				this.changeWeaponavatars(this.m_nCurrentAction, true);
			}
			// The current behavior is replayed from time 0 on the new object, then its behavior
			// config is reapplied.
			this.gotoAndPlay(this.m_sCurrentBehavior, this.m_loop, this.m_pControllerEventListener, 0f, false, this.m_reverse, true);
			this.redoBehaviorConfig();
		}
		/// <summary>
		/// Differs from ChangeModel in several ways. A same-number call proceeds when no object is
		/// bound. The parent is not copied, and action sub-objects and curWeaponSubs are cleared.
		/// The default shader is also refreshed.
		/// </summary>
		public void changeOtherModel(int m, bool back = false)
		{
			if (this.m_nModle == m && null != this.m_playerObject)
			{
				return;
			}
			bool isSameKey = false;
			string modelKey = (this.m_weaponModelCfg != null) ? string.Format("{0}_{1}", m, this.m_weaponModelCfg.getBehaviorAvatarsStr(this.m_nCurrentAction)) : string.Format("{0}", m);
			GameObject gameObject = ApplicationControllerCenter.getInstance().playerApplicationController().getModelObjectByKey(m, modelKey, ref isSameKey);
			if (null == gameObject)
			{
				modelKey = string.Format("{0}", m);
				UnityEngine.Object prefab = this.getPrefab(m, 0);
				if (prefab == null)
				{
					if (DebugInfo.DEBUG)
					{
						DebugInfo.LogError(string.Format("模型{0}加载错误", this.m_nModle));
					}
					return;
				}
				gameObject = (UnityEngine.Object.Instantiate(prefab) as GameObject);
			}
			else
			{
				gameObject.SetActive(true);
			}
			if (null != gameObject)
			{
				if (null != this.m_playerObject)
				{
					gameObject.transform.position = this.m_playerTransform.position;
					ApplicationControllerCenter.getInstance().playerApplicationController().unuseModelObject(this.m_nModle, this.m_sWeaponavatars, this.m_playerObject);
					this.m_dicActionSubObj.Clear();
					this.curWeaponSubs = null;
				}
				this.m_playerObject = gameObject;
				this.m_nModle = m;
				this.m_sWeaponavatars = modelKey;
				this.initGameobject(false, false);
				this.updateDefaultShader();
				this.showVisual();
			}
			if (!isSameKey)
			{
				this.changeWeaponavatars(this.m_nCurrentAction, true);
			}
			this.gotoAndPlay(this.m_sCurrentBehavior, this.m_loop, this.m_pControllerEventListener, 0f, false, this.m_reverse, true);
			this.redoBehaviorConfig();
		}
		public void setWeaponModelCfg(WeaponModelConfigdata cfg)
		{
			this.m_weaponModelCfg = cfg;
		}
		public void ChangeSkin(int s)
		{
			// m_nSkin is stored even when no config entry is found, in which case the textures
			// stay as they are; -1 restores the back texture.
			this.m_nSkin = s;
			if (this.m_nSkin == -1)
			{
				this.m_playerScript.ChangeBackTexture();
				return;
			}
			SkinInfoConfigData skinInfoConfigData = (SkinInfoConfigData)ConfigDataManagerCenter.getInstance().getData(22, this.m_nSkin);
			if (skinInfoConfigData != null)
			{
				Dictionary<string, Texture> dictionary = new Dictionary<string, Texture>();
				Dictionary<string, string> skinInfo = skinInfoConfigData.getSkinInfo();
				// Each entry's value is loaded through Resources.Load. Missing textures are
				// skipped, so the script receives only the slots that loaded, keyed like the
				// config.
				foreach (KeyValuePair<string, string> skinEntry in skinInfo)
				{
					Texture texture = (Texture)Resources.Load(skinEntry.Value);
					if (null != texture)
					{
						dictionary[skinEntry.Key] = texture;
					}
				}
				this.m_playerScript.ChangeTexture(dictionary);
			}
		}
		public void changeBehaviorConfig(int behaviorType)
		{
			// inActivity ends up true only in a team-activity battle while the ACTIVITY_BATTLE_NOW
			// state is false.
			bool inActivity = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY;
			if (inActivity)
			{
				inActivity = !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.ACTIVITY_BATTLE_NOW);
			}
			int behaviorOwner = BehaviorConfigData.getBehaviorOwner(behaviorType, inActivity);
			// Only a behavior owned by the current action is refreshed, in the order recover,
			// clear, then search.
			if (behaviorOwner == this.m_nCurrentAction)
			{
				this.recoverBehaviorConfig();
				this.clearBehaviorConfig(false);
				this.searchBehaviorConfig(behaviorOwner);
			}
		}
		public void setGameObjet(GameObject obj, int modle, bool reuse = false)
		{
			// Binds an externally supplied object. The weapon key resets to the bare model number,
			// and initGameobject combines skinned meshes.
			this.m_playerObject = obj;
			this.m_nModle = modle;
			this.m_sWeaponavatars = string.Format("{0}", this.m_nModle);
			this.initGameobject(reuse, true);
		}
		protected void initGameobject(bool reuse = false, bool updateSkinnedMesh = true)
		{
			if (null != this.m_playerObject)
			{
				// Rebinding marks the sprite live and caches the capsule center height from the
				// character controller.
				this.m_bDisposed = false;
				this.m_playerTransform = this.m_playerObject.transform;
				RoleSpriteConfig roleSpriteConfig = this.m_playerObject.GetComponent<RoleSpriteConfig>();
				if (null == roleSpriteConfig)
				{
					this.m_playerObject.AddComponent("PlayerScript");
					roleSpriteConfig = this.m_playerObject.GetComponent<RoleSpriteConfig>();
				}
				// The component is added above when missing, before it is read.
				this.m_charController = roleSpriteConfig.getCharacterController();
				if (null != this.m_charController)
				{
					this.m_fCapsuleCenterY = this.m_charController.center.y;
				}
				this.m_playerScript = roleSpriteConfig;
				if (null == this.m_playerScript)
				{
					this.m_playerObject.AddComponent("PlayerScript");
					this.m_playerScript = this.m_playerObject.GetComponent<RoleSpriteConfig>();
				}
				// Animation frames are locked according to isSyncFrame, and stored behavior data
				// is reapplied to the new script.
				this.m_playerScript.lockAnimationFrame(this.isSyncFrame());
				if (this.m_animationBehaviorData != null)
				{
					this.m_playerScript.setAnimationBehaviorData(this.m_animationBehaviorData, this.m_animationBehaviorDataLoop);
				}
				if (null != this.m_playerScript)
				{
					this.m_playerScript.m_bNeedUpdateProjector = true;
					this.m_playerScript.setListener(this);
					this.m_playerScript.setIgnoreDistance(this.m_ignoreDistance);
					if (this.m_dataMediator != null)
					{
						roleSpriteConfig.uniqueID = this.m_dataMediator.getPlayerData().uniqueID;
					}
					// In dummy mode with a locked controller, the character controller reference
					// is dropped after the script is told.
					if (this.m_asDummy)
					{
						this.m_playerScript.setAsDummy(this.m_asDummyLockController);
						if (this.m_asDummyLockController)
						{
							this.m_charController = null;
						}
					}
				}
				this.m_lEffectsBodys.Clear();
				// Model -1 takes its weapon key from the animation object's name.
				if (this.m_nModle == -1)
				{
					this.m_sWeaponavatars = this.m_playerScript.m_animationObject.name;
				}
				this.m_fbxTransform = this.m_playerScript.m_animationObject.transform;
				if (updateSkinnedMesh)
				{
					this.CombinSkinn();
				}
				if (this.m_dataMediator != null)
				{
					// Extra animations depend on the role config id. Ids below 10 get player
					// animations only inside a copy, ids from 600000 to 700000 inclusive get
					// initShengLingAnimations, and all other ids get none.
					int id = this.m_dataMediator.getRoleData().getRoleConfig().getId();
					if (id < 10)
					{
						if (this.isInCopy())
						{
							this.initPlayerAnimations();
						}
					}
					else
					{
						if (id >= 600000 && id <= 700000)
						{
							this.initShengLingAnimations();
						}
					}
				}
			}
		}
	}
}
