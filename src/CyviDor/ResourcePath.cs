/*
 * Turns asset names and numeric ids into relative resource path strings, mostly by putting a
 * folder in front and sometimes adding a suffix, and stores many of those strings in per-kind
 * static dictionaries. Each cached getter works the same way: it looks the key up, returns a hit
 * directly, and otherwise builds the string, stores it with Dictionary.Add and returns it. The
 * constant keys and the atlas properties pass through getUIIconPath, which returns its argument
 * unchanged, so some results still hold a {0} placeholder for callers to fill with string.Format.
 * Two clear methods empty selected caches, and all state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Rendering;
using ICSharpCode.SharpZipLib.GZip;

namespace CyviDor
{
    public class ResourcePath
    {
        public static bool SIMULATE_MOBILE = false;
        public static bool SIMULATE_MOBILE_ASSETBUNDLE = false;

        public const string ITEM_ICON_ATLAS_KEY = "Icon/item/ItemIconAtlas";
        public const string NPET_ICON_ATLAS_KEY = "Icon/item/NpeticonAtlas";

        public const string NUM_ICON_ATLAS_KEY = "Icon/number/NumberIconAtlas";
        public const string BUFF_ICON_ATLAS_KEY = "Icon/buff/BuffIconAtlas";
        public const string LING_SHOU_SKILL_ICON_ATLAS_KEY = "Icon/lingshouskill/LingShouSkillAtals";
        public const string MG_SKILL_ICON_ATLAS_KEY = "Icon/mgskill/MgSkillAtlas";
        public const string BUFF_ICON_SMALL_ATLAS_KEY = "Icon/buff/BuffIconSmallAtlas";
        public const string ACTIVITY_ICON_ATLAS_KEY = "Icon/huodong/HuoDongIconAtlas";
        /// <summary>
        /// Format pattern: BIG_SKILL_ATLAS_PATH returns it with {0} still in place, so callers must
        /// run string.Format on it before use.
        /// </summary>
        public const string BIG_SKILL_ATLAS_KEY = "Icon/bigskill/{0}";
        public const string CAREER_TOTLE_ATLAS_KEY = "Icon/career/{0}";
        /// <summary>
        /// Same text as ITEM_ICON_ATLAS_KEY, so PET_FUWEN_SMALL_ICON_ATLAS and ITEM_ICON_ATLAS name
        /// the same atlas.
        /// </summary>
        public const string PET_FUWEN_SMALL_ICON_ATLAS_KEY = "Icon/item/ItemIconAtlas";
        public const string WEAPON_BUFF_ICON_ATLAS_KEY = "Icon/weapon/WeaponBuffIconAtlas";
        public const string ATTR_NAME_IMAGE_ATLAS_KEY = "Icon/attr/AttrNameImageAtlas";
        [Obsolete("not exist")]
 
        public const string WEAPON_ICON_MOEDL = "Icon/weapon/WeaponIconCareer";
        
        /// <summary>
        /// Prefix joined by getConfigPath, e.g. configName "item" gives "Config/item".
        /// </summary>
        public const string XML_CONFIG_PATH = "Config/";
        public const string XML_CONFIG_DOWNLOAD_PATH = "/Assets/";

        public const string EFFECT_COMMON_RES = "effect_CommonRes";
        public const string ASSETBUNDLE_COMMON_RES = "assetbundle_CommonRes";

        /// <summary>
        /// Keeps a {0} placeholder for string.Format; BOAT_ICON_TYPE below is the same text without
        /// it, for plain concatenation.
        /// </summary>
        public const string BOAT_ICON_TYPE_KEY = "Icon/boat/BoatType{0}";
        public const string BOAT_ICON_TYPE = "Icon/boat/BoatType";

        public const string LING_SHOU_ICON_ATLAS_KEY = "Icon/lingshou/LingShouIconAtlas";

        /// <summary>
        /// Each read calls getUIIconPath again with no caching, and because that method returns its
        /// input unchanged, the value always equals the key constant.
        /// </summary>
        public static string NPET_ICON_ATLAS { get { return getUIIconPath(NPET_ICON_ATLAS_KEY); } }

        public const string SMALLGAME_PIPE_SCENE_CONFIG_PATH = "Config/PipeScene/";

        public static string ITEM_ICON_ATLAS { get { return getUIIconPath(ITEM_ICON_ATLAS_KEY); } }
        public static string NUM_ICON_ATLAS { get { return getUIIconPath(NUM_ICON_ATLAS_KEY); } }
        public static string BUFF_ICON_ATLAS { get { return getUIIconPath(ResourcePath.BUFF_ICON_ATLAS_KEY); } }
        public static string LING_ICON_SHOU_ATLAS { get { return getUIIconPath(ResourcePath.LING_SHOU_ICON_ATLAS_KEY); } }
        public static string BUFF_ICON_SAMLL_ATLAS { get { return getUIIconPath(ResourcePath.BUFF_ICON_SMALL_ATLAS_KEY); } }
        public static string LING_SHOU_SKILL_ICON_ATLAS { get { return getUIIconPath(ResourcePath.LING_SHOU_SKILL_ICON_ATLAS_KEY); } }
        public static string MG_SKILL_ICON_ATLAS { get { return getUIIconPath(ResourcePath.MG_SKILL_ICON_ATLAS_KEY); } }
        public static string ACTIVITY_ICON_ATLAS { get { return getUIIconPath(ResourcePath.ACTIVITY_ICON_ATLAS_KEY); } }
        public static string PET_FUWEN_SMALL_ICON_ATLAS { get { return getUIIconPath(ResourcePath.PET_FUWEN_SMALL_ICON_ATLAS_KEY); } }
        /// <summary>
        /// BIG_SKILL_ATLAS_PATH, CAREER_TOTLE_ATLAS_PATH and BOAT_ICON_TYPE_ATLAS_PATH return
        /// format patterns that still contain {0}, not finished paths.
        /// </summary>
        public static string BIG_SKILL_ATLAS_PATH { get { return getUIIconPath(ResourcePath.BIG_SKILL_ATLAS_KEY); } }
        public static string CAREER_TOTLE_ATLAS_PATH { get { return getUIIconPath(ResourcePath.CAREER_TOTLE_ATLAS_KEY); } }
        public static string WEAPON_BUFF_ICON_ATLAS_PATH { get { return getUIIconPath(ResourcePath.WEAPON_BUFF_ICON_ATLAS_KEY); } }
        public static string ATTR_NAME_IMAGE_ATLAS_PATH { get { return getUIIconPath(ResourcePath.ATTR_NAME_IMAGE_ATLAS_KEY); } }
        public static string BOAT_ICON_TYPE_ATLAS_PATH { get { return getUIIconPath(ResourcePath.BOAT_ICON_TYPE_KEY); } }

        /// <summary>
        /// 清除一些随plist变化的资源依赖路径
        /// </summary>
        public static void clearCacheOnLoad()
        {
            // Caches for config, guide and path-point paths; later calls to their getters rebuild
            // and re-add entries one key at a time.
            m_configPathCache.Clear();
            m_uiGuidePathCache.Clear();
            m_pathPointConfigPathCache.Clear();
        }

        /// <summary>
        /// Clears the scene layout, attack hint and effect path caches. Each entry is rebuilt from
        /// its key alone, so later results are the same strings and only the stored entries are
        /// dropped.
        /// </summary>
        public static void clearCacheOnBattleClear()
        {
            m_sceneLayoutXMLConfigPathCache.Clear();
            m_hintEffectPathCache.Clear();
            m_effectPathCache.Clear();
        }

        public static string getRootPath()
        {
            return string.Empty;
        }

        /// <summary>
        /// Empty means not built yet; getStreamingAssetsPath fills it on first use and returns the
        /// stored value afterwards.
        /// </summary>
        private static string m_streamingAssetPath = string.Empty;
        public static string getStreamingAssetsPath()
        {
            if (string.IsNullOrEmpty(m_streamingAssetPath))
            {
                m_streamingAssetPath = "jar:file://" + Application.dataPath + "!/assets/";
            }
            return m_streamingAssetPath;
        }

        /// <summary>
        /// Shared by every getLuaPath call and holds the last result between calls, so each use has
        /// to empty it before appending.
        /// </summary>
        private static StringBuilder sPahtBuilder = new StringBuilder();

        private static Dictionary<int, string> m_modelPathCache = new Dictionary<int, string>();
        /// <summary>
        /// Maps a model id to "Role/&lt;id&gt;", or to "Role/&lt;id&gt;_city" for negative ids that
        /// pass the suit check, and caches the result under the id as passed in.
        /// </summary>
        public static string getModelPath(int model)
        {
            string tempPath = string.Empty;
            if (m_modelPathCache.TryGetValue(model, out tempPath))
            {
                return tempPath;
            }

            // Only negative ids go through the check, and the check receives the positive value;
            // e.g. -1203 is tested as 1203.
            if (model < 0 && ConfigDataManagerCenter.isRoleSuitModel(-model))
            {
                model = -model;
                tempPath = "Role/" + model + "_city";
                // Stored under the original negative key (model was negated above), so the next
                // call with -1203 hits the cache and returns "Role/1203_city".
                m_modelPathCache.Add(-model, tempPath);
                return tempPath;
            }

            // Every other id, including a negative one the check rejects, keeps its sign, e.g. -5
            // gives "Role/-5" and 42 gives "Role/42".
            tempPath = "Role/" + model;
            m_modelPathCache.Add(model, tempPath);
            return tempPath;
        }

        private static Dictionary<string, string> m_uiPathCache = new Dictionary<string, string>();
        /// <summary>
        /// Like the other string-keyed getters, a null name makes Dictionary.TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public static string getUIPath(string pfname)
        {
            string tempPath = string.Empty;
            if (m_uiPathCache.TryGetValue(pfname, out tempPath))
            {
                return tempPath;
            }

            tempPath = "ui/" + pfname;
            m_uiPathCache.Add(pfname, tempPath);
            return tempPath;
        }

        private static Dictionary<string, string> m_uiAtlasPathCache = new Dictionary<string, string>();
        public static string getUIAtlasPath(string atlas)
        {
            string tempPath = string.Empty;
            if (m_uiAtlasPathCache.TryGetValue(atlas, out tempPath))
            {
                return tempPath;
            }

            if (!GameCommonInfo.turn_on_updater)
            {
            }
            tempPath = "atlas/" + atlas;
            m_uiAtlasPathCache.Add(atlas, tempPath);
            return tempPath;
        }

        public static string getLuaPath(string sFile)
        {
            // Clears whatever the previous call left, so e.g. sFile "ui/Main" yields exactly
            // "Assets/ToLua/Game/ui/Main.lua".
            sPahtBuilder.Remove(0, sPahtBuilder.Length);
            sPahtBuilder.Append("Assets/ToLua/Game/");
            sPahtBuilder.Append(sFile);
            sPahtBuilder.Append(".lua");
            return sPahtBuilder.ToString();
        }

        private static Dictionary<string, string> m_weaponPathCache = new Dictionary<string, string>();
        public static string getWeaponPath(string weapon)
        {
            string tempPath = string.Empty;
            if (m_weaponPathCache.TryGetValue(weapon, out tempPath))
            {
                return tempPath;
            }

            if (!GameCommonInfo.turn_on_updater)
            {
            }
            tempPath = "weapon/" + weapon;
            m_weaponPathCache.Add(weapon, tempPath);
            return tempPath;
        }

        private static Dictionary<string, string> m_effectPathCache = new Dictionary<string, string>();
        public static string getEffectPath(string effect)
        {
            string tempPath = string.Empty;
            if (m_effectPathCache.TryGetValue(effect, out tempPath))
            {
                return tempPath;
            }

            if (!GameCommonInfo.turn_on_updater)
            {
            }
            tempPath = "effect/" + effect;
            m_effectPathCache.Add(effect, tempPath);
            return tempPath;
        }

        private static Dictionary<string, string> m_behaviorPathCache = new Dictionary<string, string>();
        /// <summary>
        /// Cached overload: "idle" gives "behavior/idle".
        /// </summary>
        public static string getBehaviorPath(string name)
        {
            string tempPath = string.Empty;
            if (m_behaviorPathCache.TryGetValue(name, out tempPath))
            {
                return tempPath;
            }

            tempPath = "behavior/" + name;
            m_behaviorPathCache.Add(name, tempPath);
            return tempPath;
        }

        /// <summary>
        /// Uncached overload that adds a career folder: career 2 and name "idle" give
        /// "behavior/2/idle".
        /// </summary>
        public static string getBehaviorPath(int career, string name)
        {
            return string.Format("behavior/{0}/{1}", career, name);
        }

        private static Dictionary<string, string> m_npcPathCache = new Dictionary<string, string>();
        public static string getNPCPath(string npc)
        {
            string tempPath = string.Empty;
            if (m_npcPathCache.TryGetValue(npc, out tempPath))
            {
                return tempPath;
            }

            if (!GameCommonInfo.turn_on_updater)
            {
            }
            tempPath = "NPC/" + npc;
            m_npcPathCache.Add(npc, tempPath);
            return tempPath;
        }

        private static Dictionary<int, string> m_preloadScenePathCache = new Dictionary<int, string>();
        public static string getPreloadScenePath(int sceneId)
        {
            string tempPath = string.Empty;
            if (m_preloadScenePathCache.TryGetValue(sceneId, out tempPath))
            {
                return tempPath;
            }

            // E.g. sceneId 7 gives "Scene7_preload".
            tempPath = "Scene" + sceneId + "_preload";
            m_preloadScenePathCache.Add(sceneId, tempPath);
            return tempPath;
        }

        /// <summary>
        /// Shared by getScenePath and getScenePathVO; whichever runs first for an id builds the one
        /// StringVO that both return from then on.
        /// </summary>
        private static Dictionary<int, StringVO> m_scenePathCache = new Dictionary<int, StringVO>();
        public static string getScenePath(int sceneId)
        {
            StringVO tempVO = null;
            if (m_scenePathCache.TryGetValue(sceneId, out tempVO))
            {
                // Returns only the first string; getScenePathVO gives access to both.
                return tempVO.str1;
            }

            tempVO = new StringVO();
            tempVO.str1 = "Scene" + sceneId;
            // str2 adds "Resource" to str1: sceneId 101 gives "Scene101" and "Scene101Resource".
            tempVO.str2 = tempVO.str1 + "Resource";
            m_scenePathCache.Add(sceneId, tempVO);
            return tempVO.str1;
        }

        /// <summary>
        /// Returns the cached object itself, so changing its fields changes what getScenePath
        /// returns later for the same id.
        /// </summary>
        public static StringVO getScenePathVO(int sceneId)
        {
            StringVO tempVO = null;
            if (m_scenePathCache.TryGetValue(sceneId, out tempVO))
            {
                return tempVO;
            }

            tempVO = new StringVO();
            tempVO.str1 = "Scene" + sceneId;
            tempVO.str2 = tempVO.str1 + "Resource";
            m_scenePathCache.Add(sceneId, tempVO);
            return tempVO;
        }

        /// <summary>
        /// Without a sub scene, sceneId 12 and partIndex 0 give "Scene12_0". With subScene 3 and
        /// partIndex 1 the result is "Scene12-3_1". Nothing is cached.
        /// </summary>
        public static string getScenePartPath(int sceneId, int subScene = -1, int partIndex = 0)
        {
            if (subScene == -1)
            {
                return string.Format("Scene{0}_{1}", sceneId.ToString(), partIndex.ToString());
            }
            return string.Format("Scene{0}-{1}_{2}", sceneId.ToString(), subScene.ToString(), partIndex.ToString());
        }

        private static Dictionary<string, string> m_configPathCache = new Dictionary<string, string>();
        public static string getConfigPath(string configName)
        {
            string tempPath = string.Empty;
            if (m_configPathCache.TryGetValue(configName, out tempPath))
            {
                return tempPath;
            }

            tempPath = XML_CONFIG_PATH + configName;
            m_configPathCache.Add(configName, tempPath);
            return tempPath;
        }

        private static Dictionary<string, string> m_titlePathCache = new Dictionary<string, string>();
        public static string getTitlePath(string titleRes)
        {
            string tempPath = string.Empty;
            if (m_titlePathCache.TryGetValue(titleRes, out tempPath))
            {
                return tempPath;
            }

            if (!GameCommonInfo.turn_on_updater)
            {
            }
 
            tempPath = "title/" + titleRes;
            m_titlePathCache.Add(titleRes, tempPath);
            return tempPath;
        }

        private static Dictionary<string, string> m_teamIconPathCache = new Dictionary<string, string>();
        public static string getTeamIconPath(string iconid)
        {
            string tempPath = string.Empty;
            if (m_teamIconPathCache.TryGetValue(iconid, out tempPath))
            {
                return tempPath;
            }

            if (!GameCommonInfo.turn_on_updater)
            {
            }
            // E.g. iconid "3" gives "DIcon/Team_3".
            tempPath = "DIcon/Team_" + iconid;
            m_teamIconPathCache.Add(iconid, tempPath);
            return tempPath;
        }

        private static Dictionary<int, string> m_hintEffectPathCache = new Dictionary<int, string>();
        public static string getAttackHintEffect(int hintId)
        {
            string tempPath = string.Empty;
            if (m_hintEffectPathCache.TryGetValue(hintId, out tempPath))
            {
                return tempPath;
            }

            // E.g. hintId 7 gives "AttackHint7"; this cache is one of those emptied by
            // clearCacheOnBattleClear.
            tempPath = "AttackHint" + hintId;
            m_hintEffectPathCache.Add(hintId, tempPath);
            return tempPath;
        }

        private static string m_smallgamePrefabPathRoot = string.Empty;
        /// <summary>
        /// Returns a format pattern with {0}, not a finished path, and stores it on first call in
        /// the field above.
        /// </summary>
        public static string getSmallGamePrefabPathRoot()
        {
            if (string.IsNullOrEmpty(m_smallgamePrefabPathRoot))
            {
                if (!GameCommonInfo.turn_on_updater)
                {
                }
                    m_smallgamePrefabPathRoot = "smallgame/SmallGame_{0}";
            }

            return m_smallgamePrefabPathRoot;
        }

        /// <summary>
        /// Returns subKey unchanged, and every atlas property and each Format-based atlas getter
        /// passes its pattern through here before use.
        /// </summary>
        public static string getUIIconPath(string subKey)
        {
            if (!GameCommonInfo.turn_on_updater)
            {
            }
            return subKey;
        }

        public static string getUIIconPathWithExtendsion(string subKey, string extension)
        {
            if (!GameCommonInfo.turn_on_updater)
            {
            }
            return subKey;
        }

        private static Dictionary<int, string> m_uiMapPathCache = new Dictionary<int, string>();
        public static string getUIMapPath(int mapId)
        {
            string tempPath = string.Empty;
            if (m_uiMapPathCache.TryGetValue(mapId, out tempPath))
            {
                return tempPath;
            }

            if (!GameCommonInfo.turn_on_updater)
            {
            }
            // E.g. mapId 3 gives "Icon/map/MapAtlas3".
            tempPath = "Icon/map/MapAtlas" + mapId.ToString();
            m_uiMapPathCache.Add(mapId, tempPath);
            return tempPath;
        }

        private static Dictionary<string, string> m_uiNPCTalkPathCache = new Dictionary<string, string>();
        public static string getUINpcTalkPath(string npcTalkID)
        {
            string tempPath = string.Empty;
            if (m_uiNPCTalkPathCache.TryGetValue(npcTalkID, out tempPath))
            {
                return tempPath;
            }

            if (!GameCommonInfo.turn_on_updater)
            {
            }
            // E.g. npcTalkID "15" gives "Icon/npc/NPCTalk15".
            tempPath = "Icon/npc/NPCTalk" + npcTalkID;
            m_uiNPCTalkPathCache.Add(npcTalkID, tempPath);
            return tempPath;
        }

        private static Dictionary<string, string> m_uiGuidePathCache = new Dictionary<string, string>();
        public static string getUIGuidePath(string guideName)
        {
            string tempPath = string.Empty;
            if (m_uiGuidePathCache.TryGetValue(guideName, out tempPath))
            {
                return tempPath;
            }

            if (!GameCommonInfo.turn_on_updater)
            {
            }
            // Entries here are dropped by clearCacheOnLoad and rebuilt on the next call.
            tempPath = "Icon/guide/" + guideName;
            m_uiGuidePathCache.Add(guideName, tempPath);
            return tempPath;
        }

        /// <summary>
        /// Uncached: career 2 gives "Icon/skill/skill_icon_2".
        /// </summary>
        public static string getUISkillIconPath(int career)
        {
            if (!GameCommonInfo.turn_on_updater)
            {
            }
            return "Icon/skill/skill_icon_" + career;
        }

        public static string getUILingShouSkillIconPath()
        {
            if (!GameCommonInfo.turn_on_updater)
            {
            }
            return LING_SHOU_SKILL_ICON_ATLAS_KEY;
        }

        public static string getUIMgSkillIconPath()
        {
            if (!GameCommonInfo.turn_on_updater)
            {
            }
            return MG_SKILL_ICON_ATLAS_KEY;
        }

        public static string getUIWeaponIconPath(int career)
        {
            if (!GameCommonInfo.turn_on_updater)
            {
            }
            // Produces the same string as getWeaponSmallIconAtlasPath for a career, but without
            // caching; career 1 gives "Icon/weapon/WeaponIconAtlas_1".
            return "Icon/weapon/WeaponIconAtlas_" + career;
        }

        public static string getUIWeaponModelPath(int career)
        {
            if (!GameCommonInfo.turn_on_updater)
            {
            }
            // Same string as getWeaponBigIconAtlasPath for a career, built on every call.
            return "Icon/weapon/WeaponIconCareerAtlas_" + career;
        }

        public static string getUICareerTotlePath(int career)
        {
            if (!GameCommonInfo.turn_on_updater)
            {
            }
            // E.g. career 4 gives "Icon/career/career4".
            return "Icon/career/career" + career;
        }

        public static string getMoviePath(string movieName)
        {
            // E.g. "intro" gives "movie/mv_intro.mp4", the only getter here that adds a file
            // extension.
            return "movie/mv_" + movieName + ".mp4";
        }

        private static Dictionary<int, string> m_pathPointConfigPathCache = new Dictionary<int, string>();
        public static string getPathPointConfigPath(int id)
        {
            string tempPath = string.Empty;
            if (m_pathPointConfigPathCache.TryGetValue(id, out tempPath))
            {
                return tempPath;
            }

            // E.g. id 12 gives "Config/path/12_path"; this cache is emptied by clearCacheOnLoad.
            tempPath = "Config/path/" + id + "_path";
            m_pathPointConfigPathCache.Add(id, tempPath);
            return tempPath;
        }

        private static Dictionary<int, string> m_sceneXMLConfigPathCache = new Dictionary<int, string>();
        public static string getSceneXMLConfigPath(int id)
        {
            string tempPath = string.Empty;
            if (m_sceneXMLConfigPathCache.TryGetValue(id, out tempPath))
            {
                return tempPath;
            }

            // E.g. id 5 gives "Config/scene/5".
            tempPath = "Config/scene/" + id;
            m_sceneXMLConfigPathCache.Add(id, tempPath);
            return tempPath;
        }

        private static Dictionary<int, string> m_sceneLayoutXMLConfigPathCache = new Dictionary<int, string>();
        public static string getSceneLayoutXMLConfigPath(int id)
        {
            string tempPath = string.Empty;
            if (m_sceneLayoutXMLConfigPathCache.TryGetValue(id, out tempPath))
            {
                return tempPath;
            }

            // E.g. id 5 gives "Config/scenelayout/5_layout"; this cache is emptied by
            // clearCacheOnBattleClear.
            tempPath = "Config/scenelayout/" + id + "_layout";
            m_sceneLayoutXMLConfigPathCache.Add(id, tempPath);
            return tempPath;
        }

        private static Dictionary<int, string> m_roleXMLConfigPathCache = new Dictionary<int, string>();
        public static string getRoleXMLConfigPath(int id)
        {
            string tempPath = string.Empty;
            if (m_roleXMLConfigPathCache.TryGetValue(id, out tempPath))
            {
                return tempPath;
            }

            // E.g. id 9 gives "Config/role/9".
            tempPath = "Config/role/" + id;
            m_roleXMLConfigPathCache.Add(id, tempPath);
            return tempPath;
        }

        private static Dictionary<int, string> m_wantedBossAtlasPathCache = new Dictionary<int, string>();
        public static string getWantedBossAtlasPath(int atlasId)
        {
            string tempPath = string.Empty;
            if (m_wantedBossAtlasPathCache.TryGetValue(atlasId, out tempPath))
            {
                return tempPath;
            }

            // The pattern goes through getUIIconPath first and is then formatted, so atlasId 7
            // gives "Icon/wanted/WantedBoss_7".
            tempPath = string.Format(getUIIconPath("Icon/wanted/WantedBoss_{0}"),atlasId);
            m_wantedBossAtlasPathCache.Add(atlasId, tempPath);
            return tempPath;
        }

        public static string getCopyBossAtlasPath(int atlasId)
        {
            // Uncached, unlike the wanted-boss getter: atlasId 2 gives
            // "Icon/copybossicon/copybossicon_2".
            return string.Format(getUIIconPath("Icon/copybossicon/copybossicon_{0}"), atlasId);
        }

        public static string getIslandIconAtlasPath(int atlasId)
        {
            return string.Format(getUIIconPath("Icon/copy/islandIcon_{0}"),atlasId);
        }

        public static string getAvatarIconAtlasPath(int career)
        {
            // E.g. career 3 gives "Icon/item/AvatarIconAtlas_3"; isAvatarIconAtlasPath recognises
            // these strings.
            return string.Format(getUIIconPath("Icon/item/AvatarIconAtlas_{0}"), career);
        }

        public static bool isAvatarIconAtlasPath(string url)
        {
            // Substring test, so the prefix may appear anywhere in url, e.g. after extra folders;
            // a null url throws NullReferenceException.
            return url.Contains("Icon/item/AvatarIconAtlas_");
        }

        private static Dictionary<int, string> m_weaponSmallIconPathCache = new Dictionary<int, string>();
        public static string getWeaponSmallIconAtlasPath(int career)
        {
            string tempPath = string.Empty;
            if (m_weaponSmallIconPathCache.TryGetValue(career, out tempPath))
            {
                return tempPath;
            }

            // E.g. career 1 gives "Icon/weapon/WeaponIconAtlas_1", matched later by
            // isWeaponSmallIconAtlasPath.
            tempPath = string.Format(getUIIconPath("Icon/weapon/WeaponIconAtlas_{0}"), career);
            m_weaponSmallIconPathCache.Add(career, tempPath);
            return tempPath;
        }

        public static bool isWeaponSmallIconAtlasPath(string url)
        {
            // Also matches strings from getUIWeaponIconPath, which builds the same prefix, but not
            // the "WeaponIconCareerAtlas_" paths, whose text differs after "WeaponIcon".
            return url.Contains("Icon/weapon/WeaponIconAtlas_");
        }

        private static Dictionary<int, string> m_weaponBigIconPathCache = new Dictionary<int, string>();
        public static string getWeaponBigIconAtlasPath(int career)
        {
            string tempPath = string.Empty;
            if (m_weaponBigIconPathCache.TryGetValue(career, out tempPath))
            {
                return tempPath;
            }

            tempPath = string.Format(getUIIconPath("Icon/weapon/WeaponIconCareerAtlas_{0}"), career);
            m_weaponBigIconPathCache.Add(career, tempPath);
            return tempPath;
        }

        public static string getItemIconAtlasPath()
        {
            // Same string as ITEM_ICON_ATLAS_KEY and the ITEM_ICON_ATLAS property.
            return getUIIconPath("Icon/item/ItemIconAtlas");
        }

        private static Dictionary<int, string> m_weaponChipIconPathCache = new Dictionary<int, string>();
        public static string getWeaponChipIconAtlasPath(int career)
        {
            string tempPath = string.Empty;
            if (m_weaponChipIconPathCache.TryGetValue(career, out tempPath))
            {
                return tempPath;
            }

            // E.g. career 2 gives "Icon/item/WeaponChipIconAtlas_2".
            tempPath = string.Format(getUIIconPath("Icon/item/WeaponChipIconAtlas_{0}"), career);
            m_weaponChipIconPathCache.Add(career, tempPath);
            return tempPath;
        }

        public static bool isWeaponChipIconAtlas(string url)
        {
            // Substring test against the prefix used by getWeaponChipIconAtlasPath; a null url
            // throws NullReferenceException.
            return url.Contains("Icon/item/WeaponChipIconAtlas_");
        }
    }
}
