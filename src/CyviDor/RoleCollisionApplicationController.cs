/*
 * Keeps a box shape for each colliding role, links every pair of roles allowed to collide, and
 * clips each role's requested movement against its linked partners. addCollision copies a player's
 * hit sizes and visual object into a RoleCollisionInfo, then creates one shared pair key and
 * ConnectionCheckVO with each cached player whose groups permit contact; removeCollision drops the
 * info and the role's own key list. updateCollision is then called per role with its position and
 * intended offset. It runs the box test against each partner, rewrites the offset, and raises
 * start, ongoing and end events to listeners registered for that role. Pair state is stamped with
 * GlobalTimer.frameCount, so a pair tested by one side is not tested again by the other side in
 * the same frame.
 */
using UnityEngine;
using CyviDor;
using System;
using System.Collections.Generic;

namespace CyviDor
{
	public class RoleCollisionApplicationController : IApplicationController, IRoleCollisionApplicationController
	{
		/// <summary>
		/// Padding in world units used in place of the moving role's own x/z half-width: the mover
		/// is treated as 0.1 wide on each side, and clipped positions stop 0.1 short of the
		/// target's face.
		/// </summary>
		public const float CollisionJudgeOffset = 0.1f;
		/// <summary>
		/// Blend factor for Mathf.Lerp when placing the contact point; 0.5 puts it halfway between
		/// the two facing sides.
		/// </summary>
		private const float fLerp = 0.5f;

		/// <summary>
		/// Collision shape per registered uid; a uid absent here counts as gone, and its pairs are
		/// dropped on the next update.
		/// </summary>
		private Dictionary<int, RoleCollisionInfo> m_infoMap;
		/// <summary>
		/// For each uid, the pair keys it takes part in; the same key sits in both partners' lists.
		/// </summary>
		private Dictionary<int, List<string>> m_connectionMap;
		/// <summary>
		/// One ConnectionCheckVO per pair key, shared by both partners.
		/// </summary>
		private Dictionary<string, ConnectionCheckVO> m_connectionCheckMap;
		/// <summary>
		/// Cache of pair keys indexed by larger uid, then smaller uid, so each key string is
		/// formatted only once.
		/// </summary>
		private Dictionary<int, Dictionary<int, string>> m_checkKeyCacheMap;
		private Dictionary<int, List<IRoleCollisionEventListener>> m_listenerMap;
		/// <summary>
		/// Uids in the order they were cached; an entry can outlive its m_collisionPlayerMap entry
		/// and is pruned when addCollision walks the list.
		/// </summary>
		private List<int> m_collisionPlayerList;
		private Dictionary<int, IPlayer> m_collisionPlayerMap;
		/// <summary>
		/// Uids skipped both as the moving role in updateCollision and as a target in the box test.
		/// </summary>
		private List<int> m_ignoreList;
		
		/// <summary>
		/// Pair keys to drop, filled during the updateCollision loop and emptied after it, so the
		/// key list is not changed while it is being walked.
		/// </summary>
		private List<string> removeList = new List<string>();
		/// <summary>
		/// Scratch values for updateCollistionWithRoleInner, overwritten on every call, so that
		/// method must not run for two pairs at once.
		/// </summary>
		private Vector3 roleNextPosition;
		private Vector3 targetPosition;
		private Vector3 cross;
		private bool hit;

		/// <summary>
		/// State of one role pair: state is +frameCount when the last test in that frame found
		/// contact, -frameCount when it did not, and 0 before any test; changed records whether the
		/// latest state change flipped contact on or off.
		/// </summary>
		public class ConnectionCheckVO
		{
			public int uidA;
			public int uidB;
			
			public int state;
			
			public bool changed;
			
			public ConnectionCheckVO(int vUidA,int vUidB)
			{
				this.uidA = vUidA;
				this.uidB = vUidB;
			}
		}
		
		public bool doInitialize ()
		{
			m_infoMap = new Dictionary<int, RoleCollisionInfo> ();
			m_connectionMap = new Dictionary<int, List<string>> ();
			m_connectionCheckMap = new Dictionary<string, ConnectionCheckVO> ();
			m_checkKeyCacheMap = new Dictionary<int, Dictionary<int, string>> ();
			m_listenerMap = new Dictionary<int, List<IRoleCollisionEventListener>> ();
			m_collisionPlayerList = new List<int> ();
			m_collisionPlayerMap = new Dictionary<int, IPlayer> ();
			m_ignoreList = new List<int> ();
			return true;
		}

		public void doResetController ()
		{

		}

		/// <summary>
		/// Listeners are kept per uid, and a given listener is added to a uid at most once.
		/// </summary>
		public void addCollisionListener (int uid, IRoleCollisionEventListener listener)
		{
			List<IRoleCollisionEventListener> listeners = null;
			if (!m_listenerMap.ContainsKey (uid)) {
				listeners = new List<IRoleCollisionEventListener> ();
				m_listenerMap.Add (uid, listeners);
			} else {
				listeners = m_listenerMap [uid];
			}
			if (!listeners.Contains (listener)) {
				listeners.Add (listener);
			}
		}

		public void removeCollisionListener (int uid, IRoleCollisionEventListener listener)
		{
			if (m_listenerMap.ContainsKey (uid)) {
				List<IRoleCollisionEventListener> listeners = m_listenerMap [uid];
				if (listeners != null && listeners.Count > 0 && listeners.Contains (listener)) {
					listeners.Remove (listener);
				}
			}
		}
		
		/// <summary>
		/// Calls onRoleCollisionStart on the listeners of uid only; the partner's listeners are
		/// notified when updateCollision runs for the partner.
		/// </summary>
		protected void notifyCollistionStart (int uid,int targetUId) {
			if (m_listenerMap.ContainsKey (uid)) {
				List<IRoleCollisionEventListener> listeners = m_listenerMap [uid];
				if (listeners != null && listeners.Count > 0) {
					int count = listeners.Count;
					for (int i = 0; i < count; i++) {
						listeners [i].onRoleCollisionStart(uid,targetUId);
					}
				}
			}
		}
		
		protected void notifyCollistionEnd (int uid,int targetUId) {
			if (m_listenerMap.ContainsKey (uid)) {
				List<IRoleCollisionEventListener> listeners = m_listenerMap [uid];
				if (listeners != null && listeners.Count > 0) {
					int count = listeners.Count;
					for (int i = 0; i < count; i++) {
						listeners [i].onRoleCollisionEnd(uid,targetUId);
					}
				}
			}
		}
		
		protected void notifyCollistionIng (int uid,int targetUId) {
			if (m_listenerMap.ContainsKey (uid)) {
				List<IRoleCollisionEventListener> listeners = m_listenerMap [uid];
				if (listeners != null && listeners.Count > 0) {
					int count = listeners.Count;
					for (int i = 0; i < count; i++) {
						listeners [i].onRoleCollisionIng(uid,targetUId);
					}
				}
			}
		}
		
		public void addToIgnoreList (int uid)
		{
			if (m_ignoreList.Contains (uid) == false) {
				m_ignoreList.Add (uid);
			}
		}
		
		public void removeFromIgnoreList (int uid)
		{
			if (m_ignoreList.Contains (uid)) {
				m_ignoreList.Remove (uid);
			}
		}
		
		public bool isInIgnoreList (int uid)
		{
			return m_ignoreList.Contains (uid);
		}
		
		/// <summary>
		/// Does nothing for players that use layer collision, have collision disabled, or are
		/// decorator or drop roles. Calling it again for a known uid refreshes the stored sizes and
		/// body in place.
		/// </summary>
		public void addCollision (IPlayer player)
		{
			if (player.getUseLayerCollide ()) {
				return;
			}
			if (player.getEnableCollide () == false) {
				return;
			}
			if (player.getRoleData ().getType () == RoleData.RoleType.TYPE_DECORATOR) {
				return;
			}
			if (player.getRoleData ().getType () == RoleData.RoleType.TYPE_DROP) {
				return;
			}
			RoleCollisionInfo info = null;
			if (!m_infoMap.ContainsKey (player.getRoleData ().uniqueID)) {
				info = new RoleCollisionInfo ();
				info.uid = player.getRoleData ().uniqueID;
				m_infoMap.Add (info.uid, info);
			} else {
				info = m_infoMap [player.getRoleData ().uniqueID];
			}
			info.hitRadiusX = player.getPlayerHitRadiusX ();
			info.hitRadiusZ = player.getPlayerHitRadiusZ ();
			info.hitOffsetX = player.getPlayerHitOffsetX ();
			info.hitOffsetY = player.getPlayerHitOffsetY ();
			info.hitOffsetZ = player.getPlayerHitOffsetZ ();
			info.radius = player.getPlayerRadius ();
			info.height = player.getPlayerHeight ();
			info.body = player.getVisualObject () as GameObject;
			if (m_collisionPlayerList.Count > 0) {
				IPlayer collisionPlayer = null;
				int count = m_collisionPlayerList.Count;
				for (int i = 0; i < count; i++) {
					// A null result means the uid left the cache map after it was listed, so the
					// entry is dropped and the index and count step back to visit the shifted
					// element.
					collisionPlayer = getCollisionPlayerFromCache (m_collisionPlayerList [i]);
					if (collisionPlayer == null) {
						m_collisionPlayerList.RemoveAt (i);
						i--;
						count--;
						continue;
					}
					// Links both directions so each uid's list holds the shared key. A player
					// never links to itself, because equal groups and subgroups are refused by
					// canAddCollisionConnection.
					if (canAddCollisionConnection (player, collisionPlayer)) {
						addCollisionConnection (player.getRoleData ().uniqueID, collisionPlayer.getRoleData ().uniqueID);
						addCollisionConnection (collisionPlayer.getRoleData ().uniqueID, player.getRoleData ().uniqueID);
					}
				}
			}
			// Cached only after the loop, so a new player is not compared with itself.
			addCollisionPlayerCache (player);
		}

		/// <summary>
		/// Removes the old info and pairs first, so the player is linked again against the current
		/// cache with its current groups and sizes.
		/// </summary>
		public void refreshCollision (IPlayer player)
		{
			if (player.getUseLayerCollide ()) {
				return;
			}
			if (player.getEnableCollide () == false) {
				return;
			}
			if (player.getRoleData ().getType () == RoleData.RoleType.TYPE_DECORATOR) {
				return;
			}
			if (player.getRoleData ().getType () == RoleData.RoleType.TYPE_DROP) {
				return;
			}
			if (m_infoMap.ContainsKey (player.getRoleData ().uniqueID)) {
				removeCollision (player.getRoleData ().uniqueID);
			}
			addCollision (player);
		}
		
		/// <summary>
		/// The uid stays in m_collisionPlayerList until addCollision prunes it. Partners keep the
		/// pair key in their own lists; with the VO gone, their next updateCollision drops that
		/// key.
		/// </summary>
		public void removeCollision (int uid)
		{
			if (m_infoMap.ContainsKey (uid)) {
				RoleCollisionInfo info = m_infoMap [uid];
				info.body = null;
				m_infoMap.Remove (uid);
				removeCollisionPlayerCache (uid);
			}
			removeCollisionConnection (uid);
		}
		
		protected void addCollisionPlayerCache (IPlayer player)
		{
			if (!m_collisionPlayerMap.ContainsKey (player.getRoleData ().uniqueID)) {
				m_collisionPlayerMap.Add (player.getRoleData ().uniqueID, player);
				m_collisionPlayerList.Add (player.getRoleData ().uniqueID);
			}
		}

		protected void removeCollisionPlayerCache (int uid)
		{
			if (m_collisionPlayerMap.ContainsKey (uid)) {
				m_collisionPlayerMap.Remove (uid);
			}
		}
		
		protected IPlayer getCollisionPlayerFromCache (int uid)
		{
			if (m_collisionPlayerMap.ContainsKey (uid)) {
				return m_collisionPlayerMap [uid];
			}
			return null;
		}
		
		/// <summary>
		/// Roles in different effective groups always collide; roles in the same group collide only
		/// if that group is 2 and their subgroups differ. Example: groups 1 and 1 are refused,
		/// 2/sub 0 and 2/sub 1 are allowed, and 2/sub 1 and 2/sub 1 are refused.
		/// </summary>
		protected bool canAddCollisionConnection (IPlayer player, IPlayer target)
		{
			if (player == null) {
				return false;
			}
			if (target == null) {
				return false;
			}
			if (player.getRoleData () == null) {
				return false;
			}
			if (target.getRoleData () == null) {
				return false;
			}
			int playerGroup = getPlayerRealGroup (player);
			int targetGroup = getPlayerRealGroup (target);
			if (playerGroup == targetGroup) {
				if (playerGroup != 2) {
					return false;
				}
				int playerSubGrouop = getPlayerRealSubGroup (player);
				int targetSubGroup = getPlayerRealSubGroup (target);
				if (playerSubGrouop == targetSubGroup) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// The original group replaces groupID when getUseOriginalGroupOnHit is set, or when the
		/// sprite is in show time or getting ready for it.
		/// </summary>
		protected int getPlayerRealGroup (IPlayer player)
		{
			if (player.getUseOriginalGroupOnHit ()) {
				return player.getOriginalGroupID ();
			} else if (player.getFighter ().getPlayerSprite ().getIsShowTime ()) {
				return player.getOriginalGroupID ();
			}else if(player.getFighter ().getPlayerSprite ().getIsShowTimeReady ()){
				return player.getOriginalGroupID ();
			}
			return player.getRoleData ().groupID;
		}
		
		protected int getPlayerRealSubGroup (IPlayer player)
		{
			if (player.getUseOriginalGroupOnHit ()) {
				return player.getOriginalSubGroupID ();
			}
			return player.getRoleData ().subGroupID;
		}

		/// <summary>
		/// Both uids must already have an info entry. The VO is created by the first direction
		/// only; the second call finds it through the same key.
		/// </summary>
		protected void addCollisionConnection (int uid, int targetUId)
		{
			if (!m_infoMap.ContainsKey (uid)) {
				return;
			}
			if (!m_infoMap.ContainsKey (targetUId)) {
				return;
			}
			List<string> connList = null;
			if (m_connectionMap.ContainsKey (uid)) {
				connList = m_connectionMap [uid];
			} else {
				connList = new List<string> ();
				m_connectionMap.Add (uid, connList);
			}
			string key = tryGetCheckKey (uid, targetUId);
			if (!m_connectionCheckMap.ContainsKey (key)) {
				m_connectionCheckMap.Add (key, new ConnectionCheckVO (uid, targetUId));
			}
			// In sync key mode the key list is kept sorted, so the order in which partners are
			// tested does not depend on the order in which roles were added.
			if (ApplicationControllerCenter.getInstance ().battleApplicationController ().isSyncKeyMode ()) {
				addCheckKeyToList (key, connList);
			} else {
				if (connList.Contains (key) == false) {
					connList.Add (key);
				}
			}
		}
		
		/// <summary>
		/// Inserts before the first existing key that sorts after it, keeping the list ascending; a
		/// key already present is skipped.
		/// </summary>
		protected void addCheckKeyToList(string key,List<string> list){
			if (list.Contains (key)) {
				return;
			}
			if (list.Count <= 0) {
				list.Add(key);
				return;
			}
			int count = list.Count;
			for (int i = 0; i < count; i++) {
				if(compareCheckKey(key,list[i]) < 0){
					list.Insert(i,key);
					return;
				}
			}
			list.Add(key);
		}
		
		/// <summary>
		/// Ordinal char-by-char comparison in which a prefix sorts first. Example: "10_2" comes
		/// before "10_20" because it is shorter, and before "9_1" because '1' &lt; '9', so the
		/// order is textual, not numeric.
		/// </summary>
		protected int compareCheckKey(string keyA,string keyB){
			int length = keyA.Length;
			for (int i = 0; i < length; i++) {
				if(i < keyB.Length){
					if(keyA[i] < keyB[i]){
						return -1;
					}
					if(keyA[i] > keyB[i]){
						return 1;
					}
				}else{
					return 1;
				}
			}
			if(keyB.Length > length){
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Only this uid's list is removed; the VOs for its keys are deleted, so partners find a
		/// missing VO and drop the key.
		/// </summary>
		protected void removeCollisionConnection (int uid)
		{
			if (m_connectionMap.ContainsKey (uid)) {
				List<string> connList = m_connectionMap [uid];
				if (connList.Count > 0) {
					int count = connList.Count;
					for (int i = 0; i < count; i++) {
						removeCheckVo (connList [i]);
					}
				}
				m_connectionMap.Remove (uid);
			}
		}

		#region update collision
		/// <summary>
		/// Returns whether the role touches any partner and writes the shared contact point to
		/// hitPosition. The offset is clipped in place by each partner in turn, so later partners
		/// test against movement already reduced by earlier ones.
		/// </summary>
		public bool updateCollision (int uid, Vector3 position, ref Vector3 offset, ref Vector3 hitPosition)
		{
			// A role without info has its leftover pairs removed.
			if (!m_infoMap.ContainsKey (uid)) {
				removeCollisionConnection (uid);
				return false;
			}
			if (!m_connectionMap.ContainsKey (uid)) {
				return false;
			}
			if (isInIgnoreList (uid)) {
				return false;
			}
			List<string> checkKeys = m_connectionMap [uid];
			bool isHit = false;
			int oldState = 0;
			int state = 0;
			int count = checkKeys.Count;
			int i = 0;
			int j = 0;
			ConnectionCheckVO vo = null;
			RoleCollisionInfo targetInfo = null;
			string key = string.Empty;

			for (i = 0; i < count; i++) {
				key = checkKeys [i];
				vo = getCheckVo (key);
				if (vo == null) {
					removeList.Add (key);
					continue;
				}
				// j is the partner uid, whichever side of the pair this role is.
				j = (vo.uidA == uid) ? vo.uidB : vo.uidA;
				oldState = vo.state;
				// A vanished partner counts as not touching this frame, and its key is queued for
				// removal.
				if (!m_infoMap.ContainsKey (j)) {
					targetInfo = null;
					m_infoMap [uid].removeHitMember (j);
					removeList.Add (key);
					state = -GlobalTimer.frameCount;
				} else {
					targetInfo = m_infoMap [j];
					// Skips the box test when the partner already stamped this pair with the
					// current frame, and reuses the stored sign as this side's result.
					if (oldState != GlobalTimer.frameCount && oldState != -GlobalTimer.frameCount) {
						isHit = updateCollistionWithRoleInner (m_infoMap [uid], position, ref offset, targetInfo, ref m_infoMap [uid].hitPosition);
						if (isHit) {
							m_infoMap [uid].addHitMember (j);
							targetInfo.addHitMember (uid);
							// Both sides share the contact point found from this role's side.
							targetInfo.hitPosition = m_infoMap [uid].hitPosition;
						} else {
							m_infoMap [uid].removeHitMember (j);
							targetInfo.removeHitMember (uid);
						}
						state = isHit ? GlobalTimer.frameCount : -GlobalTimer.frameCount;
					} else {
						state = oldState;
					}
				}
				// Start or end fires when the contact state changes. It also fires again when the result
				// came from the partner's update this frame, so each side gets its own
				// notification.
				if (oldState != state) {
					vo.changed = (oldState > 0) != (state > 0);
					vo.state = state;
				}
				if (vo.changed) {
					if (state > 0) {
						notifyCollistionStart (uid, j);
					} else {
						notifyCollistionEnd (uid, j);
					}
				}

				// Ongoing contact fires in every frame the pair is touching, on top of any start
				// event.
				if (state == GlobalTimer.frameCount) {
					notifyCollistionIng (uid, j);
				}
			}
			if (removeList.Count > 0) {
				count = removeList.Count;
				for (i = 0; i < count; i++) {
					checkKeys.Remove (removeList [i]);
					removeCheckVo (removeList [i]);
				}
				removeList.Clear ();
			}
			// hasHitMember also counts contacts recorded by partners' updates, so the result can
			// be true even if every test in this call missed.
			hitPosition = m_infoMap [uid].hitPosition;
			return m_infoMap [uid].hasHitMember ();
		}
		
		/// <summary>
		/// Box test of the mover against one target. The target box spans targetPosition.y to y +
		/// height vertically and ±hitRadius on x and z, and the mover is treated as height tall and
		/// CollisionJudgeOffset wide. Returns true only for side contact; landing on top or hitting
		/// the underside adjusts roleOffset but returns false.
		/// </summary>
		protected bool updateCollistionWithRoleInner (RoleCollisionInfo role, Vector3 rolePosition, ref Vector3 roleOffset, RoleCollisionInfo target, ref Vector3 hitPosition)
		{
			if (role == null) {
				return false;
			}
			if (target == null) {
				return false;
			}
			if (target.body == null) {
				return false;
			}
			if (!target.body.activeInHierarchy) {
				return false;
			}
			if (target.body.activeSelf == false) {
				return false;
			}
			if (this.isInIgnoreList (target.uid)) {
				return false;
			}
			roleNextPosition = rolePosition + roleOffset;
			targetPosition = target.body.transform.position;
			GameFunction.filterPositionInSyncMode (ref targetPosition);
			targetPosition.x += target.hitOffsetX;
			targetPosition.y += target.hitOffsetY;
			targetPosition.z += target.hitOffsetZ;
			// cross marks an axis where the step jumps from fully on one side of the target to
			// fully on the other, which a test of the end position alone would miss. Example: role
			// x 2, offset 6, target x 5 with hitRadiusX 1: 2.1 < 4 and 7.9 > 6, so cross.x = 1.
			cross = Vector3.zero;
			if (rolePosition.y > targetPosition.y + target.height && roleNextPosition.y + role.height < targetPosition.y) {
				cross.y = -1;
			}
			if (rolePosition.y + role.height < targetPosition.y && roleNextPosition.y > targetPosition.y + target.height) {
				cross.y = 1;
			}
			if (rolePosition.x + CollisionJudgeOffset < targetPosition.x - target.hitRadiusX && roleNextPosition.x - CollisionJudgeOffset > targetPosition.x + target.hitRadiusX) {
				cross.x = 1;
			}
			if (rolePosition.x - CollisionJudgeOffset > targetPosition.x + target.hitRadiusX && roleNextPosition.x + CollisionJudgeOffset < targetPosition.x - target.hitRadiusX) {
				cross.x = -1;
			}
			if (rolePosition.z + CollisionJudgeOffset < targetPosition.z - target.hitRadiusZ && roleNextPosition.z - CollisionJudgeOffset > targetPosition.z + target.hitRadiusZ) {
				cross.z = 1;
			}
			if (rolePosition.z - CollisionJudgeOffset > targetPosition.z + target.hitRadiusZ && roleNextPosition.z + CollisionJudgeOffset < targetPosition.z - target.hitRadiusZ) {
				cross.z = -1;
			}
			// No crossing: rejects the target when the end position is clear of it on any axis.
			if (Vector3.SqrMagnitude (cross) < 0.00001f) {
				if (roleNextPosition.y > targetPosition.y + target.height) {
					return false;
				}
				if (roleNextPosition.y + role.height < targetPosition.y) {
					return false;
				}
				if (roleNextPosition.x + CollisionJudgeOffset < targetPosition.x - target.hitRadiusX) {
					return false;
				}
				if (roleNextPosition.x - CollisionJudgeOffset > targetPosition.x + target.hitRadiusX) {
					return false;
				}
				if (roleNextPosition.z + CollisionJudgeOffset < targetPosition.z - target.hitRadiusZ) {
					return false;
				}
				if (roleNextPosition.z - CollisionJudgeOffset > targetPosition.z + target.hitRadiusZ) {
					return false;
				}
			} else {
				if (cross.y != 0) {
					if (rolePosition.x + CollisionJudgeOffset < targetPosition.x - target.hitRadiusX && roleNextPosition.x + CollisionJudgeOffset < targetPosition.x - target.hitRadiusX) {
						return false;
					}
					if (rolePosition.x - CollisionJudgeOffset > targetPosition.x + target.hitRadiusX && roleNextPosition.x - CollisionJudgeOffset > targetPosition.x + target.hitRadiusX) {
						return false;
					}
					if (rolePosition.z + CollisionJudgeOffset < targetPosition.z - target.hitRadiusZ && roleNextPosition.z + CollisionJudgeOffset < targetPosition.z - target.hitRadiusZ) {
						return false;
					}
					if (rolePosition.z - CollisionJudgeOffset > targetPosition.z + target.hitRadiusZ && roleNextPosition.z - CollisionJudgeOffset > targetPosition.z + target.hitRadiusZ) {
						return false;
					}
					// Moving down through the target puts the feet on its top; moving up puts the
					// head at its bottom.
					if (cross.y <= -1f) {
						roleNextPosition.y = targetPosition.y + target.height;
					}
					if (cross.y >= 1f) {
						roleNextPosition.y = targetPosition.y - role.height;
					}
				} else {
					if (roleNextPosition.y > targetPosition.y + target.height) {
						return false;
					}
					if (roleNextPosition.y + role.height < targetPosition.y) {
						return false;
					}
				}
				// Stops the mover just outside the face it entered from; in the crossing example,
				// next x becomes 5 - 1 - 0.1 = 3.9 and offset x becomes 1.9.
				if (cross.x <= -1f) {
					roleNextPosition.x = targetPosition.x + target.hitRadiusX + CollisionJudgeOffset;
				}
				if (cross.x >= 1f) {
					roleNextPosition.x = targetPosition.x - target.hitRadiusX - CollisionJudgeOffset;
				}
				if (cross.z <= -1f) {
					roleNextPosition.z = targetPosition.z + target.hitRadiusZ + CollisionJudgeOffset;
				}
				if (cross.z >= 1f) {
					roleNextPosition.z = targetPosition.z - target.hitRadiusZ - CollisionJudgeOffset;
				}
				roleOffset = roleNextPosition - rolePosition;
			}
			// At or above the top, the role snaps onto it; a purely vertical move gets a 0.1
			// sideways nudge on x, away from the target centre.
			if (roleNextPosition.y >= targetPosition.y + target.height) {
				roleOffset.y = targetPosition.y + target.height - rolePosition.y;
				if (roleOffset.x == 0 && roleOffset.z == 0) {
					if (roleNextPosition.x <= targetPosition.x) {
						roleOffset.x = -CollisionJudgeOffset;
					} else {
						roleOffset.x = CollisionJudgeOffset;
					}
				}
			} else if (roleNextPosition.y + role.height <= targetPosition.y) {
				roleOffset.y = targetPosition.y - role.height - rolePosition.y;
			} else {
				// Vertical overlap: motion toward the target is clipped so the mover stops 0.1
				// short of the face. Example: role x 3, offset x 1.5, target x 5, hitRadiusX 1
				// gives offsetX = 5 - 1 - 0.1 - 3 = 0.9, so offset x becomes 0.9; a negative
				// offsetX means the role is already too close, and offset x becomes 0.
				hit = false;
				if (roleNextPosition.z >= targetPosition.z - target.hitRadiusZ && roleNextPosition.z <= targetPosition.z + target.hitRadiusZ) {
					if (targetPosition.x > roleNextPosition.x) {
						if (roleOffset.x > 0) {
							float offsetX = (targetPosition.x - target.hitRadiusX - CollisionJudgeOffset) - rolePosition.x;
							if (offsetX < 0) {
								roleOffset.x = 0;
							} else {
								roleOffset.x = Mathf.Min (roleOffset.x, offsetX);
							}
						}
					} else {
						if (roleOffset.x < 0) {
							float offsetX = -(rolePosition.x - (targetPosition.x + target.hitRadiusX + CollisionJudgeOffset));
							if (offsetX > 0) {
								roleOffset.x = 0;
							} else {
								roleOffset.x = Mathf.Max (roleOffset.x, offsetX);
							}
						}
					}
					hit = true;
				}
				// Same clipping on z when the end x lies within the target's x span.
				if (roleNextPosition.x >= targetPosition.x - target.hitRadiusX && roleNextPosition.x <= targetPosition.x + target.hitRadiusX) {
					if (targetPosition.z > roleNextPosition.z) {
						if (roleOffset.z > 0) {
							float offsetZ = (targetPosition.z - target.hitRadiusZ - CollisionJudgeOffset) - rolePosition.z;
							if (offsetZ < 0) {
								roleOffset.z = 0;
							} else {
								roleOffset.z = Mathf.Min (roleOffset.z, offsetZ);
							}
						}
					} else {
						if (roleOffset.z < 0) {
							float offsetZ = -(rolePosition.z - (targetPosition.z + target.hitRadiusZ + CollisionJudgeOffset));
							if (offsetZ > 0) {
								roleOffset.z = 0;
							} else {
								roleOffset.z = Mathf.Max (roleOffset.z, offsetZ);
							}
						}
					}
					hit = true;
				}
				if (hit) {
					// Contact point is halfway between the two facing sides on x and z, using the
					// role's own hitRadius here, and the middle of the vertical overlap on y.
					// Example: role at 3.9 with hitRadiusX 0.5 and target face at 4 gives x =
					// Lerp(4.4, 4, 0.5) = 4.2.
					rolePosition = rolePosition + roleOffset;
					if (rolePosition.x < targetPosition.x) {
						hitPosition.x = Mathf.Lerp (rolePosition.x + role.hitRadiusX, targetPosition.x - target.hitRadiusX, fLerp);
					} else {
						hitPosition.x = Mathf.Lerp (targetPosition.x + target.hitRadiusX, rolePosition.x - role.hitRadiusX, fLerp);
					}
					if (rolePosition.z < targetPosition.z) {
						hitPosition.z = Mathf.Lerp (rolePosition.z + role.hitRadiusZ, targetPosition.z - target.hitRadiusZ, fLerp);
					} else {
						hitPosition.z = Mathf.Lerp (targetPosition.z + target.hitRadiusZ, rolePosition.z - role.hitRadiusZ, fLerp);
					}
					hitPosition.y = Mathf.Lerp (Mathf.Max (rolePosition.y, targetPosition.y), Mathf.Min (rolePosition.y + role.height, targetPosition.y + target.height), fLerp);

				}
				return hit;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Orders the pair so that (7, 12) and (12, 7) return the same cached key string.
		/// </summary>
		public string tryGetCheckKey (int uid, int targetId)
		{
			if (uid > targetId) {
				return tryGetCheckKeyInner (uid, targetId);
			}
			return tryGetCheckKeyInner (targetId, uid);
		}

		public string tryGetCheckKeyInner (int big, int small)
		{
			if (!m_checkKeyCacheMap.ContainsKey (big)) {
				m_checkKeyCacheMap.Add (big, new Dictionary<int, string> ());
			}
			if (m_checkKeyCacheMap [big].ContainsKey (small)) {
				return m_checkKeyCacheMap [big] [small];
			} else {
				string key = getCheckKey (big, small);
				m_checkKeyCacheMap [big].Add (small, key);
				return key;
			}
		}
		
		/// <summary>
		/// Formats the larger uid first, so 12 and 7 give "12_7".
		/// </summary>
		public string getCheckKey (int uid, int targetId)
		{
			return uid > targetId ? string.Format ("{0}_{1}", uid, targetId) : string.Format ("{0}_{1}", targetId, uid);
		}
		
		public ConnectionCheckVO getCheckVo (string key)
		{
			if (m_connectionCheckMap.ContainsKey (key)) {
				return m_connectionCheckMap [key];
			}
			return null;
		}
		
		public void removeCheckVo (string key)
		{
			if (m_connectionCheckMap.ContainsKey (key)) {
				m_connectionCheckMap.Remove (key);
			}
		}

		/// <summary>
		/// Drops every pair, key, player cache and ignore entry, but keeps m_infoMap and
		/// m_listenerMap.
		/// </summary>
		public void clearCollisions ()
		{
			m_connectionMap.Clear ();
			m_connectionCheckMap.Clear ();
			m_checkKeyCacheMap.Clear ();
			m_collisionPlayerList.Clear ();
			m_collisionPlayerMap.Clear ();
			m_ignoreList.Clear ();
		}
	}
}
