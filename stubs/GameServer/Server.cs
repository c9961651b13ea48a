// The game server stand-in (a game server is not rebuilt): started in-process by the Player before GameIndex, it
// answers on 127.0.0.1 at the HTTP address of the shipped gameurl row (HttpSide) and, with ActSocket's framing, on the
// client's own server port (TcpSide). It holds only what clients sent it (accounts, the roles they created, the
// statistics records, the moves) and what the game's config tables say, in memory for one run. No game content is made up here.
// The relay server's plain part answers beside them, on UDP at the port after the TCP one (Relay).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CyviDor;

namespace GameServer
{
    public static class Server
    {
        public const string Host = "127.0.0.1";

        /// <summary>The one zone (server) the server list names.</summary>
        public const int ZoneId = 1;

        /// <summary>The level a new role starts at.</summary>
        public const int StartLevel = 1;

        /// <summary>The folder whose files HttpSide serves by their URL path (version/VersionMD5.xml, res/...); none when null.</summary>
        public static string Files { get; set; }

        public static int HttpPort { get; private set; }
        public static int TcpPort { get; private set; }

        /// <summary>The relay stand-in's UDP port (Relay): the one after the TCP port.</summary>
        public static int RelayPort { get; private set; }

        /// <summary>The gameurl row the client uses (GameUrlConfig.getConfigKey()): the addresses HttpSide answers.</summary>
        internal static GameUrlConfig Urls { get; private set; }

        /// <summary>Where a new role starts: the sea and first scene of the first city whose level range holds StartLevel (0 without city rows).</summary>
        internal static int StartSea { get; private set; }
        internal static int StartScene { get; private set; }

        /// <summary>The systems that open at StartLevel (opencond rows with the level condition).</summary>
        internal static List<int> OpenSystems { get; private set; }

        /// <summary>The skill slots (char_skill rows, by id), whose default_skill names the real skill each career has in them.</summary>
        internal static List<CharSkillConfigData> CharSkills { get; private set; }

        /// <summary>The tables the answers read: the copy tables (seas, islands, copy bags) of the progress, the role
        /// rows, levels and growth rows a new role's fight values come from (StartFightValues), the start weapons
        /// with their weapon rows (StartWeapon), and the campus grades, games and entrances (CampusAtStart).</summary>
        private static ConfigDataManagerCenter s_config;

        internal static int StartTime { get; private set; }

        private static readonly object s_lock = new object();
        private static readonly List<Role> s_roles = new List<Role>();
        private static readonly List<Dictionary<string, string>> s_statistics = new List<Dictionary<string, string>>();
        private static readonly List<com.bridano.v2.scene.EntityMove> s_moves = new List<com.bridano.v2.scene.EntityMove>();
        private static bool s_started;

        internal sealed class Role
        {
            public int id;
            public string account;
            public string name;
            public int career;
            public int created;
            /// <summary>The weapon it wears: its career's start weapon with its template's first buff in the one buff slot and
            /// its refine attributes, given at its creation (none without one).</summary>
            public com.bridano.v2.item.ClientWeapon weapon;
        }

        /// <summary>
        /// Reads the config it needs and starts listening, once a process (later calls do nothing). Call it after
        /// EngineHost.Init: the config comes from Application.dataPath's Resources, as the client reads it.
        /// </summary>
        public static void Start()
        {
            if (s_started)
            {
                return;
            }
            ReadConfig();
            StartTime = Now();
            HttpPort = new Uri(Urls.sServerList).Port;
            TcpPort = GameCommonInfo.SERVER_PORT;
            RelayPort = TcpPort + 1;
            Listen(() => HttpSide.Start(HttpPort), HttpPort);
            Listen(() => TcpSide.Start(TcpPort), TcpPort);
            Listen(() => Relay.Start(RelayPort), RelayPort);
            s_started = true;
            Log(string.Format("listening on {0}: http {1}, tcp {2}, relay (udp) {3}", Host, HttpPort, TcpPort, RelayPort));
        }

        /// <summary>Another run of the Player or the tests on this machine holds the ports until it ends: wait a while for them.</summary>
        private static void Listen(Action start, int port)
        {
            for (int waited = 0; ; waited++)
            {
                try
                {
                    start();
                    return;
                }
                catch (Exception e) when ((e is SocketException || e is HttpListenerException) && waited < 120)
                {
                    if (waited == 0)
                    {
                        Log(string.Format("{0}:{1} is in use (another run?), waiting for it", Host, port));
                    }
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>The tables as InfoConfigInitializer registers them, read once through the game's own row classes.</summary>
        private static void ReadConfig()
        {
            ConfigDataManagerCenter config = new ConfigDataManagerCenter();
            config.registerConfigInfo(228, "twresources", "gameurl");
            config.registerConfigInfo(31, "scene", "city");
            config.registerConfigInfo(88, "opencond", "opencond");
            config.registerConfigInfo(45, "charskill", "char_skill");
            config.registerConfigInfo(17, "copy", "copybag");
            config.registerConfigInfo(18, "copy", "islandbag");
            config.registerConfigInfo(19, "copy", "seabag");
            config.registerConfigInfo(2, "role", "role");
            config.registerConfigInfo(25, "host", "role_levelexp");
            config.registerConfigInfo(42, "growattribute", "grow_attribute");
            config.registerConfigInfo(43, "commondata", "const");
            config.registerConfigInfo(48, "item", "weapon");
            config.registerConfigInfo(246, "item", "nweapon_templete");
            config.registerConfigInfo(248, "item", "nweapon_r_templete");
            config.registerConfigInfo(39, "language", "lan_pkAttri");
            config.registerConfigInfo(93, "campus", "campus_grade");
            config.registerConfigInfo(94, "campus", "game_templete");
            config.registerConfigInfo(100, "campus", "entrance");
            s_config = config;

            Urls = config.getData(228, GameUrlConfig.getConfigKey()) as GameUrlConfig;
            if (Urls == null)
            {
                throw new InvalidOperationException("GameServer: no gameurl row " + GameUrlConfig.getConfigKey() + " in Config/twresources");
            }

            foreach (CityConfigData city in config.getDataArray(31).OrderBy(p => p.Key).Select(p => p.Value))
            {
                KeyValueVO range = city.getLvRange();
                if (range.m_key <= StartLevel && StartLevel <= range.m_value)
                {
                    StartSea = city.getSeaBagId();
                    StartScene = city.getSceneList().Count > 0 ? city.getFirstCityScene() : 0;
                    break;
                }
            }

            OpenSystems = new List<int>();
            foreach (OpenSysConfigData sys in config.getDataArray(88).OrderBy(p => p.Key).Select(p => p.Value))
            {
                if (sys.getCondition() == OpenSysConfigData.LEVEL && sys.getValue() <= StartLevel)
                {
                    OpenSystems.Add(sys.getSystemID());
                }
            }

            CharSkills = config.getDataArray(45).OrderBy(p => p.Key).Select(p => (CharSkillConfigData)p.Value).ToList();
        }

        /// <summary>
        /// A new role's fight values (PK attributes 1 to 38) by the rule the client makes a player of a career and level
        /// from the config with (PlayerApplicationController.createSimulatePlayerData_old): the growth row of the career's
        /// role row at StartLevel's ability level. It logs in at full HP and MP.
        /// </summary>
        internal static List<com.bridano.v2.character.AttrKeyValue> StartFightValues(int career)
        {
            Dictionary<int, int> values = new Dictionary<int, int>();
            RoleConfigData role = s_config.getData(2, career) as RoleConfigData;
            RoleLevelConfigData level = s_config.getData(25, StartLevel) as RoleLevelConfigData;
            GrowAttriConfigData grow = role == null ? null : s_config.getData(42, role.getGrowID()) as GrowAttriConfigData;
            if (level != null && grow != null)
            {
                for (int i = 1; i < 39; i++)
                {
                    values[i] = grow.getConstValueBy(i) + (int)(grow.getGrowValueBy(i) * level.getAbiltyLevel() + 0.5f);
                }
                values[(int)com.bridano.v2.enm.kPKAttr.enmPKAttr_CurrHP] = values[(int)com.bridano.v2.enm.kPKAttr.enmPKAttr_HP];
                values[(int)com.bridano.v2.enm.kPKAttr.enmPKAttr_CurrMP] = values[(int)com.bridano.v2.enm.kPKAttr.enmPKAttr_MP];
            }
            return values.Select(v => new com.bridano.v2.character.AttrKeyValue { key = v.Key, value = v.Value }).ToList();
        }

        /// <summary>The weapon a new role of the career starts with: of the start weapons (const row INIT_WEAPON), the one
        /// whose weapon row is of the career; 0 without one.</summary>
        internal static int StartWeapon(int career)
        {
            ConstConfigData start = s_config.getData(43, ConstConfigData.INIT_WEAPON) as ConstConfigData;
            if (start == null)
            {
                return 0;
            }
            return start.getValueList().FirstOrDefault(id => s_config.getData(48, id) is WeaponConfigData weapon && weapon.getCareer() == career);
        }

        /// <summary>
        /// A new role's progress in the copies (GetMainCopyBagInfo's bag types: 5 the seas, 4 the islands of a sea, 2 the
        /// copy bags of an island, 1 the copies of a bag): every sea, and the islands and copy bags without an opening
        /// condition (pre_id), are open; of a bag, its first copy; nothing is finished.
        /// </summary>
        internal static List<int> OpenAtStart(int bagType, int configId)
        {
            IEnumerable<BaseConfigData> rows = s_config.getDataArray(bagType == 5 ? 19 : bagType == 4 ? 18 : 17).OrderBy(p => p.Key).Select(p => p.Value);
            switch (bagType)
            {
                case 5:
                    return rows.Select(r => ((SeaBagConfigData)r).getID()).ToList();
                case 4:
                    return rows.Cast<IsLandBagConfigData>().Where(r => r.getSeaBagID() == configId && r.getOpenCondition().Count == 0).Select(r => r.getID()).ToList();
                case 2:
                    return rows.Cast<CopyBagConfigData>().Where(r => r.getIsLandBag() == configId && r.getOpenCondition().Count == 0).Select(r => r.getID()).ToList();
                case 1:
                    CopyBagConfigData bag = s_config.getData(17, configId) as CopyBagConfigData;
                    return bag != null && bag.getCopyList().Count > 0 ? new List<int> { bag.getFirstCopyID() } : new List<int>();
                default:
                    return new List<int>();
            }
        }

        /// <summary>
        /// A new role's campus (GetCampusInfo): its last grade the one a campus score of 0 reaches (campus_grade), whose
        /// entrances (entrance rows) each hold the game of the first game template campus.xml lists (game_templete).
        /// </summary>
        internal static com.bridano.v2.campus.MessageCampusInfoNoti CampusAtStart()
        {
            com.bridano.v2.campus.MessageCampusInfoNoti campus = new com.bridano.v2.campus.MessageCampusInfoNoti();
            CampusGradeConfigData grade = s_config.getDataArray(93).Values.Cast<CampusGradeConfigData>().FirstOrDefault(g => g.getOpenScoreMin() <= 0 && 0 <= g.getOpenScoreMax());
            int game = s_config.getDataArray(94).Keys.FirstOrDefault();
            if (grade != null)
            {
                campus.lastgrade = grade.getId();
                com.bridano.v2.campus.ClientGradeInfo info = new com.bridano.v2.campus.ClientGradeInfo { grade = grade.getId() };
                foreach (int entrance in s_config.getDataArray(100).Keys.OrderBy(k => k))
                    info.entrances.Add(new com.bridano.v2.character.AttrKeyValue { key = entrance, value = game });
                campus.grades.Add(info);
            }
            return campus;
        }

        internal static List<Role> RolesOf(string account)
        {
            lock (s_lock)
            {
                return s_roles.Where(r => r.account == account).ToList();
            }
        }

        internal static Role CreateRole(string account, string name, int career)
        {
            lock (s_lock)
            {
                Role role = new Role { id = s_roles.Count + 1, account = account, name = name, career = career, created = Now() };
                int weapon = StartWeapon(career);
                if (weapon != 0)
                {
                    role.weapon = new com.bridano.v2.item.ClientWeapon { uniqueid = role.id.ToString(), weaponid = weapon, status = 1 };
                    WeaponTempleteConfigData templete = (WeaponTempleteConfigData)s_config.getData(246, ((WeaponConfigData)s_config.getData(48, weapon)).getTemplete());
                    role.weapon.buffs.Add(templete.getFirstBuff());
                    // Its refine attributes: the first default_count attributes (lan_pkAttri) its refine template's level 0
                    // row gives a range, each at that range's least value.
                    WeaponRefineConfigData refine = s_config.getDataArray(248).Values.Cast<WeaponRefineConfigData>()
                        .FirstOrDefault(r => r.getTemplete() == templete.getRefineTemplete() && r.getLevel() == 0);
                    if (refine != null)
                    {
                        foreach (int key in s_config.getDataArray(39).Keys.OrderBy(k => k).Where(k => refine.getAttrMaxValue(k) > 0).Take(templete.getAttrCount()))
                            role.weapon.refine_attr.Add(new com.bridano.v2.character.AttrKeyValue { key = key, value = refine.getAttrMinValue(key) });
                    }
                }
                s_roles.Add(role);
                return role;
            }
        }

        internal static Role FindRole(int id)
        {
            lock (s_lock)
            {
                return s_roles.FirstOrDefault(r => r.id == id);
            }
        }

        /// <summary>A statistics POST's form ("key=value&amp;..."), kept as the client sent it.</summary>
        internal static void AddStatistics(string form)
        {
            Dictionary<string, string> record = new Dictionary<string, string>();
            foreach (string pair in form.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    record[pair.Substring(0, eq)] = pair.Substring(eq + 1);
                }
            }
            lock (s_lock)
            {
                s_statistics.Add(record);
            }
        }

        /// <summary>The statistics records received so far, oldest first.</summary>
        public static List<Dictionary<string, string>> Statistics()
        {
            lock (s_lock)
            {
                return new List<Dictionary<string, string>>(s_statistics);
            }
        }

        internal static void AddMove(com.bridano.v2.scene.EntityMove move)
        {
            lock (s_lock)
            {
                s_moves.Add(move);
            }
        }

        /// <summary>The moves the clients sent (MessageEntityMove) so far, oldest first.</summary>
        public static List<com.bridano.v2.scene.EntityMove> Moves()
        {
            lock (s_lock)
            {
                return new List<com.bridano.v2.scene.EntityMove>(s_moves);
            }
        }

        internal static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        internal static void Log(string text)
        {
            Console.WriteLine("GameServer: " + text);
        }
    }
}
