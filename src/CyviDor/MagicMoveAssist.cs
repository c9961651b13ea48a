/*
 * Lets the player drag a target with the mouse. A mouse press that passes the base's distance and
 * hit checks starts a drag. On each later frame the target moves by the change in the mouse's
 * projected world point, and releasing the mouse ends the drag. Each frame's step is held between
 * per-axis speed bounds and then snapped into a graph of linked MagicMoveCell boxes before it is
 * written back. While dragging, a line runs from getPlayerPosition() to the target, and a sound
 * plays only on frames with movement. On release, call() runs if the target lies within destRadius
 * of destTransform on every enabled axis.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class MagicMoveAssist : MagicAssistBase
	{
		/// <summary>
		/// Axis switches. Only enabled axes receive the mouse step, are snapped to cells and are
		/// tested in endMove. With yMove off and zMove on, calMoveDestination also turns vertical
		/// mouse motion into z depth.
		/// </summary>
		public bool xMove = true;
		public bool yMove = false;
		public bool zMove = true;

		/// <summary>
		/// Shared cell size per axis, used by any MagicMoveCell whose own size component is zero or
		/// negative.
		/// </summary>
		public Vector3 moveCellSize = Vector3.zero;
		/// <summary>
		/// Cells the target may occupy. When the list is empty no snapping happens and the target
		/// moves freely.
		/// </summary>
		public List<MagicMoveCell> moveCells = new List<MagicMoveCell>();

		/// <summary>
		/// Per-axis speeds in units per second, with zero or less turning a limit off. They are
		/// multiplied by Time.deltaTime to give each frame's step bounds.
		/// </summary>
		public Vector3 maxSpeed = Vector3.zero;
		public Vector3 minSpeed = Vector3.zero;

		/// <summary>
		/// Resolved to a player by uniqueID when a drag starts. Without a player, the base target
		/// position is moved instead.
		/// </summary>
		public RoleSpriteConfig targetRole = null;
		public Transform destTransform;
		/// <summary>
		/// Half-width of the accept box around destTransform, applied separately on each enabled
		/// axis.
		/// </summary>
		public float destRadius = 0f;

		public bool useDefaultAudio = true;
		public string audioId_move = string.Empty;
		public float audioHeight = 0f;

		private IPlayer m_targetPlayer = null;
		private ModelUILiner m_magicLiner = null;
		private Vector3 m_targetPosition = Vector3.zero;
		private bool m_moving = false;
		private RaycastHit m_moveHit;
		private Vector3 m_moveDestination = Vector3.zero;
		/// <summary>
		/// Destination from the previous frame. Its difference to m_moveDestination is the raw step
		/// applied to the target.
		/// </summary>
		private Vector3 m_moveDestinationLast = Vector3.zero;
		private Vector3 m_groundPosition = Vector3.zero;
		private SoundLocation m_soundLoc = null;
		/// <summary>
		/// Keeps playAudio from restarting the sound on every moving frame and lets stopAudio do
		/// nothing when idle.
		/// </summary>
		private bool m_audioPlaying = false;
		private bool m_movedOnFrame = false;

		public override void init ()
		{
			base.init ();
		}

		protected override void update ()
		{
			// Idle: a drag begins only on the press frame, and only if the distance and mouse-hit
			// checks both pass.
			if (!m_moving) {
				if (MouseState.instance.isMouseDownRightNow () && 
					isInDistance () && 
					isMouseHit ()) {
					activeMove ();
				}
			} else {
				// endMove runs first so the goal test sees the final dragged position before the
				// drag state is torn down.
				if (MouseState.instance.isMouseUpRightNow ()) {
					endMove ();
					deactiveMove ();
				} else {
					m_movedOnFrame = false;
					// The step below is mouse motion since the last frame, not the distance to the
					// mouse point, so any part removed by the speed cap is never made up on later
					// frames.
					m_moveDestinationLast.Set (m_moveDestination.x, m_moveDestination.y, m_moveDestination.z);

					m_targetPosition = getTargetPlayerPosition ();

					updateMagicLiner (getTargetPlayerBodyPosition ());

					// 计算目的地
					calMoveDestination (ref m_moveDestination, MouseState.instance.getMousePosition (), Camera.main.transform.position, m_targetPosition, !yMove && zMove);

					// The minimum is applied first, then the maximum, and the step keeps its sign;
					// a zero step stays zero. Example: minSpeed.x 2, maxSpeed.x 5 and dt 0.02 give
					// bounds of 0.04 and 0.1, so a step of 0.01 becomes 0.04 and -0.3 becomes
					// -0.1. If the minimum exceeds the maximum, the maximum wins.
					if (xMove) {
						// 计算X移动速度是否超限
						float xMax = m_moveDestination.x - m_moveDestinationLast.x;
						if (minSpeed.x > 0f) {
							// 下限速度
							float xMin = minSpeed.x * Time.deltaTime;
							if (xMax > 0f) {
								xMax = Mathf.Max(xMax, xMin);
							} else if (xMax < 0f) {
								xMax = Mathf.Min(xMax, -xMin);
							}
						}
						if (maxSpeed.x > 0f) {
							// 上限速度
							float xMin = maxSpeed.x * Time.deltaTime;
							if (xMax > 0f) {
								xMax = Mathf.Min(xMax, xMin);
							} else if (xMax < 0f) {
								xMax = Mathf.Max(xMax, -xMin);
							}
						}
						
						m_targetPosition.x += xMax;

						if (xMax != 0f) {
							m_movedOnFrame = true;
						}
					}

					// Same clamping as x, applied to y only when yMove is on.
					if (yMove) {
						// 计算Y移动速度是否超限
						float yMax = m_moveDestination.y - m_moveDestinationLast.y;
						if (minSpeed.y > 0f) {
							// 下限速度
							float yMin = minSpeed.y * Time.deltaTime;
							if (yMax > 0f) {
								yMax = Mathf.Max(yMax, yMin);
							} else if (yMax < 0f) {
								yMax = Mathf.Min(yMax, -yMin);
							}
						}
						if (maxSpeed.y > 0f) {
							// 上限速度
							float yMin = maxSpeed.y * Time.deltaTime;
							if (yMax > 0f) {
								yMax = Mathf.Min(yMax, yMin);
							} else if (yMax < 0f) {
								yMax = Mathf.Max(yMax, -yMin);
							}
						}
						
						m_targetPosition.y += yMax;

						if (yMax != 0f) {
							m_movedOnFrame = true;
						}
					}

					// Same clamping for z.
					if (zMove) {
						// 计算Z移动速度是否超限
						float zMax = m_moveDestination.z - m_moveDestinationLast.z;
						if (minSpeed.z > 0f) {
							// 下限速度
							float zMin = minSpeed.z * Time.deltaTime;
							if (zMax > 0f) {
								zMax = Mathf.Max(zMax, zMin);
							} else if (zMax < 0f) {
								zMax = Mathf.Min(zMax, -zMin);
							}
						}
						if (maxSpeed.z > 0f) {
							// 上限速度
							float zMin = maxSpeed.z * Time.deltaTime;
							if (zMax > 0f) {
								zMax = Mathf.Min(zMax, zMin);
							} else if (zMax < 0f) {
								zMax = Mathf.Max(zMax, -zMin);
							}
						}
						
						m_targetPosition.z += zMax;

						if (zMax != 0f) {
							m_movedOnFrame = true;
						}
					}

					// 按方块规则调整 m_targetPosition
					warpMovePosition (ref m_targetPosition);

					// 设置新坐标
					setTargetPlayerPosition (m_targetPosition);

					// 音效
					if (m_movedOnFrame) {
						playAudio ();
					} else {
						// Stops on any frame without movement, for example while the mouse is held
						// still.
						stopAudio ();
					}
				}
			}
		}

		/// <summary>
		/// 计算拖动物体坐标
		/// </summary>
		protected void calMoveDestination (ref Vector3 destination, Vector3 screenPosition, Vector3 cameraPosition, Vector3 targetPosition, bool calZ)
		{
			// ScreenToWorldPoint reads z as depth from the camera. Using the target's z offset
			// from the camera puts the point at the target's depth when the camera looks along
			// world z.
			screenPosition.z = m_targetPosition.z - cameraPosition.z;

			destination = Camera.main.ScreenToWorldPoint (screenPosition);

			if (calZ) {

				float z = 0f;
				// Angle between the camera's forward vector and world +z, that is, the camera's
				// tilt.
				float cameraAngle = Vector3.Angle (-Camera.main.transform.forward, Vector3.back);
				Vector3 targetPlayerPos = cameraPosition - targetPosition;
				targetPlayerPos.y = 0.0f;

				// Probes downward from 2 units above the projected point over 4 units, so ground
				// within 2 units above or below it is found. On a miss, the target's own position
				// is used as ground.
				if (Physics.Raycast (destination + new Vector3 (0f, 2f, 0f), Vector3.down, out m_moveHit, 4f, GameCommonInfo.getHitAvailableLayers ())) {
					m_groundPosition = m_moveHit.point;
				} else {
					m_groundPosition = m_targetPosition;
				}
				
				
				if (m_groundPosition.y == destination.y) {
					z = 0f;
				} else {
					// The vertical gap divided by the tangent of the tilt gives the depth shift.
					// At 45 degrees, a point 1 unit above ground moves 1 unit further in z; at 30
					// degrees it moves about 1.73. A point below ground moves back by the same
					// amount.
					z = Mathf.Abs (destination.y - m_groundPosition.y);
					z /= Mathf.Tan (cameraAngle * Mathf.Deg2Rad);
					// 上下
					if (m_groundPosition.y > destination.y) {
						z = -z;
					}

					destination.z += z;
				}
			}
		}

		/// <summary>
		/// 按方块规则调整移动目的地
		/// </summary>
		protected void warpMovePosition (ref Vector3 pos)
		{
			if (moveCells.Count > 0) {
				MagicMoveCell tempCell = null;
				float tempDistance = 0f;
				float tempDis = 0f;
				// 计算最近的cell
				for (int i = 0, count = moveCells.Count; i < count; i++) {
					// Picks the nearest cell by straight-line distance to its transform. On ties,
					// the earlier cell in the list is kept.
					if (tempCell == null) {
						tempCell = moveCells[i];
						tempDistance = Vector3.Distance (pos, moveCells [i].transform.position);
					} else {
						tempDis = Vector3.Distance (pos, moveCells [i].transform.position);
						if (tempDis < tempDistance) {
							tempCell = moveCells[i];
							tempDistance = tempDis;
						}
					}
				}

				// 寻找对应位置的cell
				if (tempCell != null) {
					// Each axis starts from this nearest cell, not from the cell an earlier axis
					// walked to.
					warpMovePositionX (tempCell, ref pos);
					warpMovePositionY (tempCell, ref pos);
					warpMovePositionZ (tempCell, ref pos);
				}
			}
		}

		protected void warpMovePositionX (MagicMoveCell cell, ref Vector3 pos)
		{
			if (xMove) {
				Vector3 cellPos = cell.transform.position;
				// Positions within this half-extent stay untouched.
				float min = (cell.size.x > 0f) ? cell.size.x : moveCellSize.x;
				min *= 0.5f;
				
				// Past the half-extent, hand over to the linked neighbour; at an open edge, clamp
				// to the border. Two cells linked to each other clamp pos lying in the gap between
				// them to the border. A longer loop of links that never contains pos would recurse
				// without end.
				if (pos.x < cellPos.x - min) {
					// Example: a cell at x 0 and its left link at x -3, both size 2 and linked
					// both ways. A pos.x of -1.5 lies in the gap between them and is clamped to
					// -1, while -2.5 is handed to the left cell, which keeps it.
					if (cell.left != null && !(cell.left.right == cell && pos.x > cell.left.transform.position.x + halfSize (cell.left.size.x, moveCellSize.x))) {
						warpMovePositionX (cell.left, ref pos);
					} else {
						pos.x = cellPos.x - min;
					}
				} else if (pos.x > cellPos.x + min) {
					if (cell.right != null && !(cell.right.left == cell && pos.x < cell.right.transform.position.x - halfSize (cell.right.size.x, moveCellSize.x))) {
						warpMovePositionX (cell.right, ref pos);
					} else {
						pos.x = cellPos.x + min;
					}
				}
			}
		}

		protected void warpMovePositionY (MagicMoveCell cell, ref Vector3 pos)
		{
			if (yMove) {
				Vector3 cellPos = cell.transform.position;
				float min = (cell.size.y > 0f) ? cell.size.y : moveCellSize.y;
				min *= 0.5f;
				
				// Same handover-or-clamp rule as x, using the down and up links.
				if (pos.y < cellPos.y - min) {
					if (cell.down != null && !(cell.down.up == cell && pos.y > cell.down.transform.position.y + halfSize (cell.down.size.y, moveCellSize.y))) {
						warpMovePositionY (cell.down, ref pos);
					} else {
						pos.y = cellPos.y - min;
					}
				} else if (pos.y > cellPos.y + min) {
					if (cell.up != null && !(cell.up.down == cell && pos.y < cell.up.transform.position.y - halfSize (cell.up.size.y, moveCellSize.y))) {
						warpMovePositionY (cell.up, ref pos);
					} else {
						pos.y = cellPos.y + min;
					}
				}
			}
		}

		protected void warpMovePositionZ (MagicMoveCell cell, ref Vector3 pos)
		{
			if (zMove) {
				Vector3 cellPos = cell.transform.position;
				float min = (cell.size.z > 0f) ? cell.size.z : moveCellSize.z;
				min *= 0.5f;
				
				// Same rule on z, using the back and forward links.
				if (pos.z < cellPos.z - min) {
					if (cell.back != null && !(cell.back.forward == cell && pos.z > cell.back.transform.position.z + halfSize (cell.back.size.z, moveCellSize.z))) {
						warpMovePositionZ (cell.back, ref pos);
					} else {
						pos.z = cellPos.z - min;
					}
				} else if (pos.z > cellPos.z + min) {
					if (cell.forward != null && !(cell.forward.back == cell && pos.z < cell.forward.transform.position.z - halfSize (cell.forward.size.z, moveCellSize.z))) {
						warpMovePositionZ (cell.forward, ref pos);
					} else {
						pos.z = cellPos.z + min;
					}
				}
			}
		}

		/// <summary>
		/// Finds a neighbour's facing edge from its own size, or from the shared size when its own
		/// is not positive.
		/// </summary>
		private float halfSize (float cellSize, float sharedSize)
		{
			return ((cellSize > 0f) ? cellSize : sharedSize) * 0.5f;
		}

		/// <summary>
		/// 初始化磁力线
		/// </summary>
		protected void initMagicLiner ()
		{
			// Created once and reused across drags. It has no parent object, is named after this
			// object, and stays cleared and hidden until activeMagicLiner shows it.
			if (m_magicLiner == null) {
				m_magicLiner = NGUITools.AddChild<ModelUILiner> (null);
				m_magicLiner.name = string.Format ("{0}_liner", name);
				m_magicLiner.setMaterial(GameCommonRes.instance.material_magicDot);
				m_magicLiner.setWidth4(new Vector4(0.58f, 0.58f, 0.58f, 0.08f));
				m_magicLiner.floatCellTime = 2f;

				m_magicLiner.clear ();
				m_magicLiner.hide ();
			}
		}

		/// <summary>
		/// 激活磁力线
		/// </summary>
		protected void activeMagicLiner (Vector3 from, Vector3 to)
		{
			initMagicLiner ();

			m_magicLiner.setStartPoint (from);
			m_magicLiner.setEndPoint (to);
			m_magicLiner.updateLiner ();
			m_magicLiner.show ();
		}

		protected void updateMagicLiner (Vector3 to)
		{
			// No line exists before the first drag, so earlier updates do nothing.
			if (m_magicLiner == null) {
				return;
			}

			m_magicLiner.setStartPoint (getPlayerPosition ());
			m_magicLiner.moveTo (to, false, false);
		}

		/// <summary>
		/// 这个目标玩家的身体位置
		/// </summary>
		protected Vector3 getTargetPlayerBodyPosition ()
		{
			if (m_targetPlayer != null) {
				// Raises the feet position by half the player's height, so the line ends at
				// mid-body.
				return m_targetPlayer.getPosition3() + new Vector3 (0f, m_targetPlayer.getPlayerHeight () * 0.5f, 0f);
			}
			return getTargetPosition ();
		}

		/// <summary>
		/// 获取目标玩家的位置
		/// </summary>
		protected Vector3 getTargetPlayerPosition ()
		{
			if (m_targetPlayer != null) {
				return m_targetPlayer.getPosition3 ();
			}
			return getTargetPosition ();
		}

		/// <summary>
		/// 设置目标玩家的位置
		/// </summary>
		protected void setTargetPlayerPosition (Vector3 pos)
		{
			if (m_targetPlayer != null) {
				m_targetPlayer.setPosition3 (pos);
			} else {
				setTargetPosiiton (pos);
			}
		}

		/// <summary>
		/// 获取目标transform
		/// </summary>
		protected Transform getTargetTransform ()
		{
			// Prefers the player's visual object, which playAudio uses as the sound anchor.
			if (m_targetPlayer != null && m_targetPlayer.getVisualObject () != null) {
				return m_targetPlayer.getVisualObject ().transform;
			}
			return base.getTargetTransform ();
		}

		/// <summary>
		/// 反激活磁力线
		/// </summary>
		protected void deactiveMagicLiner ()
		{
			if (m_magicLiner != null) {
				m_magicLiner.clear ();
				m_magicLiner.hide ();
			}
		}

		protected void activeMove ()
		{
			// Pressing again while already dragging has no effect.
			if (m_moving) {
				return;
			}

			m_moving = true;

			// A found player is kept for later drags; if none is found, the lookup is tried again
			// on the next drag.
			if (m_targetPlayer == null && targetRole != null) {
				m_targetPlayer = ApplicationControllerCenter.getInstance ().battleApplicationController ().getPlayerByID (targetRole.uniqueID);
			}

			// Seeding the destination here makes the first frame's step equal to the mouse motion
			// since the press. Without it, the step would be measured from an old or zero
			// destination and the target would jump.
			m_targetPosition = getTargetPlayerPosition ();

			// 计算目的地
			calMoveDestination (ref m_moveDestination, MouseState.instance.getMousePosition (), Camera.main.transform.position, m_targetPosition, !yMove && zMove);

			// A resolved player also notifies the guide and has gravity switched off for the drag,
			// which deactiveMove undoes.
			if (m_targetPlayer != null) {
				// 激活磁力线
				ApplicationControllerCenter.getInstance ().guideApplicationcontroller().notifyGuideComplete("DRAG_MAGIC_START");
				m_targetPlayer.getFighter ().getPlayerDataMediator ().setIgnoreGravity (true,false);
				activeMagicLiner (getPlayerPosition (), getTargetPlayerBodyPosition ());
			} else {
				activeMagicLiner (getPlayerPosition (), getTargetPlayerPosition ());
			}
		}

		protected void deactiveMove ()
		{
			// The guard stops teardown from running twice, as with a mouse release followed by
			// clearUpdate. The audio stop below is forced, so it runs even when the flag shows
			// nothing playing.
			if (!m_moving) {
				return;
			}

			m_moving = false;

			// 停止音效
			stopAudio (true);

			deactiveMagicLiner ();

			if (m_targetPlayer != null) {
				m_targetPlayer.getFighter ().getPlayerDataMediator ().setIgnoreGravity (false,false);
			}
		}

		protected void endMove ()
		{
			// With no goal transform, a release only ends the drag and call() never runs.
			if (destTransform == null) {
				return;
			}

			Vector3 target = getTargetPlayerPosition ();
			Vector3 dest = destTransform.position;
			// Each enabled axis must lie within dest plus or minus destRadius, bounds included,
			// and disabled axes are skipped. Example: dest.x 5 with radius 0.5 accepts target.x
			// from 4.5 to 5.5.
			if (xMove) {
				// x对比
				if (target.x < dest.x - destRadius) {
					return;
				}

				if (target.x > dest.x + destRadius) {
					return;
				}
			}

			if (yMove) {
				// y对比
				if (target.y < dest.y - destRadius) {
					return;
				}

				if (target.y > dest.y + destRadius) {
					return;
				}
			}

			if (zMove) {
				// z对比
				if (target.z < dest.z - destRadius) {
					return;
				}

				if (target.z > dest.z + destRadius) {
					return;
				}
			}

			call ();
		}

		protected override void clearUpdate ()
		{
			base.clearUpdate ();

			// Clearing updates also ends a drag in progress, restoring gravity and hiding the
			// line.
			deactiveMove ();
		}

		protected void playAudio (bool forced = false)
		{
			if (!forced && m_audioPlaying) {
				return;
			}

			// The default sound takes priority. The custom id is used only when useDefaultAudio is
			// off and the id is non-empty; otherwise nothing plays and the flag stays false.
			if (useDefaultAudio) {
				m_audioPlaying = true;

				// The location object is made once and pointed at the current target transform on
				// later plays.
				if (m_soundLoc == null) {
					m_soundLoc = new SoundLocation (getTargetTransform (), audioHeight);
				} else {
					m_soundLoc.setLocation (getTargetTransform (), audioHeight);
				}
				ApplicationControllerCenter.getInstance ().audioApplicationController ().playEnvironmentSound (GameCommonRes.instance. audioId_effectMagicMove, SoundLocation.Type.Location, m_soundLoc, SoundTrack.PlayStyle.Common, 0f, 0f, 1, 1f, 1f, AudioPlayer.StartMode.Immediate);
			} else if (!string.IsNullOrEmpty (audioId_move)) {
				m_audioPlaying = true;

				if (m_soundLoc == null) {
					m_soundLoc = new SoundLocation (getTargetTransform (), audioHeight);
				} else {
					m_soundLoc.setLocation (getTargetTransform (), audioHeight);
				}
				ApplicationControllerCenter.getInstance ().audioApplicationController ().playEnvironmentSound (audioId_move, SoundLocation.Type.Location, m_soundLoc, SoundTrack.PlayStyle.Common, 0f, 0f, 1, 1f, 1f, AudioPlayer.StartMode.Immediate);
			}
		}

		protected void stopAudio (bool forced = false)
		{
			if (!forced && !m_audioPlaying) {
				return;
			}

			// Stops whichever sound id playAudio would pick.
			if (useDefaultAudio) {
				m_audioPlaying = false;

				ApplicationControllerCenter.getInstance ().audioApplicationController ().stopEnvironmentSound (GameCommonRes.instance. audioId_effectMagicMove, AudioPlayer.StopMode.Immediate);
			} else if (!string.IsNullOrEmpty (audioId_move)) {
				m_audioPlaying = false;

				ApplicationControllerCenter.getInstance ().audioApplicationController ().stopEnvironmentSound (audioId_move, AudioPlayer.StopMode.Immediate);
			}
		}
	}

	/// <summary>
	/// 拖动魔法指定的点
	/// </summary>
	public class MagicMoveCell : MonoBehaviour
	{
		/// <summary>
		/// Neighbour links, one per direction. Null marks an open edge, where the drag is clamped
		/// to the cell border.
		/// </summary>
		public MagicMoveCell left = null;
		public MagicMoveCell right = null;
		public MagicMoveCell forward = null;
		public MagicMoveCell back = null;
		public MagicMoveCell up = null;
		public MagicMoveCell down = null;
		/// <summary>
		/// A zero or negative component falls back to the assist's moveCellSize.
		/// </summary>
		public Vector3 size = Vector3.zero;
	}
}
