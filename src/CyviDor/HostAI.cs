/*
 * Steers the local player across a grid of scene cells by pressing and releasing simulated
 * movement keys while it has no attack target. Each frame, updateAI flushes pending keys and finds
 * the cell under the player. The cell's cloned tags (waits and move orders, highest priority
 * first) take over if any are active; otherwise the player follows the cell's move direction
 * toward the layout's current goal, probing one frame ahead and raycasting for ground on Dynamic
 * cells. Keys held in m_hostDownKeys pause steering until they are released. Clearing
 * m_currentCell makes the next update restart through processStartCell.
 */
using UnityEngine;
using System.Collections.Generic;
using CyviDor;

namespace CyviDor
{
	public class HostAI : PlayerAttackAI,
						  IFightPlayerDoBehaviorEventListener, 
						  IFightPlayerCollisionEventListener
	{
		/// <summary>
		/// Longest time, in seconds of Time.time, that processCurrentCell lets the fighter stay in
		/// walk-run state before it releases all keys and clears the cell, which restarts steering
		/// from processStartCell.
		/// </summary>
		public const float WALK_RUN_RESET_TIME = 0.5f;
		/// <summary>
		/// Player position read at the start of each steering update; processCurrentCell and the
		/// tag handlers measure from it.
		/// </summary>
		private Vector3 m_currentPos = Vector3.zero;
		/// <summary>
		/// Null when the current copy's scene has no layout; init, updateAI and most event handlers
		/// then return early and nothing is steered.
		/// </summary>
		private CubeSceneLayout m_sceneLayout;
		///key is KEYCODE
		private HostAIKeyController m_keyController;
		/// <summary>
		/// Key codes reported down through onFightPlayerKeyDown, attack keys excluded; while this
		/// list is non-empty, updateAI does no steering.
		/// </summary>
		private List<int> m_hostDownKeys = new List<int>();
		/// <summary>
		/// Cell the player is being steered on; null means steering must restart, so updateAI calls
		/// processStartCell on its next run.
		/// </summary>
		private CubeSceneCell m_currentCell;
		/// <summary>
		/// Sign (-1, 0 or 1) of the last chosen x and z move direction;
		/// onFightPlayerCollisionHitSides reads both to decide whether a side hit should cause a
		/// jump.
		/// </summary>
		private int m_currentXDir;
		private int m_currentZDir;
		//tags clone
		private List<CubeSceneCellTag> m_currentTags = new List<CubeSceneCellTag>();
		/// <summary>
		/// Time.time when walk-run state was first seen; 0 means no timing is running.
		/// </summary>
		private float m_walkRunStartTime;
		
		public HostAI()
			:base()
		{
		}

		/// <summary>
		/// Wires the key controller's press and release callbacks to the fighter's sync methods, so
		/// every simulated key reaches the fighter; skipped when m_sceneLayout is null, in which
		/// case no controller is created here.
		/// </summary>
		protected override void init()
		{
			base.init();
			
			if (m_sceneLayout != null)
			{
				if (m_keyController == null)
				{
					m_keyController = new HostAIKeyController();
				}
				m_keyController.setDownKeyHandler(m_self.getFighter().syncKeyDownEvent);
				m_keyController.setUpKeyHandler(m_self.getFighter().syncKeyUpEvent);
				m_hostDownKeys.Clear();
			}
		}
		
		protected override void initData()
		{
			base.initData();
			
			BaseCopyConfigData currentCopyData = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBaseCopyConfigData();
			// The layout is chosen by the resource id of the current copy's config; a null result
			// disables all steering.
			m_sceneLayout = SceneConfigManager.instance.getSceneLayout(currentCopyData.resID());
		}
		
		protected override void uninit()
		{
			base.uninit();
			
			if (m_keyController != null)
			{
				// Keys are released through the handlers before reset detaches them, so the
				// fighter is not left holding simulated keys.
				m_keyController.removeAllKeys();
				m_keyController.reset();
			}
			setCurrentCell(null);
			m_hostDownKeys.Clear();
		}
		
		protected override bool needFrameJudge()
		{
			return hasAttackTarget();
		}
		
		/// <summary>
		/// Each blocking state releases simulated keys, clears the cell and the recorded keys, and
		/// returns false so the base update does not go on; losing app focus resets only while keys
		/// are recorded and then lets the update continue.
		/// </summary>
		protected override bool onPreUpdate()
		{
			if (ApplicationControllerCenter.getInstance().windowApplicationController().hasWindowShown())
			{
				stopOnCellAndReset(true);
				return false;
			}

			if (   GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW)
			    || GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_MODE))
			{
				// Guide and story mode also stop the fighter itself through doStop, not just the
				// simulated keys.
				doStop();
				stopOnCellAndReset(true);
				return false;
			}

			if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isEnableKeyControl() == false)
			{
				stopOnCellAndReset(true);
				return false;
			}
			
			if (MagicState.instance.isMagicNow())
			{
				stopOnCellAndReset(true);
				return false;
			}
			
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.APP_FOCUS_OUT)
			    && m_hostDownKeys.Count > 0)
			{
				stopOnCellAndReset(true);
			}
			
			return base.onPreUpdate();
		}
		
		protected override void initSelf()
		{
			IPlayer player;
			
			player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			// Registers this AI for key, behavior and collision events of the local player's
			// fighter, which is how the onFightPlayer handlers below get called.
			player.getFighter().setKeyEventListener(this);
			player.getFighter().setDoBehaviorEventListener(this);
			player.getFighter().setCollisionEventListener(this);
			setPlayer(player);
		}
		
		protected override void clearAll()
		{
			base.clearAll();
			
			if (m_keyController != null)
			{
				// Drops the controller's key lists without calling the release handler, unlike
				// removeAllKeys.
				m_keyController.clear();
			}
		}
		
		protected override void updateAI()
		{
			base.updateAI();
			
			if (m_sceneLayout == null)
			{
				return;
			}
			
			// Without an attack target the AI steers; with one, the else branch releases every
			// simulated key and forgets the cell so steering restarts cleanly later.
			if (!hasAttackTarget())
			{
				// While keys are recorded, simulated input stays paused until onFightPlayerKeyUp
				// empties the list.
				if (m_hostDownKeys.Count > 0)
				{
					return;
				}
			
				// Flushes releases queued by tap presses and presses queued by addNextDownKey
				// before this frame's decisions are made.
				m_keyController.updateKeys();
				
				m_currentPos = m_self.getPosition3();
				// Lets the layout update its goal from the new position before getMoveDir reads
				// getCurrentGoalIndex.
				m_sceneLayout.updateGoalPositions(m_currentPos);
				
				// processStartCell runs once per restart; processCurrentCell still runs in the
				// same frame and may change the keys it chose.
				if (m_currentCell == null)
				{
					setCurrentCell(m_sceneLayout.getCell(m_currentPos));
					processStartCell(m_currentCell);
				}
				
				processCurrentCell();
			}
			else
			{
				m_keyController.removeAllKeys();
				setCurrentCell(null);
				m_hostDownKeys.Clear();
			}
		}
		
		/// <summary>
		/// Reloads m_currentTags only when the cell changes: the cell's tags are cloned, so wait
		/// timers count down on the copies, and then sorted by ascending priority. Setting the same
		/// cell again keeps the copies, so tags that processCellTags removed stay gone until the
		/// cell is cleared or left.
		/// </summary>
		protected void setCurrentCell(CubeSceneCell cell)
		{
			if (m_currentCell != cell)
			{
				m_currentTags.Clear();
				if (cell != null && cell.tags.Count > 0)
				{
					for (int i = 0, max = cell.tags.Count; i < max; i++)
					{
						m_currentTags.Add(cell.tags[i].clone());
					}
					m_currentTags.Sort(onCompareTagPriority);
				}
			}
			m_currentCell = cell;
		}
		
		/// <summary>
		/// Ascending order puts the highest priority last, where processCellTags starts its reverse
		/// scan.
		/// </summary>
		protected int onCompareTagPriority(CubeSceneCellTag tagA, CubeSceneCellTag tagB)
		{
			return tagA.priority - tagB.priority;
		}
		
		/// <summary>
		/// Maps a signed grid direction to held keys: positive x holds RIGHT and releases LEFT,
		/// negative x does the reverse, and zero releases both; z does the same with UP and DOWN. A
		/// key that is already held is left alone, so calling this every frame does not press it
		/// again. JUMP is tapped only when yOffset exceeds both 0 and the step offset; with a step
		/// offset of 0.3, a rise of 0.5 jumps and 0.2 does not.
		/// </summary>
		protected void addKeyDown(int xOffset, int zOffset, float yOffset)
		{
			if (xOffset > 0)
			{
				if (!m_keyController.containsDownKey(PlayerControlKeyCodeDefine.RIGHT))
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.LEFT);
					m_keyController.addDownKey(PlayerControlKeyCodeDefine.RIGHT, true);
				}
			}
			else if (xOffset < 0)
			{
				if (!m_keyController.containsDownKey(PlayerControlKeyCodeDefine.LEFT))
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.RIGHT);
					m_keyController.addDownKey(PlayerControlKeyCodeDefine.LEFT, true);
				}
			}
			else
			{
				m_keyController.removeDownKey(PlayerControlKeyCodeDefine.LEFT);
				m_keyController.removeDownKey(PlayerControlKeyCodeDefine.RIGHT);
			}
			
			if (zOffset > 0)
			{
				if (!m_keyController.containsDownKey(PlayerControlKeyCodeDefine.UP))
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.DOWN);
					m_keyController.addDownKey(PlayerControlKeyCodeDefine.UP, true);
				}
			}
			else if (zOffset < 0)
			{
				if (!m_keyController.containsDownKey(PlayerControlKeyCodeDefine.DOWN))
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.UP);
					m_keyController.addDownKey(PlayerControlKeyCodeDefine.DOWN, true);
				}
			}
			else
			{
				m_keyController.removeDownKey(PlayerControlKeyCodeDefine.DOWN);
				m_keyController.removeDownKey(PlayerControlKeyCodeDefine.UP);
			}
			
			if (yOffset > 0 && yOffset > getStepOffset())
			{
				m_keyController.addDownKey(PlayerControlKeyCodeDefine.JUMP, false);
			}
		}
		
		/// <summary>
		/// Same key mapping as the int overload but with no jump. With bOnce true the key is tapped
		/// (pressed now, released on the next updateKeys) instead of held; because it never enters
		/// the held list, it is tapped again on each call.
		/// </summary>
		protected void addKeyDown(float xOffset, float zOffset, bool bOnce)
		{
			if (xOffset > 0)
			{
				if (!m_keyController.containsDownKey(PlayerControlKeyCodeDefine.RIGHT))
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.LEFT);
					m_keyController.addDownKey(PlayerControlKeyCodeDefine.RIGHT, !bOnce);
				}
			}
			else if (xOffset < 0)
			{
				if (!m_keyController.containsDownKey(PlayerControlKeyCodeDefine.LEFT))
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.RIGHT);
					m_keyController.addDownKey(PlayerControlKeyCodeDefine.LEFT, !bOnce);
				}
			}
			else
			{
				m_keyController.removeDownKey(PlayerControlKeyCodeDefine.LEFT);
				m_keyController.removeDownKey(PlayerControlKeyCodeDefine.RIGHT);
			}
			
			if (zOffset > 0)
			{
				if (!m_keyController.containsDownKey(PlayerControlKeyCodeDefine.UP))
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.DOWN);
					m_keyController.addDownKey(PlayerControlKeyCodeDefine.UP, !bOnce);
				}
			}
			else if (zOffset < 0)
			{
				if (!m_keyController.containsDownKey(PlayerControlKeyCodeDefine.DOWN))
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.UP);
					m_keyController.addDownKey(PlayerControlKeyCodeDefine.DOWN, !bOnce);
				}
			}
			else
			{
				m_keyController.removeDownKey(PlayerControlKeyCodeDefine.DOWN);
				m_keyController.removeDownKey(PlayerControlKeyCodeDefine.UP);
			}
		}
		/// <summary>
		/// Reads the CharacterController's stepOffset, the height it can climb without jumping;
		/// returns 0 when no script or controller exists, so any positive rise then counts as a
		/// jump.
		/// </summary>
		protected float getStepOffset()
		{
			if (m_self.getPlayerScript() != null && m_self.getPlayerScript().getCharacterController() != null)
			{
				return m_self.getPlayerScript().getCharacterController().stepOffset;
			}
			return 0;
		}
		
		/// <summary>
		/// Releases every held simulated key at once and drops queued next-frame presses, but keeps
		/// the current cell, so steering continues next frame.
		/// </summary>
		protected void stopOnCell()
		{
			if (m_keyController != null)
			{
				m_keyController.removeAllDownKeys();
			}
		}
		
		/// <summary>
		/// Also clears the cell, which forces processStartCell on the next update; resetHostKey
		/// true also forgets recorded keys, so steering resumes even if they were blocking it.
		/// </summary>
		protected void stopOnCellAndReset(bool resetHostKey)
		{
			if (m_keyController != null)
			{
				m_keyController.removeAllDownKeys();
			}
			setCurrentCell(null);
			
			if (resetHostKey)
			{
				m_hostDownKeys.Clear();
			}
		}

		/// <summary>
		/// Chooses the first keys on a newly entered cell, reading m_currentCell, which updateAI
		/// has just set to cell. Dynamic cells release everything and leave movement to
		/// processCurrentCell, and active tags come next. Otherwise the goal direction is reduced
		/// to signs: getMoveDir (3, 0, -2) holds RIGHT and DOWN. A Trigger cell with no direction
		/// releases all keys.
		/// </summary>
		protected void processStartCell(CubeSceneCell cell)
		{
			if (m_currentCell.type == CubeSceneDefines.CellType.Dynamic)
			{
				stopOnCell();
				return;
			}
			
			if (processCellTags(m_currentCell))
			{
				return;
			}
			
			Vector3 dir = cell.getMoveDir(m_sceneLayout.getCurrentGoalIndex());
			// The int cast truncates toward zero, so a component such as 0.6 counts as no movement
			// on that axis.
			int xDir = (int)dir.x;
			int zDir = (int)dir.z;
			if (xDir != 0 || zDir != 0)
			{
				int calcXDir = xDir > 0 ? 1 : (xDir < 0 ? -1 : 0);
				int calcZDir = zDir > 0 ? 1 : (zDir < 0 ? -1 : 0);
				
				addKeyDown(calcXDir, calcZDir, 0);
				
				return;
			}
			
			if (cell.type == CubeSceneDefines.CellType.Trigger)
			{
				stopOnCell();
				return;
			}
		}

		/// <summary>
		/// Each steering frame this refreshes the cell and gives tags and triggerable Trigger cells
		/// first claim. It then limits time in walk-run state, compares the cell's goal direction
		/// with the held direction keys, and predicts one frame of walking to decide which keys to
		/// hold and whether to jump.
		/// </summary>
		protected void processCurrentCell()
		{
			setCurrentCell(m_sceneLayout.getCell(m_currentPos));
			if (processCellTags(m_currentCell))
			{
				return;
			}
			
			if (m_currentCell.type == CubeSceneDefines.CellType.Trigger && m_sceneLayout.canTriggerCell(m_currentCell))
			{
				// Triggering the cell replaces movement for this frame.
				m_sceneLayout.triggerCell(m_currentCell);
				return;
			}
			
			// Once walk-run state lasts longer than WALK_RUN_RESET_TIME, keys are released and the
			// cell cleared; entering it at Time.time 10.0 resets on the first frame after 10.5.
			if (m_self.getFighter().getPlayerDataMediator().isWalkRunState())
			{
				if (m_walkRunStartTime == 0)
				{
					m_walkRunStartTime = Time.time;
				}
				else
				{
					float currentTime = Time.time;
					if (currentTime - m_walkRunStartTime > WALK_RUN_RESET_TIME)
					{
						m_walkRunStartTime = 0;
						stopOnCellAndReset(false);
						return;
					}
				}
			}
			else
			{
				m_walkRunStartTime = 0;
			}
			
			// With step 1, cell directions are always -1, 0 or 1.
			int step = 1;
			
			Vector3 dir = m_currentCell.getMoveDir(m_sceneLayout.getCurrentGoalIndex());
			int xDir = (int)dir.x;
			int zDir = (int)dir.z;
			int cellXDir = xDir > 0 ? step : (xDir < 0 ? -step : 0);
			int cellZDir = zDir > 0 ? step : (zDir < 0 ? -step : 0);
			
			// Current held direction in cell terms: UP is +z, DOWN is -z, as addKeyDown maps the
			// move direction to keys.
			int heldXDir = m_keyController.containsDownKey(PlayerControlKeyCodeDefine.RIGHT) ? 1 : (m_keyController.containsDownKey(PlayerControlKeyCodeDefine.LEFT) ? -1 : 0);
			int heldZDir = m_keyController.containsDownKey(PlayerControlKeyCodeDefine.UP) ? 1 : (m_keyController.containsDownKey(PlayerControlKeyCodeDefine.DOWN) ? -1 : 0);
			
			// One frame of walking: walk speed x and y feed world x and z, scaled by getSpeedScale
			// and Time.deltaTime; speed (4, 3), scale 1 and deltaTime 0.02 give (0.08, 0, 0.06).
			Vector3 speed = Vector3.zero;
			speed.x = m_self.getFighter().getPlayerDataMediator().getWalkSpeed().x * m_self.getFighter().getPlayerDataMediator().getSpeedScale();
			speed.z = m_self.getFighter().getPlayerDataMediator().getWalkSpeed().y * m_self.getFighter().getPlayerDataMediator().getSpeedScale();
			speed *= Time.deltaTime;
			Vector3 checkPos = Vector3.zero;
			CubeSceneCell checkCell = null;
			// No direction key is held, so the cell's direction is adopted outright and pressed.
			if (heldXDir == 0 && heldZDir == 0)
			{
				m_currentXDir = cellXDir;
				m_currentZDir = cellZDir;
				
				if (cellXDir < 0)
				{
					speed.x = -speed.x;
				}
				else if (cellXDir == 0)
				{
					speed.x = 0;
				}
				// A positive cell z direction moves toward negative world z, the same flip
				// processCellTagMove applies before calling addKeyDown.
				if (cellZDir > 0)
				{
					speed.z = -speed.z;
				}
				else if (cellZDir == 0)
				{
					speed.z = 0;
				}
				
				checkPos = m_currentPos + speed;
				checkCell = m_sceneLayout.getCell(checkPos);
				// The probe lands outside the layout, so nothing is pressed this frame.
				if (checkCell == null)
				{
					return;
				}
				
				// On a Dynamic cell the probe cell is checked with raycasts. With ground found, a
				// needed jump passes a rise of 1, which jumps whenever the step offset is below 1;
				// otherwise the real height difference decides. Without ground, nothing is
				// pressed.
				if (m_currentCell.type == CubeSceneDefines.CellType.Dynamic)
				{
					bool hasJumpGround = false;
					bool hasJumpHeight = false;
					if (hasGround(checkCell.center, m_sceneLayout.cellSize * 0.5f, m_currentPos.y, m_self.getPlayerHeight() * 3, getStepOffset(), speed, ref hasJumpGround, ref hasJumpHeight))
					{
						if (hasJumpGround || hasJumpHeight)
						{
							addKeyDown(cellXDir, cellZDir, 1);
						}
						else
						{
							addKeyDown(cellXDir, cellZDir, checkCell.center.y - m_currentCell.center.y);
						}
					}
					return;
				}
				
				// Normal cell: the center height difference to the probe cell decides whether
				// addKeyDown also taps JUMP.
				addKeyDown(cellXDir, cellZDir, checkCell.center.y - m_currentCell.center.y);
				
				return;
			}
			
			// Keys are already held: any key pointing against or off the cell's direction on its
			// axis is released, and the cell direction is used. With no cell direction both axes
			// become 0, so the final addKeyDown releases all direction keys on non-Dynamic cells.
			if (cellXDir != 0 || cellZDir != 0)
			{
				if (heldXDir > 0 && cellXDir <= 0)
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.RIGHT);
				}
				else if (heldXDir < 0 && cellXDir >= 0)
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.LEFT);
				}
				if (heldZDir > 0 && cellZDir <= 0)
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.UP);
				}
				else if (heldZDir < 0 && cellZDir >= 0)
				{
					m_keyController.removeDownKey(PlayerControlKeyCodeDefine.DOWN);
				}
				heldXDir = cellXDir;
				heldZDir = cellZDir;
			}
			else
			{
				heldXDir = 0;
				heldZDir = 0;
			}
			
			
			m_currentXDir = heldXDir;
			m_currentZDir = heldZDir;

			if (heldXDir < 0)
			{
				speed.x = -speed.x;
			}
			else if (heldXDir == 0)
			{
				speed.x = 0;
			}
			if (heldZDir > 0)
			{
				speed.z = -speed.z;
			}
			else if (heldZDir == 0)
			{
				speed.z = 0;
			}
			
			checkPos = m_currentPos + speed;
			checkCell = m_sceneLayout.getCell(checkPos);
			if (checkCell == null)
			{
				// Leaving the layout with keys held releases them and clears the cell, whereas the
				// idle case above simply waits.
				stopOnCellAndReset(false);
				return;
			}
			
			// On a Dynamic cell, held keys stay as they are; only a JUMP tap is added when the
			// raycasts call for one, and missing ground releases every key.
			if (m_currentCell.type == CubeSceneDefines.CellType.Dynamic)
			{
				bool hasJumpGround = false;
				bool hasJumpHeight = false;
				if (hasGround(checkCell.center, m_sceneLayout.cellSize * 0.5f, m_currentPos.y, m_self.getPlayerHeight() * 3, getStepOffset(), speed, ref hasJumpGround, ref hasJumpHeight))
				{
					if (hasJumpGround || hasJumpHeight)
					{
						m_keyController.addDownKey(PlayerControlKeyCodeDefine.JUMP, false);
					}
				}
				else
				{
					stopOnCell();
				}
				return;
			}
			
			addKeyDown(heldXDir, heldZDir, checkCell.center.y - m_currentCell.center.y);
		}
		
		/// <summary>
		/// Handles only the highest-priority group: the reverse scan records the last tag's
		/// priority and skips lower ones, so with priorities [1, 3, 3] both 3s run and the 1 waits
		/// until they are done. A finished tag is removed, and removing during a reverse loop keeps
		/// earlier indices valid. Returns true while any top tag is active, which makes callers
		/// skip normal movement.
		/// </summary>
		protected bool processCellTags(CubeSceneCell cell)
		{
			if (m_currentTags.Count > 0)
			{
				int currentPriority = 0;
				bool success = false;
				int count = m_currentTags.Count;
				for (int i = count - 1; i >= 0; i--)
				{
					if (i == count - 1)
					{
						currentPriority = m_currentTags[i].priority;
					}
					else if (currentPriority > m_currentTags[i].priority)
					{
						continue;
					}
					
					// The as casts give null for the other type, so each tag runs in its own
					// handler, and a tag of neither type is removed at once.
					if (processCellTagMove(cell, m_currentTags[i] as CubeSceneCellTagMove) || processCellTagWait(cell, m_currentTags[i] as CubeSceneCellTagWait))
					{
						success = true;
					}
					else
					{
						m_currentTags.RemoveAt(i);
					}
				}
				return success;
			}
			return false;
		}
		
		/// <summary>
		/// Drives the fighter toward a point on the cell until a judge condition says it has
		/// arrived, then returns false so processCellTags drops the tag.
		/// </summary>
		protected bool processCellTagMove(CubeSceneCell cell, CubeSceneCellTagMove tag)
		{
			if (tag == null)
			{
				return false;
			}
			
			// If the fighter is in walk-run state, its keys are released and the walk-run timer
			// reset before the tag presses its own keys.
			if (m_self.getFighter().getPlayerDataMediator().isWalkRunState())
			{
				m_walkRunStartTime = 0;
				stopOnCell();
			}
			
			bool successMove = true;
			
			// Target point is at the player's height: moveDir 1 and 2 shift it half a cell along
			// +z and -z, 3 and 4 along -x and +x, and any other value keeps the center; with
			// cellSize 2, moveDir 4 targets center.x + 1.
			Vector3 oderCenter = cell.center;
			oderCenter.y = m_currentPos.y;
			if (tag.moveDir == 0)
			{
			}
			else if (tag.moveDir == 1)
			{
				oderCenter.z += m_sceneLayout.cellSize * 0.5f;
			}
			else if (tag.moveDir == 2)
			{
				oderCenter.z -= m_sceneLayout.cellSize * 0.5f;
			}
			else if (tag.moveDir == 3)
			{
				oderCenter.x -= m_sceneLayout.cellSize * 0.5f;
			}
			else if (tag.moveDir == 4)
			{
				oderCenter.x += m_sceneLayout.cellSize * 0.5f;
			}
			Vector3 oderOffset = oderCenter - m_currentPos;

			// Arrival test: judgeType above 1 or below -1 checks z, and 1 or -1 checks x. Positive
			// types need the position at or past target plus judgeDist; negative types need it at
			// or below target minus judgeDist. A judgeType of 0 uses straight distance under
			// judgeDist. With target.x 5, judgeDist 0.2 and judgeType 1, the tag finishes once x
			// reaches 5.2.
			if (tag.judgeType > 0)
			{
				if (tag.judgeType > 1)
				{
					if (m_currentPos.z >= oderCenter.z + tag.judgeDist)
					{
						oderOffset.z = oderCenter.z + tag.judgeDist - m_currentPos.z;
						successMove = false;
					}
				}
				else
				{
					if (m_currentPos.x >= oderCenter.x + tag.judgeDist)
					{
						oderOffset.x = oderCenter.x + tag.judgeDist - m_currentPos.x;
						successMove = false;
					}
				}
			}
			else if (tag.judgeType < 0)
			{
				if (tag.judgeType < -1)
				{
					if (m_currentPos.z <= oderCenter.z - tag.judgeDist)
					{
						oderOffset.z = oderCenter.z - tag.judgeDist - m_currentPos.z;
						successMove = false;
					}
				}
				else
				{
					if (m_currentPos.x <= oderCenter.x - tag.judgeDist)
					{
						oderOffset.x = oderCenter.x - tag.judgeDist - m_currentPos.x;
						successMove = false;
					}
				}
			}
			else
			{
				float dis = Vector3.Distance(m_currentPos, oderCenter);
				if (dis < tag.judgeDist)
				{
					successMove = false;
				}
			}
			
			if (!successMove)
			{
				// On arrival, stopOnEnd releases all keys; without it, held keys carry on until
				// something else changes them.
				if (tag.stopOnEnd)
				{
					stopOnCell();
				}
				return false;
			}
			
			// World z is negated into key direction; keyType 1 taps toward the target and 2 holds,
			// while any other value presses nothing yet keeps the tag active.
			if (tag.keyType == 1)
			{
				oderOffset.z = -oderOffset.z;
				addKeyDown(oderOffset.x, oderOffset.z, true);
			}
			else if (tag.keyType == 2)
			{
				oderOffset.z = -oderOffset.z;
				addKeyDown(oderOffset.x, oderOffset.z, false);
			}
			
			return true;
		}
		
		/// <summary>
		/// Keeps control while the cloned tag's time stays positive, counting it down by frame
		/// time; a time of 0.5 at a steady 0.02 s per frame lasts about 25 frames, and clearing the
		/// cell reloads a fresh clone.
		/// </summary>
		protected bool processCellTagWait(CubeSceneCell cell, CubeSceneCellTagWait tag)
		{
			if (tag == null)
			{
				return false;
			}
			
			if (tag.time <= 0)
			{
				return false;
			}
			
			tag.time -= Time.deltaTime;
			return true;
		}

		/// <summary>
		/// Ground probe for Dynamic cells. On the side the speed points to (diagonally when both
		/// axes move), a downward ray starts at vy + checkHeight/2 and spans checkHeight. A hit
		/// means ground, and hasJumpHeight is set when the hit is at least stepOffset above vy. A
		/// miss but a hit at twice the distance sets hasJumpGround, meaning ground only lies
		/// further out. Zero speed or two misses return false; rays hit only
		/// GameCommonInfo.getHitAvailableLayers().
		/// </summary>
		protected bool hasGround(Vector3 center, float radius, float vy, float checkHeight, float stepOffset, Vector3 speed, ref bool hasJumpGround, ref bool hasJumpHeight)
		{
			hasJumpGround = false;
			hasJumpHeight = false;
			
			// Reach per axis is radius plus the speed's size plus 0.5: with cellSize 2 (radius 1)
			// and speed.x 0.1, radiusX is 1.6, so rays drop at center.x + 1.6 and then at + 3.2.
			float radiusX = radius + (speed.x < 0 ? -speed.x : speed.x);
			float radiusZ = radius + (speed.z < 0 ? -speed.z : speed.z);
			radiusX += 0.5f;
			radiusZ += 0.5f;
			Vector3 startPos = center;
			startPos.y = vy + checkHeight * 0.5f;
			RaycastHit hitInfo;
			if (speed.x > 0 && speed.z > 0)
			{
				startPos.x = center.x + radiusX;
				startPos.z = center.z + radiusZ;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpHeight = hitInfo.point.y - vy >= stepOffset;
					return true;
				}
				
				startPos.x = center.x + radiusX * 2;
				startPos.z = center.z + radiusZ * 2;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpGround = true;
					return true;
				}
			}
			else if (speed.x < 0 && speed.z < 0)
			{
				startPos.x = center.x - radiusX;
				startPos.z = center.z - radiusZ;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpHeight = hitInfo.point.y - vy >= stepOffset;
					return true;
				}
				
				startPos.x = center.x - radiusX * 2;
				startPos.z = center.z - radiusZ * 2;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpGround = true;
					return true;
				}
			}
			else if (speed.x < 0 && speed.z > 0)
			{
				startPos.x = center.x - radiusX;
				startPos.z = center.z + radiusZ;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpHeight = hitInfo.point.y - vy >= stepOffset;
					return true;
				}
				
				startPos.x = center.x - radiusX * 2;
				startPos.z = center.z + radiusZ * 2;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpGround = true;
					return true;
				}
			}
			else if (speed.x > 0 && speed.z < 0)
			{
				startPos.x = center.x + radiusX;
				startPos.z = center.z - radiusZ;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpHeight = hitInfo.point.y - vy >= stepOffset;
					return true;
				}
				
				startPos.x = center.x + radiusX * 2;
				startPos.z = center.z - radiusZ * 2;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpGround = true;
					return true;
				}
			}
			else if (speed.x > 0)
			{
				startPos.x = center.x + radiusX;
				startPos.z = center.z;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpHeight = hitInfo.point.y - vy >= stepOffset;
					return true;
				}
				
				startPos.x = center.x + radiusX * 2;
				startPos.z = center.z;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpGround = true;
					return true;
				}
			}
			else if (speed.x < 0)
			{
				startPos.x = center.x - radiusX;
				startPos.z = center.z;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpHeight = hitInfo.point.y - vy >= stepOffset;
					return true;
				}
				
				startPos.x = center.x - radiusX * 2;
				startPos.z = center.z;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpGround = true;
					return true;
				}
			}
			else if (speed.z > 0)
			{
				startPos.x = center.x;
				startPos.z = center.z + radiusZ;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpHeight = hitInfo.point.y - vy >= stepOffset;
					return true;
				}
				
				startPos.x = center.x;
				startPos.z = center.z + radiusZ * 2;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpGround = true;
					return true;
				}
			}
			else if (speed.z < 0)
			{
				startPos.x = center.x;
				startPos.z = center.z - radiusZ;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpHeight = hitInfo.point.y - vy >= stepOffset;
					return true;
				}
				
				startPos.x = center.x;
				startPos.z = center.z - radiusZ * 2;
				if (Physics.Raycast(startPos, Vector3.down, out hitInfo, checkHeight, GameCommonInfo.getHitAvailableLayers()))
				{
					hasJumpGround = true;
					return true;
				}
			}
			
			return false;
		}
		
		public override void onFightPlayerKeyDown(IFightPlayer fightPlayer, int keyCode)
		{
			base.onFightPlayerKeyDown(fightPlayer, keyCode);
			
			if (m_sceneLayout == null)
			{
				return;
			}
			
			// Steering is inactive with no recorded keys and no cell, so the key is ignored.
			if (m_hostDownKeys.Count <= 0 && m_currentCell == null)
			{
				return;
			}
			
			// On the first recorded key, the controller forgets that key's pending release and
			// queued press, releases every other simulated key at once, and empties its lists, so
			// the AI never later releases the pressed key. Later keys only drop their pending
			// release and queued press. Attack keys are not recorded but still clear the cell
			// below.
			if (!PlayerControlKeyCodeDefine.isAttackKeyCode(keyCode))
			{
				if (m_hostDownKeys.Count <= 0)
				{
					if (m_keyController != null)
					{
						m_keyController.removeUpKey(keyCode);
						m_keyController.removeNextDownKey(keyCode);
						m_keyController.removeDownKeysWithout(keyCode);
						m_keyController.clearAllDownKeys();
					}
					
					m_hostDownKeys.Add(keyCode);
				}
				else if (!m_hostDownKeys.Contains(keyCode))
				{
					if (m_keyController != null)
					{
						m_keyController.removeUpKey(keyCode);
						m_keyController.removeNextDownKey(keyCode);
					}
					
					m_hostDownKeys.Add(keyCode);
				}
			}
			
			// Clearing the cell makes steering restart from processStartCell once recorded keys
			// are released.
			setCurrentCell(null);
		}
		
		public override void onFightPlayerKeyUp(IFightPlayer fightPlayer, int keyCode)
		{
			base.onFightPlayerKeyUp(fightPlayer, keyCode);
			
			if (m_hostDownKeys.Count <= 0)
			{
				return;
			}
			
			// Keys not in the list are ignored; releasing the last one releases all simulated keys
			// and clears the cell so steering resumes.
			int index = m_hostDownKeys.IndexOf(keyCode);
			if (index != -1)
			{
				m_hostDownKeys.RemoveAt(index);
				if (m_hostDownKeys.Count <= 0)
				{
					stopOnCellAndReset(false);
				}
			}
		}
		
		/// <summary>
		/// Any behavior start cancels steering completely: simulated keys are released, recorded
		/// keys forgotten and the cell cleared.
		/// </summary>
		public void onFightPlayerDoBehaviorStart(IFightPlayer fightPlayer, DoBehaviorParams behaviorParam)
		{
			if (m_sceneLayout == null)
			{
				return;
			}
			
			if (m_keyController != null)
			{
				m_keyController.removeAllKeys();
			}
			m_hostDownKeys.Clear();
			setCurrentCell(null);
		}
		
		public void onFightPlayerDoBehaviorEnd(IFightPlayer fightPlayer, DoBehaviorParams behaviorParam)
		{
		}
		
		public void onFightPlayerCollisionHitSides(IFightPlayer fightPlayer, Vector3 fromPosition, Vector3 toPosition)
		{
			if (m_sceneLayout == null)
			{
				return;
			}
			
			if (m_currentCell == null)
			{
				return;
			}
			
			if (m_keyController == null)
			{
				return;
			}
			
			// On a non-Dynamic cell while moving, a JUMP tap is queued for the next updateKeys.
			// Otherwise a tap goes against the blocked displacement: x growing from fromPosition
			// to toPosition gives LEFT, and z growing gives DOWN. A tap on a key the controller
			// currently holds releases that key instead, per addDownKey.
			if (m_currentCell.type != CubeSceneDefines.CellType.Dynamic)
			{
				if (m_currentXDir != 0 || m_currentZDir != 0)
				{
					m_keyController.addNextDownKey(PlayerControlKeyCodeDefine.JUMP, false);
					return;
				}
			}

			if (toPosition.x > fromPosition.x)
			{
				m_keyController.addDownKey(PlayerControlKeyCodeDefine.LEFT, false);
			}
			else if (toPosition.x < fromPosition.x)
			{
				m_keyController.addDownKey(PlayerControlKeyCodeDefine.RIGHT, false);
			}
			
			if (toPosition.z > fromPosition.z)
			{
				m_keyController.addDownKey(PlayerControlKeyCodeDefine.DOWN, false);
			}
			else if (toPosition.z < fromPosition.z)
			{
				m_keyController.addDownKey(PlayerControlKeyCodeDefine.UP, false);
			}
		}
	}
}
