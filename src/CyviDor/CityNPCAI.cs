/*
 * Runs a city NPC's idle life and its talk lines. When a player is assigned, it loads a
 * comma-separated pool of text and a condition string for that role, and parses the condition
 * string into TalkInfo groups. Each frame, onUpdate takes a behavior from behaviorPool, and
 * updateBehavior drives it until it ends, after which the next one is picked relative to the last.
 * Trigger-area events from the local player replace the current behavior through doBehavior. Move
 * actions report back through onActionCompleted, which clears m_moving; updateBehavior polls that
 * flag to reissue or finish moves.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.enm;

namespace CyviDor
{
	public class CityNPCAI : CityAI, ISceneTriggerAreaEventListener, IFightActionEventListener
	{
		/// <summary>
		/// One condition group and the indices of its lines into m_talkPool; getLine walks the
		/// lines in order and parks each used index in usedLines, so every line is shown once
		/// before any repeats.
		/// </summary>
		public class TalkInfo
		{
			public int conditionCount;
			public List<KeyValuePair> conditions = new List<KeyValuePair>();
			public List<int> lines = new List<int>();
			public List<int> usedLines = new List<int>();
			/// <summary>
			/// Puts used indices back at the front in the order they were used, so once lines is
			/// empty the original order returns, e.g. lines [] and used [4,7,9] become lines
			/// [4,7,9].
			/// </summary>
			public void reset()
			{
				if(usedLines.Count > 0)
				{
					lines.InsertRange(0, usedLines);
					usedLines.Clear();
				}
			}
			/// <summary>
			/// Gives the next index, refilling once from usedLines when exhausted; -1 comes back
			/// only when the group has no lines at all. With lines [4,7], calls return 4, 7, 4, 7
			/// and so on.
			/// </summary>
			public int getLine()
			{
				if(lines.Count > 0)
				{
					int line = lines[0];
					lines.RemoveAt(0);
					usedLines.Add(line);
					return line;
				}
				reset();
				if(lines.Count > 0)
				{
					int line = lines[0];
					lines.RemoveAt(0);
					usedLines.Add(line);
					return line;
				}
				return -1;
			}
		}
		
		/// <summary>
		/// Must be assigned before the first onUpdate, which dereferences it without a check.
		/// </summary>
		public CityAIBehaviorPool behaviorPool = null;
		/// <summary>
		/// Stays false until the pool supplies a start behavior; until then onUpdate does nothing
		/// else.
		/// </summary>
		private bool m_started = false;
		/// <summary>
		/// Passed to pickNextBehavior so the pool can choose relative to what just finished.
		/// </summary>
		private CityAIBehavior m_lastBehavior = null;
		private CityAIBehavior m_currentBehavior = null;
		/// <summary>
		/// Set only through doBehavior from trigger events; doRunAway does nothing while it is
		/// null.
		/// </summary>
		private IFightPlayer m_currentBehaviorTarget = null;
		/// <summary>
		/// Seconds since the current behavior started, reset on start and compared with its
		/// duration.
		/// </summary>
		private float m_behaviorTimeCount = 0;
		
		/// <summary>
		/// True from a successful doMoveInner until the move action completes or the behavior ends;
		/// doMove(behavior) issues nothing while it is set.
		/// </summary>
		private bool m_moving = false;
		private List<TalkInfo> m_talkList = new List<TalkInfo>();
		/// <summary>
		/// Text entries split on commas; TalkInfo line values are indices into this array.
		/// </summary>
		private string[] m_talkPool = null;
		private string m_currentTalkContent = string.Empty;
		
		public CityAIBehavior getCurrentBehavior()
		{
			return m_currentBehavior;
		}
		public float getCurrentBehaviorTimeCount()
		{
			return m_behaviorTimeCount;
		}
		
		//get talks
		protected override void onSetPlayer(IPlayer player)
		{
			base.onSetPlayer(player);
			var area = player.getFighter().getPlayerSprite().getNPCArea();
			if(area != null)
			{
				area.addListener(this);
			}
			updateTalks(player.getRoleData().uniqueID);
		}
		protected override void onUnsetPlayer(IPlayer player)
		{
			base.onUnsetPlayer(player);
			var area = player.getFighter().getPlayerSprite().getNPCArea();
			if(area != null)
			{
				area.removeListener(this);
			}
			clearTalks();
		}
		/// <summary>
		/// The talk data is read from config data fetched with the id 106 and the role id. Without
		/// that entry, no talk groups are parsed.
		/// </summary>
		protected void updateTalks(int roleId)
		{
			m_talkList.Clear();
			
			var xmlInfo = string.Empty;
			var xmlCondition = string.Empty;
			var cDataLanguageLine = ConfigDataManagerCenter.getInstance().getData(106, roleId) as LanguageRoleLineConfigData;
			if(cDataLanguageLine != null)
			{
				xmlInfo = cDataLanguageLine.getContent();
				xmlCondition = cDataLanguageLine.getCondition();
			}
			
			xmlInfo = xmlInfo.Trim();
			m_talkPool = xmlInfo.Split(',');
			xmlCondition = xmlCondition.Trim();
			parseConditionSection(xmlCondition);
		}
		protected void parseConditionSection(string value)
		{
			if(string.IsNullOrEmpty(value))
			{
				return;
			}
			
			string[] singles = value.Split('*');
			if(singles != null && singles.Length > 0)
			{
				int len = singles.Length;
				for(int i=0; i<len; i++)
				{
					parseConditionSingle(singles[i]);
				}
			}
		}
		/// <summary>
		/// A group without a '|' part gets conditions but no lines; its getLine returns -1, so
		/// getTalkContent passes over it.
		/// </summary>
		protected void parseConditionSingle(string value)
		{
			if(string.IsNullOrEmpty(value))
			{
				return;
			}
			
			string[] sections = value.Split('|');
			if(sections != null && sections.Length > 0)
			{
				TalkInfo info = new TalkInfo();
				parseConditionValues(sections[0], info);
				if(sections.Length > 1)
				{
					parseConditionLines(sections[1], info);
				}
				m_talkList.Add(info);
			}
		}
		/// <summary>
		/// Reads the entries in pairs, with even positions as keys and odd positions as values;
		/// int.Parse throws on any entry that is not a number.
		/// </summary>
		protected void parseConditionValues(string value, TalkInfo info)
		{
			if(string.IsNullOrEmpty(value))
			{
				return;
			}
			
			string[] lines = value.Split(',');
			if(lines != null && lines.Length > 0)
			{
				int len = lines.Length;
				KeyValuePair cond = null;
				for(int i=0; i<len; i+=2)
				{
					cond = new KeyValuePair();
					cond.key = int.Parse(lines[i]);
					cond.value = int.Parse(lines[i+1]);
					info.conditions.Add(cond);
				}
			}
		}
		protected void parseConditionLines(string value, TalkInfo info)
		{
			if(string.IsNullOrEmpty(value))
			{
				return;
			}
			
			string[] lines = value.Split(',');
			if(lines != null && lines.Length > 0)
			{
				int len = lines.Length;
				for(int i=0; i<len; i++)
				{
					info.lines.Add(int.Parse(lines[i]));
				}
			}
		}
		protected void clearTalks()
		{
			m_talkList.Clear();
			m_talkPool = null;
		}
		/// <summary>
		/// Scans the groups in list order and takes the first whose conditions pass and whose next
		/// index falls inside the pool. A passing group whose index is out of range has still
		/// advanced its line cursor, and the scan moves on to later groups.
		/// </summary>
		protected bool getTalkContent(ref string content)
		{
			if(m_talkPool == null)
			{
				return false;
			}
			
			if(m_talkList.Count <= 0)
			{
				return false;
			}
			
			int len = m_talkList.Count;
			for(int i=0; i<len; i++)
			{
				if(canTalk(m_talkList[i]))
				{
					int index = m_talkList[i].getLine();
					if(index >= 0 && index < m_talkPool.Length)
					{
						content = m_talkPool[index];
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Counts the conditions met against the local player's level and task statuses; unknown
		/// keys never count. A group with no conditions passes. If conditionCount is zero or less,
		/// every condition must pass; otherwise at least conditionCount must. For example, with 3
		/// conditions and 2 met, a conditionCount of 0 fails and a conditionCount of 2 passes.
		/// </summary>
		protected bool canTalk(TalkInfo info)
		{
			if(info.conditions.Count <= 0)
			{
				return true;
			}
			int metCount = 0;
			int len = info.conditions.Count;
			for(int i=0; i<len; i++)
			{
				switch((kAttrType)info.conditions[i].key)
				{
				case kAttrType.enmAttrType_LevelCheck:
				{
					// Met when the local player's level is at least the value.
					if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel() >= (int)info.conditions[i].value)
					{
						metCount++;
					}
					break;
				}
				case kAttrType.enmAttrType_AcceptQuest:
				{
					// The value is a task id, and the condition is met only while that task is in
					// the doing status; the next two cases test the commit and finish statuses in
					// the same way.
					var task = ApplicationControllerCenter.getInstance().taskController.getTask((int)info.conditions[i].value);
					if(task != null && task.status == TaskController.TASK_STATUS_DOING)
					{
						metCount++;
					}
					break;
				}
				case kAttrType.QUEST_ACCOMPLISHED:
				{
					var task = ApplicationControllerCenter.getInstance().taskController.getTask((int)info.conditions[i].value);
					if(task != null && task.status == TaskController.TASK_STATUS_COMMIT)
					{
						metCount++;
					}
					break;
				}
				case kAttrType.QUEST_RECOVERED:
				{
					var task = ApplicationControllerCenter.getInstance().taskController.getTask((int)info.conditions[i].value);
					if(task != null && task.status == TaskController.TASK_STATUS_FINISH)
					{
						metCount++;
					}
					break;
				}
				default:
					break;
				}
			}
			
			if(info.conditionCount <= 0)
			{
				return (metCount >= info.conditions.Count);
			}
			return (metCount >= info.conditionCount);
		}
		
		//deal with behavior
		protected override void onUpdate()
		{
			base.onUpdate();
			
			if(!m_started)
			{
				if(behaviorPool.getStartBehavior() != null)
				{
					m_started = true;
					m_currentBehavior = behaviorPool.getStartBehavior();
				}
				return;
			}
			
			if(m_currentBehavior == null)
			{
				m_currentBehavior = behaviorPool.pickNextBehavior(m_lastBehavior);
				if(m_currentBehavior == null)
				{
					m_currentBehavior = behaviorPool.getDefaultBehavior();
				}
				return;
			}
			
			if(updateBehavior(Time.deltaTime))
			{
				m_lastBehavior = m_currentBehavior;
				m_currentBehavior = null;
			}
		}
		/// <summary>
		/// The first call for a behavior (bUsing false) starts it: it sends the start notification,
		/// resets the timer, rolls a random duration if set, and dispatches on the type. Later
		/// calls handle collisions and the end of moves, then the timer. It returns true when the
		/// behavior ends, and the caller then clears it.
		/// </summary>
		protected bool updateBehavior(float deltaTime)
		{
			if(!m_currentBehavior.bUsing)
			{
				m_currentBehavior.bUsing = true;
				onBehaviorStart(m_currentBehavior);
				m_behaviorTimeCount = 0;
				if(m_currentBehavior.isRandomDuration)
				{
					m_currentBehavior.duration = UtilityFunction.rangeNumber(m_currentBehavior.randomDurationRange.x, m_currentBehavior.randomDurationRange.y);
				}
				switch(m_currentBehavior.type)
				{
				case CityAIBehavior.BehaviorType.PlayBehavior:
				{
					// A zero or negative duration takes the animation length, and that length is
					// written back, so later starts of the same behavior reuse it.
					if(m_currentBehavior.duration <= 0)
					{
						m_currentBehavior.duration = m_player.getFighter().getPlayerSprite().getAnimationLength(m_currentBehavior.behavior);
					}
					doBehaviorAction(m_currentBehavior.behavior, m_currentBehavior.duration);
					break;
				}
				case CityAIBehavior.BehaviorType.Talk:
				{
					// Talk ends only by the timer; if no line qualifies, no bubble is shown but
					// the timer still runs.
					m_currentTalkContent = string.Empty;
					if(getTalkContent(ref m_currentTalkContent))
					{
						m_player.showTalk(m_currentTalkContent);
					}
					break;
				}
				case CityAIBehavior.BehaviorType.Move:
				{
					doMove(m_currentBehavior);
					break;
				}
				case CityAIBehavior.BehaviorType.RunAway:
				{
					doRunAway(m_currentBehavior);
					break;
				}
				default:
					break;
				}
			}
			else
			{
				if(m_currentBehavior.type == CityAIBehavior.BehaviorType.Move)
				{
					// Reacts only when the last move hit something sideways.
					if((m_player.getFighter().getLastMoveCollisionFlags() & CollisionFlags.Sides) == CollisionFlags.Sides)
					{
						if(m_currentBehavior.finishOnCollide)
						{
							m_moving = false;
							m_currentBehavior.bUsing = false;
							onBehaviorEnd(m_currentBehavior);
							return true;
						}
						else if(m_currentBehavior.adjustOnCollide)
						{
							// The direction runs from the last position to the current one. The
							// overload negates it, so the new patrol point lies back the way the
							// NPC came. Either way the behaviour keeps running on the new path
							// (non-patrol moves are not redirected).
							doMove(m_currentBehavior, Vector3.Normalize(m_player.getPosition3() - m_player.getFighter().getLastPosition()));
						}
					}
					if(!m_moving)
					{
						if(m_currentBehavior.finishOnMoveEnd)
						{
							m_moving = false;
							m_currentBehavior.bUsing = false;
							onBehaviorEnd(m_currentBehavior);
							return true;
						}
						else
						{
							// A failed canMoveTo leaves m_moving false, so this retries every
							// frame: a patrol draws a fresh random point each time, while a
							// Destination move repeats the same target until the timer ends it.
							doMove(m_currentBehavior);
						}
					}
				}
				else if(m_currentBehavior.type == CityAIBehavior.BehaviorType.RunAway)
				{
					// RunAway is reissued whenever idle and finishes only by the timer.
					if(!m_moving)
					{
						doRunAway(m_currentBehavior);
					}
				}
				
				// The timer applies to every type, so moves also end at their duration even
				// mid-path.
				m_behaviorTimeCount += deltaTime;
				if(m_behaviorTimeCount >= m_currentBehavior.duration)
				{
					m_moving = false;
					m_currentBehavior.bUsing = false;
					onBehaviorEnd(m_currentBehavior);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Sends nothing when the notification name is empty. None sends the notification with no
		/// body, Object attaches behaviorStartParamObject, and other values send nothing.
		/// </summary>
		protected void onBehaviorStart(CityAIBehavior behavior)
		{
			if(behavior == null)
			{
				return;
			}
			
			if(string.IsNullOrEmpty(behavior.behaviorStartNotification))
			{
				return;
			}
			if(behavior.behaviorStartParamType == CityAIBehavior.BehaviorEndParamType.None)
			{
				ApplicationFacade.getInstance().SendNotification(behavior.behaviorStartNotification);
			}
			else if(behavior.behaviorStartParamType == CityAIBehavior.BehaviorEndParamType.Object)
			{
				ApplicationFacade.getInstance().SendNotification(behavior.behaviorStartNotification, behavior.behaviorStartParamObject);
			}
		}
		/// <summary>
		/// Stops movement for Move and RunAway or hides the bubble for Talk, then sends the end
		/// notification by the same rules as the start.
		/// </summary>
		protected void onBehaviorEnd(CityAIBehavior behavior)
		{
			if(behavior == null)
			{
				return;
			}
			
			if(behavior.type == CityAIBehavior.BehaviorType.Move || behavior.type == CityAIBehavior.BehaviorType.RunAway)
			{
				m_player.getFighter().stopMove();
			}
			else if(m_currentBehavior.type == CityAIBehavior.BehaviorType.Talk)
			{
				m_player.hideTalk();
			}
			
			if(string.IsNullOrEmpty(behavior.behaviorEndNotification))
			{
				return;
			}
			if(behavior.behaviorEndParamType == CityAIBehavior.BehaviorEndParamType.None)
			{
				ApplicationFacade.getInstance().SendNotification(behavior.behaviorEndNotification);
			}
			else if(behavior.behaviorEndParamType == CityAIBehavior.BehaviorEndParamType.Object)
			{
				ApplicationFacade.getInstance().SendNotification(behavior.behaviorEndNotification, behavior.behaviorEndParamObject);
			}
		}
		protected void doBehaviorAction(int behaviorId, float behaviorTime)
		{
			var api = new DoBehaviorAction();
			api.behaviorId = behaviorId;
			api.behaviorTime = behaviorTime;
			m_player.getFighter().doAction(api);
		}
		/// <summary>
		/// Does nothing while a move is in flight. Destination treats destPosition as an offset
		/// from the NPC, an offset from the behavior's transform, or an absolute point. Patrol
		/// picks a point in a random flat direction at a random distance between 0 and
		/// destDistance, e.g. within 5 units for a destDistance of 5. Any other move range leaves
		/// dest at the world origin.
		/// </summary>
		protected void doMove(CityAIBehavior behavior)
		{
			if(m_moving)
			{
				return;
			}
			
			if(behavior == null)
			{
				return;
			}
			
			Vector3 dest = Vector3.zero;
			switch(behavior.moveRange)
			{
			case CityAIBehavior.MoveRange.Destination:
			{
				if(behavior.dependOnCurrentPos)
				{
					dest = m_player.getPosition3() + behavior.destPosition;
				}
				else if(behavior.dependOnScriptPos)
				{
					dest = behavior.transform.position + behavior.destPosition;
				}
				else
				{
					dest = behavior.destPosition;
				}
				break;
			}
			case CityAIBehavior.MoveRange.Patrol:
			{
				float dist = UtilityFunction.rangeNumber(0, behavior.destDistance);
				float dir = UtilityFunction.rangeNumber(0, 360);
				if(behavior.dependOnCurrentPos)
				{
					dest = m_player.getPosition3() + Vector3.Normalize(Quaternion.AngleAxis(dir, Vector3.up) * Vector3.right) * dist;
				}
				else if(behavior.dependOnScriptPos)
				{
					dest = behavior.transform.position + Vector3.Normalize(Quaternion.AngleAxis(dir, Vector3.up) * Vector3.right) * dist;
				}
				else
				{
					dest = behavior.destPosition + Vector3.Normalize(Quaternion.AngleAxis(dir, Vector3.up) * Vector3.right) * dist;
				}
				break;
			}
			}
			
			doMoveInner(behavior, dest);
		}
		/// <summary>
		/// Handles Patrol only and skips the m_moving check, so it replaces a move that is in
		/// flight.
		/// </summary>
		protected bool doMove(CityAIBehavior behavior, Vector3 collideDir)
		{
			if(behavior == null)
			{
				return false;
			}
			
			if(behavior.moveRange != CityAIBehavior.MoveRange.Patrol)
			{
				return false;
			}
			
			Vector3 dest = Vector3.zero;
			collideDir = -collideDir;
			float dist = UtilityFunction.rangeNumber(0, behavior.destDistance);
			if(behavior.dependOnCurrentPos)
			{
				dest = m_player.getPosition3() + collideDir * dist;
			}
			else if(behavior.dependOnScriptPos)
			{
				dest = behavior.transform.position + collideDir * dist;
			}
			else
			{
				dest = behavior.destPosition + collideDir * dist;
			}
			
			doMoveInner(behavior, dest);
			return true;
		}
		/// <summary>
		/// Drops unreachable destinations silently, leaving m_moving false. Behavior 3 sends the
		/// RUN state, behavior 2 sends WALK, and any other id sends WALK with that id as
		/// replaceBehavior. directions is 360 when facing the destination and 0 otherwise.
		/// Registering this class as listener lets onActionCompleted clear m_moving.
		/// </summary>
		protected void doMoveInner(CityAIBehavior behavior, Vector3 moveDestination)
		{
			if(!m_player.getFighter().getFightAgent().canMoveTo(moveDestination))
			{
				return;
			}
			m_moving = true;
			if(behavior.faceDestination)
			{
				m_player.turnRealDirection(moveDestination - m_player.getPosition3());
			}
			m_player.getFighter().getPlayerDataMediator().setSpeedScale(behavior.speedScale);
			var api = new MoveAction();
			api.dest = moveDestination;
			api.directions = behavior.faceDestination ? 360 : 0;
			api.moveStraightly = behavior.moveStraightly;
			if(behavior.behavior == 3)
			{
				api.moveState = (uint)PlayerStateDefine.RUN;
			}
			else if(behavior.behavior != 2)
			{
				api.replaceBehavior = behavior.behavior;
				api.moveState = (uint)PlayerStateDefine.WALK;
			}
			else
			{
				api.moveState = (uint)PlayerStateDefine.WALK;
			}
			api.setActionEventListener(this);
			m_player.getFighter().doAction(api);
		}
		/// <summary>
		/// Measures, for each non-null runAwayPoint, the angle between the direction to that point
		/// and the direction to the target. A point replaces the best so far when its angle is
		/// larger and it is no nearer, or when its angle exceeds 45° while the best's does not. For
		/// example, a best at 30° and 10 m loses to a point at 60° and 4 m by the second rule.
		/// </summary>
		protected void doRunAway(CityAIBehavior behavior)
		{
			if(behavior == null)
			{
				return;
			}
			
			if(m_currentBehaviorTarget == null)
			{
				return;
			}
			
			var targetPos = m_currentBehaviorTarget.getPosition();
			var mainPos = m_player.getPosition3();
			var targetDir = targetPos - m_player.getPosition3();
			var maxAngle = -1f;
			var maxDistance = 0f;
			var maxPos = Vector3.zero;
			var angle = 0f;
			var distance = 0f;
			var destFind = false;
			var len = behavior.runAwayPoints.Count;
			for(int i=0; i<len; i++)
			{
				if(behavior.runAwayPoints[i] == null)
				{
					continue;
				}
				
				destFind = true;
				if(maxAngle < 0)
				{
					maxAngle = Mathf.Abs(Vector3.Angle(behavior.runAwayPoints[i].position - mainPos, targetDir));
					maxDistance = Vector3.Distance(behavior.runAwayPoints[i].position, mainPos);
					maxPos = behavior.runAwayPoints[i].position;
				}
				else
				{
					angle = Mathf.Abs(Vector3.Angle(behavior.runAwayPoints[i].position - mainPos, targetDir));
					distance = Vector3.Distance(behavior.runAwayPoints[i].position, mainPos);
					if((angle > maxAngle && distance >= maxDistance) || (angle > 45f && maxAngle <= 45f))
					{
						maxAngle = angle;
						maxDistance = distance;
						maxPos = behavior.runAwayPoints[i].position;
					}
				}
			}
			if(!destFind)
			{
				return;
			}
			doMoveInner(behavior, maxPos);
		}
		/// <summary>
		/// Interrupting does not send the old behavior's end notification: the same object is
		/// ignored, a Talk bubble is hidden, anything else is stopped, and the flags are cleared.
		/// The new behavior starts on the next updateBehavior call if its bUsing is false.
		/// </summary>
		protected void doBehavior(CityAIBehavior behavior, IFightPlayer targetPlayer = null)
		{
			if(m_currentBehavior != null)
			{
				if(m_currentBehavior.Equals(behavior))
				{
					return;
				}
				
				if(m_currentBehavior.type == CityAIBehavior.BehaviorType.Talk)
				{
					m_player.hideTalk();
				}
				else
				{
					m_player.getFighter().stopMove();
				}
				m_moving = false;
				m_currentBehavior.bUsing = false;
			}
			m_currentBehavior = behavior;
			m_currentBehaviorTarget = targetPlayer;
		}
		
		//event listeners
		public void onActionCompleted(IFightPlayer player, IFightAction action = null)
		{
			if(action is MoveAction)
			{
				m_moving = false;
			}
		}
		/// <summary>
		/// Reacts only to the local player, who also becomes the run-away target for the behavior
		/// that was picked.
		/// </summary>
		public void onSceneTriggerEnter(SceneTriggerArea area, IFightPlayer player)
		{
			if(player.getID() == GameCommonInfo.MY_UID)
			{
				var behavior = behaviorPool.pickTriggerBehavior(CityAIBehavior.TriggerType.MainPlayerEnter);
				if(behavior != null)
				{
					doBehavior(behavior, player);
				}
			}
		}
		public void onSceneTriggerExit(SceneTriggerArea area, IFightPlayer player)
		{
			if(player.getID() == GameCommonInfo.MY_UID)
			{
				var behavior = behaviorPool.pickTriggerBehavior(CityAIBehavior.TriggerType.MainPlayerLeave);
				if(behavior != null)
				{
					doBehavior(behavior, player);
				}
			}
		}
	}
}
