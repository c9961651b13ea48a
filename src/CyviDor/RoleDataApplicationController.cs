/*
 * Stores RoleData on the client in a two-level dictionary by zone id then uid, passes role updates
 * to registered listeners, and keeps lookups from merged-server role names to char ids and from
 * char ids to server names. Adding a role whose zone and uid are already stored replaces the old
 * entry. Lookups of unknown names or ids return 0 or an empty string.
 */
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 角色数据应用控制器  存储客户端的角色数据
	/// 以UID和ZoneID为索引存储
	/// </summary>
	public class RoleDataApplicationController : IApplicationController, IRoleDataApplicationController
	{


		/// <summary>
		/// <角色名字> - CharID,保存所有合服后角色名对应的角色CharID
		/// </summary>
		private Dictionary<string, int> m_NameCharIDDic;
		/// <summary>
		/// key:CharID,Value : 服务器名字
		/// </summary>
		private Dictionary<int, string> m_CharIDServerNameDic;

		/// <summary>
		/// 角色数据监听器们
		/// </summary>
		private ListenersManager<IRoleDataApplicationControllerEventListener> m_listeners;

		/// <summary>
		/// 本地角色数据字典
		///     ZoneID-UID-ROLEDATA
		/// </summary>
		private Dictionary<int, Dictionary<int, RoleData>> m_roleDataDict;
		
		public RoleDataApplicationController ()
		{
			m_roleDataDict = new Dictionary<int, Dictionary<int, RoleData>> ();
			m_listeners = new ListenersManager<IRoleDataApplicationControllerEventListener> (false);	
		}
		
		public void addRoleDataApplicationControllerEventListener (IRoleDataApplicationControllerEventListener listener)
		{
			m_listeners.addListenerObject (listener, 0);	
		}
		
		public void removeRoleDataApplicationControllerEventListener (IRoleDataApplicationControllerEventListener listener)
		{
			m_listeners.removeListenerObject (listener);	
		}
		
		public void addRoleData (RoleData roleData)
		{
			int iZoneID = roleData.getZoneId ();
			
			Dictionary<int, RoleData> roleDic;
			
			if (m_roleDataDict.ContainsKey (iZoneID)) {
				roleDic = m_roleDataDict [iZoneID];
			} else {
				roleDic = new Dictionary<int, RoleData> ();
				m_roleDataDict.Add (iZoneID, roleDic);
			}
			
						
			if (roleDic.ContainsKey (roleData.getUID ())) {
				roleDic [roleData.getUID ()] = roleData;
			} else {
				roleDic.Add (roleData.getUID (), roleData);
			}
		}
		
		public void removeRoleData (RoleData roleData)
		{
			int iZoneID = roleData.getZoneId ();
			
			if (m_roleDataDict.ContainsKey (iZoneID)) {
				
				Dictionary<int, RoleData> roleDic = m_roleDataDict [iZoneID];
				
				if (roleDic.ContainsKey (roleData.getUID ())) {
					roleDic.Remove (roleData.getUID ());		
				}
				
			}
		}
		
		public void notifyRoleDataUpdate (RoleData roleData)
		{
			// The list is taken with true and released by unlockListeners after the loop; null
			// entries are skipped.
			List<IRoleDataApplicationControllerEventListener> listeners = m_listeners.getListenersList (true);
			int iCount = listeners.Count;
			
			for (int i = 0; i < iCount; i++) {
				if (listeners [i] != null) {
					listeners [i].onUpdateRoleData (roleData);		
				}
			}
			
			m_listeners.unlockListeners ();
		}
		
		
		
		
		
		public RoleData getFirstRole (int uid, int zoneId = 0)
		{
			// Zone 0 stands for the local player's zone, fetched from the player controller.
			if (zoneId == 0) {
				zoneId = ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().getMyZoneId ();
			}
				
			if (m_roleDataDict.ContainsKey (zoneId)) {
				if (m_roleDataDict [zoneId].ContainsKey (uid)) {
					return m_roleDataDict [zoneId] [uid];
				}			
			}
			
			return null;
		}
		
		
		
		
		
		public bool doInitialize ()
		{
			return true;
		}
		
		/// <summary>
		/// Only role data is cleared; the name and server maps and the listeners are kept.
		/// </summary>
		public void doResetController ()
		{		
			m_roleDataDict.Clear ();
		}

		/// <summary>
		/// Both maps are created on first use; a repeated name or char id overwrites the earlier
		/// value.
		/// </summary>
		public void addRoleServerMergeNameWithCharID (string mergeName,string serverName,int charid)
		{
			if (m_NameCharIDDic == null) {
				m_NameCharIDDic = new Dictionary<string, int> ();
			}
			m_NameCharIDDic [mergeName] = charid;

			if (m_CharIDServerNameDic == null) {
				m_CharIDServerNameDic = new Dictionary<int, string> ();
			}
			m_CharIDServerNameDic [charid] = serverName;
		}
		
		public int getServerCharIDBy (string mergeName)
		{
			if (m_NameCharIDDic == null) {
				return 0;
			}
			if (m_NameCharIDDic.ContainsKey (mergeName)) {
				return m_NameCharIDDic [mergeName];		
			}
			return 0;
		}
		/// <summary>
		/// 根据CharId,反推所在服务器
		/// </summary>
		/// <returns>The server name by.</returns>
		/// <param name="charid">Charid.</param>
		public string getServerNameBy (int charid)
		{
			if(m_CharIDServerNameDic==null){
				return string.Empty;
			}
			if (m_CharIDServerNameDic.ContainsKey (charid)) {
				return m_CharIDServerNameDic [charid];		
			}
			return string.Empty;
		}
	}
}
