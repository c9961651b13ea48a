/*
 * Holds the settings for one pathfinding request, drawn either from a loaded PathConfigData or
 * from custom values supplied by the caller. setConfig and setCustomConfig switch between the two
 * sources. Each getConfigPath getter reads the loaded config when it is present, and otherwise the
 * matching custom field. getFinalConfig follows the PathVO chain to its last link and looks that
 * path up in the config center. copyConfigFrom carries either source over from another instance.
 */
using UnityEngine;

namespace CyviDor {
	public class PathParams {
		
		/// <summary>
		/// This is the table type passed to ConfigDataManagerCenter.getData when path configs are
		/// looked up by id.
		/// </summary>
		private const int CONFIG_TYPE_PATH_DATA = 103;	// 寻路配置数据类型
		/// <summary>
		/// These are custom path types checked by the param getters: type 1 makes param1 an NPC id,
		/// 3 makes it a copy bag id and 4 makes it an island id.
		/// </summary>
		private const int PATH_TYPE_NPC = 1;
		private const int PATH_TYPE_COPY_INST = 3;
		private const int PATH_TYPE_BIG_WAR = 4;
		
		public bool landing = false;
		public bool isStale = true;
		public bool sceneLanding = false;
		public PathVO vo = null;
		public PathStepParams startStep = null;
		
		private PathConfigData m_config = null;
		/// <summary>
		/// Only setCustomConfig sets this to true, and setConfig clears it. clearConfig leaves it
		/// as is, so after clearConfig the getters return whatever the custom fields hold.
		/// </summary>
		private bool m_useCustomConfig = false;
		private int m_customConfigPathId = 0;
		private int m_customConfigType = 0;
		private int m_customConfigParam1 = 0;
		private int m_customConfigParam2 = 0;
		private int m_customConfigSceneId = 0;
		private int m_customConfigBuildingType = 0;
		private int m_customConfigLandingId = 0;
		private string m_customConfigDesc = string.Empty;
		private string m_customConfigNotification = string.Empty;
		private string m_customConfigNotifyParam = string.Empty;
		
		public bool canFindPath() {
			return (m_config != null) || m_useCustomConfig;
		}
		
		public void clearConfig() {
			m_config = null;
		}
		
		public void setConfig(PathConfigData vConfig) {
			m_config = vConfig;
			m_useCustomConfig = false;
		}
		
		public PathConfigData getConfig() {
			return m_config;
		}
		
		/// <summary>
		/// Walks nextPathVO to the last link. A pathID of int.MaxValue is not looked up; instead
		/// backupPathID is used if it is positive, and otherwise the result is null. Example: for a
		/// chain A→B where B has pathID int.MaxValue and backupPathID 12, row 12 is returned. The
		/// as cast gives null if the stored data is not a PathConfigData.
		/// </summary>
		public PathConfigData getFinalConfig() {
			if(vo == null)
				return null;
			PathVO cur = vo;
			while (cur.nextPathVO != null)
				cur = cur.nextPathVO;
			if(cur != null) {
				if(cur.pathID == int.MaxValue) {
					if(cur.backupPathID > 0) {
						return ConfigDataManagerCenter.getInstance().getData(CONFIG_TYPE_PATH_DATA, cur.backupPathID) as PathConfigData;
					}
					return null;
				}
				return ConfigDataManagerCenter.getInstance().getData(CONFIG_TYPE_PATH_DATA, cur.pathID) as PathConfigData;
			}
			return null;
		}
		
		/// <summary>
		/// Clears the loaded config so every getter falls through to these values. The notification
		/// and notify-param arguments default to empty.
		/// </summary>
		public void setCustomConfig(int vId, int vType, int vParam1, int vParam2, int vSceneId, 
									int vBuildingType, int vLandingId,
									string vDesc, string vNotification = "", string vNotifyParam = "") {
			m_config = null;
			m_useCustomConfig = true;
			m_customConfigPathId = vId;
			m_customConfigType = vType;
			m_customConfigParam1 = vParam1;
			m_customConfigParam2 = vParam2;
			m_customConfigSceneId = vSceneId;
			m_customConfigBuildingType = vBuildingType;
			m_customConfigLandingId = vLandingId;
			m_customConfigDesc = vDesc;
			m_customConfigNotification = vNotification;
			m_customConfigNotifyParam = vNotifyParam;
		}
		
		public bool isCustomConfig() {
			return m_useCustomConfig;
		}
		
		/// <summary>
		/// Each getter prefers m_config and returns a custom value only when m_config is null.
		/// </summary>
		public int getConfigPathId() {
			if(m_config != null) {
				return m_config.getId();
			} else {
				return m_customConfigPathId;
			}
		}
		
		public int getConfigPathType() {
			if(m_config != null) {
				return m_config.getType();
			} else {
				return m_customConfigType;
			}
		}
		
		public int getConfigPathParam1() {
			if(m_config != null) {
				return m_config.getParam1();
			} else {
				return m_customConfigParam1;
			}
		}
		
		public int getConfigPathParam2() {
			if(m_config != null) {
				return m_config.getParam2();
			} else {
				return m_customConfigParam2;
			}
		}
		
		public int getConfigPathSceneId() {
			if(m_config != null) {
				return m_config.getSceneId();
			} else {
				return m_customConfigSceneId;
			}
		}
		
		public int getConfigPathBuildingType() {
			if(m_config != null) {
				return m_config.getBuildingType();
			} else {
				return m_customConfigBuildingType;
			}
		}
		
		public int getConfigPathLandingId() {
			if(m_config != null) {
				return m_config.getLandingId();
			} else {
				return m_customConfigLandingId;
			}
		}
		
		public string getConfigPathNotification() {
			if(m_config != null) {
				return m_config.getNotification();
			} else {
				return m_customConfigNotification;
			}
		}
		
		public string getConfigPathNotifyParam() {
			if(m_config != null) {
				return m_config.getNotifyParam();
			} else {
				return m_customConfigNotifyParam;
			}
		}
		
		/// <summary>
		/// For custom configs, param1 is returned only when the type is 1, and any other type gives
		/// 0. Example: custom type 3 with param1 7 gives 0 here, but 7 from
		/// getConfigPathParamCopyBagId.
		/// </summary>
		public int getConfigPathParamNPCId() {
			if(m_config != null) {
				return m_config.getParamNPCId();
			} else {
				if(m_customConfigType == PATH_TYPE_NPC) {
					return m_customConfigParam1;
				} else {
					return 0;
				}
			}
		}
		
		public int getConfigPathParamCopyBagId() {
			if(m_config != null) {
				return m_config.getParamCopyBagId();
			} else {
				if(m_customConfigType == PATH_TYPE_COPY_INST) {
					return m_customConfigParam1;
				} else {
					return 0;
				}
			}
		}
		
		public int getConfigPathParamIslandId() {
			if(m_config != null) {
				return m_config.getParamIslandId();
			} else {
				if(m_customConfigType == PATH_TYPE_BIG_WAR) {
					return m_customConfigParam1;
				} else {
					return 0;
				}
			}
		}
		
		/// <summary>
		/// A custom config has no separate mediator name, so its notification string is returned in
		/// that place.
		/// </summary>
		public string getConfigPathMediatorName() {
			if(m_config != null) {
				return m_config.getMediatorName();
			} else {
				return m_customConfigNotification;
			}
		}
		
		public string getConfigPathDesc() {
			if(m_config != null) {
				return m_config.getDesc();
			} else {
				return m_customConfigDesc;
			}
		}
		
		// -------------------------------------------------------------------------
		
		// 拷贝配置信息
		public void copyConfigFrom(PathParams vParam) {
			// setConfig first drops the custom flag. If the source has no loaded config but has a
			// custom one, its values are copied through its getters, which return its custom
			// fields because its m_config is null. If the source has neither, this instance ends
			// with no config and canFindPath returns false.
			setConfig(vParam.getConfig());
			if(m_config == null && vParam.isCustomConfig()) {
				setCustomConfig(vParam.getConfigPathId(), vParam.getConfigPathType(), vParam.getConfigPathParam1(), vParam.getConfigPathParam2(), 
								vParam.getConfigPathSceneId(), vParam.getConfigPathBuildingType(), vParam.getConfigPathLandingId(), 
								vParam.getConfigPathDesc(), vParam.getConfigPathNotification(), vParam.getConfigPathNotifyParam());
			}
		}
		
		// 为自定义寻路配置修改参数1值
		public void modityCustomConfigParam1(int vParam1) {
			// These modity methods change a custom field in place without touching
			// m_useCustomConfig. The new value is read only while m_config is null.
			m_customConfigParam1 = vParam1;
		}
		// 为自定义寻路配置修改场景id
		public void modityCustomConfigSceneId(int vSceneId) {
			m_customConfigSceneId = vSceneId;
		}
		// 为自定义寻路配置修改描述信息
		public void modityCustomConfigDesc(string vDesc) {
			m_customConfigDesc = vDesc;
		}
	}
}
