// The project's config-table store (its source is missing from the project; written from its callers): tables registered by id, parsed from their XML file on first use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// Holds every config table. InfoConfigInitializer registers each table as (id, file, table);
	/// the first lookup of an id loads Resources "Config/&lt;file&gt;", finds the element named after
	/// the table under the file's root, and makes one row object per child element, keyed by its int
	/// id (or by its string id for tables registered with registerStrKeyConfigInfo).
	/// </summary>
	public partial class ConfigDataManagerCenter
	{
		private class ConfigInfo
		{
			public int id;
			public string file;
			public string table;
			public bool strKey;
		}

		private static ConfigDataManagerCenter s_instance;

		private Dictionary<int, ConfigInfo> m_configInfos = new Dictionary<int, ConfigInfo>();
		private Dictionary<int, Dictionary<int, BaseConfigData>> m_intTables = new Dictionary<int, Dictionary<int, BaseConfigData>>();
		private Dictionary<int, Dictionary<string, BaseConfigData>> m_strTables = new Dictionary<int, Dictionary<string, BaseConfigData>>();
		private Dictionary<int, BaseConfigData> m_rootDatas = new Dictionary<int, BaseConfigData>();
		private Dictionary<string, SecurityElement> m_fileCache = new Dictionary<string, SecurityElement>();
		private bool m_preloaded = false;

		public static ConfigDataManagerCenter getInstance()
		{
			if (s_instance == null)
			{
				s_instance = new ConfigDataManagerCenter();
			}
			return s_instance;
		}

		public static ConfigDataManagerCenter instance
		{
			get { return getInstance(); }
		}

		public void registerConfigInfo(int id, string fileName, string tableName)
		{
			register(id, fileName, tableName, false);
		}

		public void registerStrKeyConfigInfo(int id, string fileName, string tableName)
		{
			register(id, fileName, tableName, true);
		}

		private void register(int id, string fileName, string tableName, bool strKey)
		{
			ConfigInfo info = new ConfigInfo();
			info.id = id;
			info.file = fileName;
			info.table = tableName;
			info.strKey = strKey;
			m_configInfos[id] = info;
		}

		public bool isStrKeyConfig(int id)
		{
			ConfigInfo info;
			return m_configInfos.TryGetValue(id, out info) && info.strKey;
		}

		/// <summary>
		/// The table name a config id was registered with, or an empty string for an unknown id.
		/// </summary>
		public string getFileNameByKey(int id)
		{
			ConfigInfo info;
			if (m_configInfos.TryGetValue(id, out info))
			{
				return info.table;
			}
			return string.Empty;
		}

		/// <summary>
		/// Loads the table if it is not loaded yet; true when the id is registered.
		/// </summary>
		public bool tryConfig(int id)
		{
			ConfigInfo info;
			if (!m_configInfos.TryGetValue(id, out info))
			{
				return false;
			}
			if (info.strKey)
			{
				if (!m_strTables.ContainsKey(id))
				{
					loadTable(info);
				}
			}
			else if (!m_intTables.ContainsKey(id))
			{
				loadTable(info);
			}
			return true;
		}

		public IEnumerator tryConfigCoroutine(int id, MonoBehaviour host)
		{
			tryConfig(id);
			yield break;
		}

		/// <summary>
		/// Ids of the registered tables that are not loaded yet, in id order.
		/// </summary>
		public List<int> getPreloadFiles()
		{
			List<int> list = new List<int>();
			if (m_preloaded)
			{
				return list;
			}
			foreach (ConfigInfo info in m_configInfos.Values)
			{
				if (!m_intTables.ContainsKey(info.id) && !m_strTables.ContainsKey(info.id))
				{
					list.Add(info.id);
				}
			}
			list.Sort();
			return list;
		}

		public void flagPreload()
		{
			m_preloaded = true;
		}

		/// <summary>
		/// Drops every loaded table (after an update replaced the files); registrations stay.
		/// </summary>
		public void clear()
		{
			m_intTables.Clear();
			m_strTables.Clear();
			m_rootDatas.Clear();
			m_fileCache.Clear();
			m_preloaded = false;
		}

		public BaseConfigData getData(int id, int key)
		{
			Dictionary<int, BaseConfigData> table = getDataArray(id);
			BaseConfigData data;
			if (table != null && table.TryGetValue(key, out data))
			{
				return data;
			}
			return null;
		}

		public BaseConfigData getData(Enum id, int key)
		{
			return getData(Convert.ToInt32(id), key);
		}

		public BaseConfigData getData(int id, long key)
		{
			return getData(id, (int)key);
		}

		public BaseConfigData getData(Enum id, long key)
		{
			return getData(Convert.ToInt32(id), (int)key);
		}

		/// <summary>
		/// All rows of an int-keyed table; empty when the table has no rows or no file, null for an
		/// id that was never registered.
		/// </summary>
		public Dictionary<int, BaseConfigData> getDataArray(int id)
		{
			Dictionary<int, BaseConfigData> table;
			if (m_intTables.TryGetValue(id, out table))
			{
				return table;
			}
			if (!tryConfig(id))
			{
				return null;
			}
			m_intTables.TryGetValue(id, out table);
			return table;
		}

		public Dictionary<int, BaseConfigData> getDataArray(Enum id)
		{
			return getDataArray(Convert.ToInt32(id));
		}

		public BaseConfigData getStrData(int id, string key)
		{
			Dictionary<string, BaseConfigData> table = getStrDataArray(id);
			BaseConfigData data;
			if (table != null && key != null && table.TryGetValue(key, out data))
			{
				return data;
			}
			return null;
		}

		public BaseConfigData getStrData(Enum id, string key)
		{
			return getStrData(Convert.ToInt32(id), key);
		}

		public Dictionary<string, BaseConfigData> getStrDataArray(int id)
		{
			Dictionary<string, BaseConfigData> table;
			if (m_strTables.TryGetValue(id, out table))
			{
				return table;
			}
			if (!tryConfig(id))
			{
				return null;
			}
			m_strTables.TryGetValue(id, out table);
			return table;
		}

		public Dictionary<string, BaseConfigData> getStrDataArray(Enum id)
		{
			return getStrDataArray(Convert.ToInt32(id));
		}

		/// <summary>
		/// The row made from the table element itself (for tables whose element carries data, such
		/// as the version files), or null.
		/// </summary>
		public BaseConfigData getRootData(int id)
		{
			tryConfig(id);
			BaseConfigData data;
			m_rootDatas.TryGetValue(id, out data);
			return data;
		}

		/// <summary>
		/// Parses the rows tagged tableName out of the given XML text (the version text the updater
		/// writes: download rows under downloads, version rows under versions) with the row class of
		/// table id, keyed by string id, without storing it. rootData gets the row made from the
		/// element holding them (null when that table has none or no such row is there).
		/// </summary>
		public Dictionary<string, BaseConfigData> parseStrKeyConfid(int id, string xmlText, string tableName, ref BaseConfigData rootData)
		{
			Dictionary<string, BaseConfigData> result = new Dictionary<string, BaseConfigData>();
			rootData = null;
			SecurityElement tableElement = findRowsParent(parseXml(xmlText), tableName);
			if (tableElement == null)
			{
				return result;
			}
			rootData = createRootData(id, tableElement);
			fillStrTable(id, tableElement, result);
			return result;
		}

		private void loadTable(ConfigInfo info)
		{
			SecurityElement tableElement = findTable(loadFile(info.file), info.table);
			if (tableElement != null)
			{
				BaseConfigData rootData = createRootData(info.id, tableElement);
				if (rootData != null)
				{
					m_rootDatas[info.id] = rootData;
				}
			}
			if (info.strKey)
			{
				Dictionary<string, BaseConfigData> table = new Dictionary<string, BaseConfigData>();
				if (tableElement != null)
				{
					fillStrTable(info.id, tableElement, table);
				}
				m_strTables[info.id] = table;
			}
			else
			{
				Dictionary<int, BaseConfigData> table = new Dictionary<int, BaseConfigData>();
				if (tableElement != null)
				{
					fillIntTable(info.id, tableElement, table);
				}
				m_intTables[info.id] = table;
			}
		}

		private SecurityElement loadFile(string fileName)
		{
			SecurityElement root;
			if (m_fileCache.TryGetValue(fileName, out root))
			{
				return root;
			}
			TextAsset asset = Resources.Load(ResourcePath.getConfigPath(fileName)) as TextAsset;
			if (asset != null)
			{
				root = parseXml(asset.text);
			}
			else
			{
				Debug.LogWarning(string.Format("config file not found: {0}", fileName));
			}
			m_fileCache[fileName] = root;
			return root;
		}

		private static SecurityElement parseXml(string xmlText)
		{
			if (string.IsNullOrEmpty(xmlText))
			{
				return null;
			}
			SecurityParser parser = new SecurityParser();
			parser.LoadXml(xmlText);
			return parser.ToXml();
		}

		/// <summary>
		/// The table element: the root's first child of the table's name, else the root itself when
		/// it carries that name (a file holding one table).
		/// </summary>
		private static SecurityElement findTable(SecurityElement root, string tableName)
		{
			if (root == null)
			{
				return null;
			}
			SecurityElement child = root.SearchForChildByTag(tableName);
			if (child != null)
			{
				return child;
			}
			return root.Tag == tableName ? root : null;
		}

		/// <summary>The first element, depth first, with a child tagged rowTag.</summary>
		private static SecurityElement findRowsParent(SecurityElement element, string rowTag)
		{
			if (element == null || element.Children == null)
			{
				return null;
			}
			if (element.SearchForChildByTag(rowTag) != null)
			{
				return element;
			}
			foreach (SecurityElement child in element.Children)
			{
				SecurityElement found = findRowsParent(child, rowTag);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static void fillIntTable(int id, SecurityElement tableElement, Dictionary<int, BaseConfigData> table)
		{
			if (tableElement.Children == null)
			{
				return;
			}
			foreach (SecurityElement child in tableElement.Children)
			{
				BaseXmlConfigData row = createRow(id, child);
				row.initData(child);
				table[row.getId()] = row;
			}
		}

		private static void fillStrTable(int id, SecurityElement tableElement, Dictionary<string, BaseConfigData> table)
		{
			if (tableElement.Children == null)
			{
				return;
			}
			foreach (SecurityElement child in tableElement.Children)
			{
				BaseXmlConfigData row = createRow(id, child);
				row.initData(child);
				string key = row.getStringID();
				if (key != null)
				{
					table[key] = row;
				}
			}
		}

		private static BaseConfigData createRootData(int id, SecurityElement tableElement)
		{
			BaseXmlConfigData data = null;
			switch (id)
			{
				case 104:
					data = new VersionResourceRootConfigdata(tableElement);
					break;
				case 169:
					data = new VersionInfoRootConfigdata(tableElement);
					break;
			}
			if (data != null)
			{
				data.initData(tableElement);
			}
			return data;
		}
	}
}
