/*
 * Loads and caches per-scene configuration behind a lazily created shared instance, keyed by scene
 * id. Monster, monster-bag and hit-effect ids come from a scene XML, static NPC ids from a local
 * data XML, and cube layouts (goals, groups and cells) from a layout XML. Scene and layout text is
 * read from a decrypted .kcfg file under the persistent data path when the updater is on and the
 * file exists, and otherwise through the load controller. Nodes are handed to parser callbacks
 * that fill a data object, and that object is cached only when parsing succeeds. Getters return
 * null for a scene that hasn't been loaded.
 */
using CyviDor;
using Mono.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Eltania;
using UnityEngine;

public class SceneConfigManager
{
    /// <summary>
    /// Parsed monster, bag and hit-effect data per scene id; filled by loadSceneXml.
    /// </summary>
    private Dictionary<int, SceneConfigXMLData> m_sceneData = new Dictionary<int, SceneConfigXMLData>();
    /// <summary>
    /// Static NPC config ids per scene id; filled by loadSceneCharcacterXml.
    /// </summary>
    private Dictionary<int, List<int>> m_sceneCharData = new Dictionary<int, List<int>>();
    /// <summary>
    /// Parsed cube layouts per scene id; filled by loadSceneLayoutXML and emptied by
    /// clearSceneLayouts.
    /// </summary>
    private Dictionary<int, CubeSceneLayout> m_sceneLayouts = new Dictionary<int, CubeSceneLayout>();
    private static SceneConfigManager m_instance = null;
    public const string SCENE_NODE_NAME = "scene";
    public const string MONSTER_NODE_NAME = "monster";
    public const string MONSTERBAG_NODE_NAME = "monsterbag";
    public const string HIT_EFFECT_NODE_NAME = "hiteffect";
    public const string STATIC_NPC = "monsterbag";

    /// <summary>
    /// Builds a condition string such as "magic:12" for magicID 12 and passes it to the current
    /// goal of the cached layout; returns false when no layout is loaded for sceneId.
    /// </summary>
    public bool addSceneLayoutMagicGoalCondition(int sceneId, int magicID)
    {
        CubeSceneLayout sceneLayout = this.getSceneLayout(sceneId);
        if (sceneLayout != null)
        {
            return sceneLayout.addCurrentGoalCondition("magic:" + magicID);
        }
        return false;
    }

    public bool addSceneLayoutTriggerGoalCondition(int sceneId, int triggerID)
    {
        CubeSceneLayout sceneLayout = this.getSceneLayout(sceneId);
        if (sceneLayout != null)
        {
            return sceneLayout.addCurrentGoalCondition("trigger:" + triggerID);
        }
        return false;
    }

    /// <summary>
    /// Same as the id overload, but with the trigger's name, e.g. "trigger:door".
    /// </summary>
    public bool addSceneLayoutTriggerGoalCondition(int sceneId, string triggerName)
    {
        CubeSceneLayout sceneLayout = this.getSceneLayout(sceneId);
        if (sceneLayout != null)
        {
            return sceneLayout.addCurrentGoalCondition("trigger:" + triggerName);
        }
        return false;
    }

    public void clearSceneLayouts()
    {
        this.m_sceneLayouts.Clear();
    }

    /// <summary>
    /// The getters from here on return null rather than an empty list when the scene's data hasn't
    /// been loaded.
    /// </summary>
    public List<int> getCurrentBossBagConfigs(int sceneResId)
    {
        return (!this.m_sceneData.ContainsKey(sceneResId) ? null : this.m_sceneData[sceneResId].currentBossBags);
    }

    public List<int> getCurrentLittleMonsterBagConfigs(int sceneResId)
    {
        return (!this.m_sceneData.ContainsKey(sceneResId) ? null : this.m_sceneData[sceneResId].currentLittleMonsterBags);
    }

    public List<int> getCurrentMonsterBagConfigs(int sceneResId)
    {
        return (!this.m_sceneData.ContainsKey(sceneResId) ? null : this.m_sceneData[sceneResId].currentMonsterBags);
    }

    public List<int> getSceneHitEffectIds(int sceneResId) => 
        (!this.m_sceneData.ContainsKey(sceneResId) ? null : this.m_sceneData[sceneResId].hitEffects);

    public CubeSceneLayout getSceneLayout(int sceneId) => 
        (!this.m_sceneLayouts.ContainsKey(sceneId) ? null : this.m_sceneLayouts[sceneId]);

    public List<int> getSceneMonsterBagsConfigs(int sceneResId) => 
        (!this.m_sceneData.ContainsKey(sceneResId) ? null : this.m_sceneData[sceneResId].monsterBagConfigs);

    public List<int> getSceneMonsterConfigs(int sceneResId) => 
        (!this.m_sceneData.ContainsKey(sceneResId) ? null : this.m_sceneData[sceneResId].monsterConfigs);

    public List<int> getSceneStaticNpcConfigs(int sceneResId) => 
        (!this.m_sceneCharData.ContainsKey(sceneResId) ? null : this.m_sceneCharData[sceneResId]);

    /// <summary>
    /// Reads Develop/Data/scene/{nRes}.xml under Application.dataPath at most once per id. An entry
    /// is cached only when the file has a staticNpcs element, so a file without one is read again
    /// on every call.
    /// </summary>
    public void loadSceneCharcacterXml(int nRes)
    {
        if (!this.m_sceneCharData.ContainsKey(nRes))
        {
            string path = string.Format("{0}/Develop/Data/scene/{1}.xml", Application.dataPath, nRes);
            if (File.Exists(path))
            {
                string xmlText = File.ReadAllText(path);
                if (!string.IsNullOrEmpty(xmlText))
                {
                    SecurityParser parser = new SecurityParser();
                    parser.LoadXml(xmlText);
                    SecurityElement element = parser.ToXml();
                    if (element != null)
                    {
                        SecurityElement element2 = element.SearchForChildByTag("staticNpcs");
                        if (element2 != null)
                        {
                            List<int> npcConfigIds = new List<int>();
                            // A staticNpcs element with no children still caches an empty list,
                            // which marks the id as loaded.
                            int childCount = (element2.Children != null) ? element2.Children.Count : 0;
                            for (int i = 0; i < childCount; i++)
                            {
                                SecurityElement child = (SecurityElement) element2.Children[i];
                                BaseXmlConfigData data = new BaseXmlConfigData(child);
                                data.initData(child);
                                // Each child is parsed as config data and only its id is kept;
                                // repeated ids are kept as they are, with no duplicate check.
                                npcConfigIds.Add(data.getId());
                            }
                            this.m_sceneCharData.Add(nRes, npcConfigIds);
                        }
                    }
                }
            }
            else
            {
                // A missing file only logs a warning with the id and path; nothing is cached, so
                // later calls try again.
                Debug.LogWarning(string.Format("没有找到副本怪物信息配置{0}   {1}", nRes, path));
            }
        }
    }

    /// <summary>
    /// A cached layout is reset for reuse rather than reparsed; otherwise the layout text is
    /// loaded, parsed and cached.
    /// </summary>
    public void loadSceneLayoutXML(int sceneId)
    {
        if (this.m_sceneLayouts.ContainsKey(sceneId))
        {
            this.m_sceneLayouts[sceneId].reset();
        }
        else
        {
            string sceneLayoutXMLConfigPath = ResourcePath.getSceneLayoutXMLConfigPath(sceneId);
            string thePath = PathUtils.combine(Application.persistentDataPath, "Assets");
            string path = PathUtils.combine(thePath, sceneLayoutXMLConfigPath + ".kcfg");
            string src = string.Empty;
            // The updater copy takes priority: it is used only when updating is on and the
            // decrypted .kcfg file exists, and otherwise the configured asset is loaded.
            if (GameCommonInfo.turn_on_updater && File.Exists(path))
            {
                src = File.ReadAllText(path);
                src = EncryptUtil.DecryptString(src, DebugInfo.DEBUG);
            }
            else
            {
                object asset = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow(LoadApplicationController.LoadAssetType.GameObject, sceneLayoutXMLConfigPath, sceneLayoutXMLConfigPath, false, false, true);
                if (asset != null)
                {
                    // A TextAsset gives its text; any other object falls back to ToString.
                    if (asset is TextAsset)
                    {
                        src = (asset as TextAsset).text;
                    }
                    else
                    {
                        src = asset.ToString();
                    }
                }
            }
            // Empty text or a failed parse caches nothing, so the next call loads again from
            // scratch.
            if (!string.IsNullOrEmpty(src))
            {
                CubeSceneLayout param = new CubeSceneLayout();
                if (Eltania.XmlReader.ReadXmlNodes(src, new Eltania.XmlReader.XmlNodesParserDelegate(this.onParserSceneLayoutNode), param))
                {
                    // Cells that named a group not yet parsed were queued while parsing; once all
                    // nodes are read, each is linked to its group by id and the queue is cleared.
                    if (param.groupWaitCells.Count > 0)
                    {
                        int count = param.groupWaitCells.Count;
                        for (int i = 0; i < count; i++)
                        {
                            param.groupWaitCells[i].group = param.getGroupByID(param.groupWaitCells[i].groupID);
                        }
                        param.groupWaitCells.Clear();
                    }
                    this.m_sceneLayouts.Add(sceneId, param);
                }
            }
        }
    }

    /// <summary>
    /// The first call parses and caches the scene data; every call, including the first, rerolls
    /// the current monster bags for copyType.
    /// </summary>
    public void loadSceneXml(int sceneId, int copyType = 0)
    {
        if (this.m_sceneData.ContainsKey(sceneId))
        {
            this.m_sceneData[sceneId].randomCurrentMonsterBags(copyType);
        }
        else
        {
            string sceneXMLConfigPath = ResourcePath.getSceneXMLConfigPath(sceneId);
            string thePath = PathUtils.combine(Application.persistentDataPath, "Assets");
            string path = PathUtils.combine(thePath, sceneXMLConfigPath + ".kcfg");
            string src = string.Empty;
            if (GameCommonInfo.turn_on_updater && File.Exists(path))
            {
                src = File.ReadAllText(path);
                src = EncryptUtil.DecryptString(src, DebugInfo.DEBUG);
            }
            else
            {
                object asset = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow(LoadApplicationController.LoadAssetType.GameObject, sceneXMLConfigPath, sceneXMLConfigPath, false, false, true);
                if (asset != null)
                {
                    if (asset is TextAsset)
                    {
                        src = (asset as TextAsset).text;
                    }
                    else
                    {
                        src = asset.ToString();
                    }
                }
            }
            if (!string.IsNullOrEmpty(src))
            {
                SceneConfigXMLData param = new SceneConfigXMLData();
                if (Eltania.XmlReader.ReadXmlNodes(src, new Eltania.XmlReader.XmlNodesParserDelegate(this.onParserMonsterNode), param))
                {
                    this.m_sceneData.Add(sceneId, param);
                    this.m_sceneData[sceneId].randomCurrentMonsterBags(copyType);
                }
            }
        }
    }

    /// <summary>
    /// Adds positive, non-repeated ids from monster, monsterbag and hiteffect nodes; nodes with
    /// other names, and a param that isn't SceneConfigXMLData, are ignored.
    /// </summary>
    protected void onParserMonsterNode(string nodeName, SecurityElement xmlElement, object param = null)
    {
        SceneConfigXMLData data = param as SceneConfigXMLData;
        if (data != null)
        {
            if (nodeName.Equals("monster"))
            {
                int intXmlAttribute = ConfigDataUtility.getIntXmlAttribute(xmlElement, "configID");
                // A configID of zero or below is skipped, as is one already listed.
                if ((intXmlAttribute > 0) && !data.monsterConfigs.Contains(intXmlAttribute))
                {
                    data.monsterConfigs.Add(intXmlAttribute);
                }
            }
            else if (nodeName.Equals("monsterbag"))
            {
                int intXmlAttribute = ConfigDataUtility.getIntXmlAttribute(xmlElement, "configID");
                int isBoss = ConfigDataUtility.getIntXmlAttribute(xmlElement, "isboss");
                if (intXmlAttribute > 0)
                {
                    // Only isboss equal to 1 marks a boss bag; any other value, including a
                    // missing one, files it as a little-monster bag. For example, configID 7 with
                    // isboss 1 ends up in both bossBagConfigs and monsterBagConfigs.
                    if (isBoss == 1)
                    {
                        if (!data.bossBagConfigs.Contains(intXmlAttribute))
                        {
                            data.bossBagConfigs.Add(intXmlAttribute);
                        }
                    }
                    else if (!data.littleMonsterBagConfigs.Contains(intXmlAttribute))
                    {
                        data.littleMonsterBagConfigs.Add(intXmlAttribute);
                    }
                    // Every valid bag id also goes into the combined list, whichever of the two
                    // split lists it landed in.
                    if (!data.monsterBagConfigs.Contains(intXmlAttribute))
                    {
                        data.monsterBagConfigs.Add(intXmlAttribute);
                    }
                }
            }
            else if (nodeName.Equals("hiteffect"))
            {
                int intXmlAttribute = ConfigDataUtility.getIntXmlAttribute(xmlElement, "effectId");
                if ((intXmlAttribute > 0) && !data.hitEffects.Contains(intXmlAttribute))
                {
                    data.hitEffects.Add(intXmlAttribute);
                }
            }
        }
    }

    /// <summary>
    /// Layout, group and cell nodes fill the CubeSceneLayout passed as param; cells depend on
    /// sceneSize and on the groups parsed before them.
    /// </summary>
    protected void onParserSceneLayoutNode(string nodeName, SecurityElement xmlElement, object param = null)
    {
        if (nodeName.Equals("layout"))
        {
            CubeSceneLayout layout = param as CubeSceneLayout;
            layout.cellSize = XmlUtils.decodePropertyInt(xmlElement.Attribute("cellSize"));
            layout.sceneSize = XmlUtils.decodePropertyVector3(xmlElement.Attribute("sceneSize"), '|');
            layout.topleft = XmlUtils.decodePropertyVector3(xmlElement.Attribute("topleft"), '|');
            int goalCount = XmlUtils.decodePropertyInt(xmlElement.Attribute("goalCount"));
            List<string> goalTexts = XmlUtils.decodePropertyList<string>(xmlElement.Attribute("goals"), typeof(string), '|', ',', false);
            // goalCount sets how many goals are made: missing texts become empty goals and extra
            // texts are dropped. For example, goalCount 3 with two texts gives goals 0 and 1 with
            // text and goal 2 empty.
            for (int i = 0; i < goalCount; i++)
            {
                if (i < goalTexts.Count)
                {
                    layout.goals.Add(new CubeSceneGoal(i, goalTexts[i]));
                }
                else
                {
                    layout.goals.Add(new CubeSceneGoal(i, string.Empty));
                }
            }
        }
        else if (nodeName.Equals("group"))
        {
            CubeSceneLayout layout = param as CubeSceneLayout;
            CubeSceneGroup item = new CubeSceneGroup();
            item.id = XmlUtils.decodePropertyInt(xmlElement.Attribute("id"));
            List<string> groupGoalTexts = XmlUtils.decodePropertyList<string>(xmlElement.Attribute("goals"), typeof(string), '|', ',', false);
            CubeSceneGoal goal = null;
            int groupGoalCount = groupGoalTexts.Count;
            for (int j = 0; j < groupGoalCount; j++)
            {
                goal = new CubeSceneGoal(j, groupGoalTexts[j]);
                // Goals with success-limit positions are listed in limitGoals as well as in goals,
                // and share the same object.
                if (goal.successLimitPositions.Count > 0)
                {
                    item.limitGoals.Add(goal);
                }
                item.goals.Add(goal);
            }
            layout.groups.Add(item);
        }
        else if (nodeName.Equals("cell"))
        {
            CubeSceneLayout layout = param as CubeSceneLayout;
            CubeSceneCell cell = new CubeSceneCell();
            cell.center = XmlUtils.decodePropertyVector3(xmlElement.Attribute("center"), '|');
            // The index is stored as a Vector3, so each component is truncated to an int by the
            // casts.
            Vector3 cellIndex = XmlUtils.decodePropertyVector3(xmlElement.Attribute("index"), '|');
            cell.xIndex = (int) cellIndex.x;
            cell.yIndex = (int) cellIndex.y;
            cell.zIndex = (int) cellIndex.z;
            cell.type = (CubeSceneDefines.CellType) XmlUtils.decodePropertyInt(xmlElement.Attribute("type"));
            List<string> tagTexts = XmlUtils.decodePropertyList<string>(xmlElement.Attribute("tags"), typeof(string), '|', ',', false);
            int tagCount = tagTexts.Count;
            for (int k = 0; k < tagCount; k++)
            {
                List<string> tagParts = XmlUtils.decodePropertyList<string>(tagTexts[k], typeof(string), '|', '|', false);
                if (tagParts.Count > 0)
                {
                    // A tag is its first part plus an optional integer value that defaults to 0;
                    // int.Parse requires the second part to be numeric. A null result from create
                    // is skipped.
                    CubeSceneCellTag tag = CubeSceneCellTag.create(tagParts[0], (tagParts.Count <= 1) ? 0 : int.Parse(tagParts[1]));
                    if (tag != null)
                    {
                        cell.tags.Add(tag);
                    }
                }
            }
            cell.moveDirs = XmlUtils.decodePropertyList<Vector3>(xmlElement.Attribute("dir"), typeof(Vector3), '|', ',', false);
            string triggerText = xmlElement.Attribute("trigger");
            if (!string.IsNullOrEmpty(triggerText))
            {
                List<string> triggerParts = XmlUtils.decodePropertyList<string>(triggerText, typeof(string), '|', '|', false);
                // Trigger parts are positional: group, then magic id, then name. A part that isn't
                // a number leaves that field 0, and a missing part leaves the field unchanged.
                if ((triggerParts.Count > 0) && !int.TryParse(triggerParts[0], out cell.triggerGroup))
                {
                    cell.triggerGroup = 0;
                }
                if ((triggerParts.Count > 1) && !int.TryParse(triggerParts[1], out cell.magicID))
                {
                    cell.magicID = 0;
                }
                cell.triggerName = (triggerParts.Count <= 2) ? string.Empty : triggerParts[2];
                cell.triggerID = 0;
                // A numeric name is moved into triggerID and the name is cleared. For example,
                // parts [2, 5, 7] give triggerID 7 with no name, while [2, 5, door] give triggerID
                // 0 with name door.
                if (!string.IsNullOrEmpty(cell.triggerName) && int.TryParse(cell.triggerName, out cell.triggerID))
                {
                    cell.triggerName = string.Empty;
                }
            }
            cell.groupMoveDirs = XmlUtils.decodePropertyList<Vector3>(xmlElement.Attribute("groupdir"), typeof(Vector3), '|', ',', false);
            // Only positive group ids are linked; a group that doesn't exist yet puts the cell on
            // the wait list for loadSceneLayoutXML to resolve.
            cell.groupID = XmlUtils.decodePropertyInt(xmlElement.Attribute("group"));
            if (cell.groupID > 0)
            {
                cell.group = layout.getGroupByID(cell.groupID);
                if (cell.group == null)
                {
                    layout.groupWaitCells.Add(cell);
                }
            }
            // The key flattens x and z with the layout's sceneSize.x as row width, e.g. width 10,
            // z 3, x 4 gives 34. yIndex is not part of the key, so each x and z pair must be
            // unique, because Dictionary.Add throws on a repeated key.
            int key = (cell.zIndex * ((int) layout.sceneSize.x)) + cell.xIndex;
            layout.cells.Add(key, cell);
        }
    }

    /// <summary>
    /// Created on first access and shared by every caller afterwards, so the caches persist for the
    /// life of the process.
    /// </summary>
    public static SceneConfigManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SceneConfigManager();
            }
            return m_instance;
        }
    }
}
