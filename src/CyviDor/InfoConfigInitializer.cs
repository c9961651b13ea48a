/*
 * Registers a fixed list of configuration tables in one pass and then reports completion. Each
 * call pairs an integer id with a source name, which usually matches the data file named in the
 * heading comment above it, and a table name inside that source. Most go through
 * registerConfigInfo, while a handful of sound and version tables use registerStrKeyConfigInfo.
 * Lines are grouped by source, not sorted by id, and notifySuccess runs after the last
 * registration.
 */
namespace CyviDor
{
    /// <summary>
    /// Inherits from BaseInitializer and overrides only startup; it keeps no fields of its own, so
    /// every run of startup makes the same calls with the same arguments.
    /// </summary>
    public class InfoConfigInitializer : BaseInitializer
    {
        /// <summary>
        /// Does nothing, so building an initializer leaves the registry untouched until startup is
        /// called.
        /// </summary>
        public InfoConfigInitializer()
        {
        }

        /// <summary>
        /// A flat sequence with no branches, loops or checked results: each registration runs in
        /// written order, and an exception from any of them would skip every later line, including
        /// notifySuccess.
        /// </summary>
        public override void startup()
        {
            //--------------------------------------------
            //role.json
            //--------------------------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(2, "role", "role");
            // The role source takes three tables with ids 2, 139 and 52, far apart, so the
            // neighbouring lines say nothing about which ids are already in use; search the whole
            // method before choosing an id for a new table.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(139, "role", "multi_role");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(52, "role", "monster_ai");
            //--------------------------
            //skills.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(1, "skills", "skills");
            // Ids within one source need not be consecutive, as skills (1) and killskills (16)
            // show.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(16, "skills", "killskills");
            //--------------------------
            //pkpower.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(262, "pkpower", "char_pkpower");

            //--------------------------
            //scene.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(10, "scene", "scene");
            // The scene ids happen to rise in written order here (10, 31, 85, 86, 103, 114, 170),
            // but that is not a rule: the missile and gang groups below are written out of id
            // order.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(31, "scene", "city");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(85, "scene", "map");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(86, "scene", "map_npc");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(103, "scene", "path");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(114, "scene", "building");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(170, "scene", "path_pre");

            //--------------------------
            //magic.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(115, "magic", "magic");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(116, "magic", "magic_consume");
            // The source argument alone decides the group, whatever the table name suggests: box
            // is registered under magic.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(121, "magic", "box");         
            //--------------------------
            //buff.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(117, "buff", "buff");         
            //--------------------------
            //npc.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(8, "npc", "npc");
            // The npc source collects seven tables, three of them pkscore ones (267, 268, 272);
            // the other pkscore tables are registered under pkmatch, so tables with a shared
            // prefix can sit in different sources.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(119, "npc", "pkmatch_npc");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(120, "npc", "expedition_npc");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(123, "npc", "itemtask_role");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(267, "npc", "pkscore_npc");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(268, "npc", "pkscore_band");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(272, "npc", "pkscore_s_npc");

            //--------------------------
            //AITree.XML（含json解析）
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(11, "aiTree", "aiTree");
            //--------------------------
            //commonData.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(12, "commondata", "common_role");
            // The commondata source holds common_role, const, buy_attri and huodong; table names
            // are plain strings, so a word such as const is passed through unchanged.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(43, "commondata", "const");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(55, "commondata", "buy_attri");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(259, "commondata", "huodong");
            //--------------------------
            //missileResource.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(3, "missile", "missile");
            // Written order in the missile group is 3, 6, 4, 5: calls run in line order, not id
            // order, so missile_cleaner is registered before missile_emitter and missile_updater.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(6, "missile", "missile_cleaner");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(4, "missile", "missile_emitter");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(5, "missile", "missile_updater");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(140, "missile", "summon");
            //--------------------------
            //language.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(13, "language", "language");
            // The language source gets nine tables here and a tenth, lan_campus, further down
            // among the campus lines; both places need checking when working on language tables.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(38, "language", "lan_numAttri");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(39, "language", "lan_pkAttri");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(79, "language", "lan_name");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(80, "language", "lan_mail");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(87, "language", "lan_help");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(92, "language", "lan_notice");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(105, "language", "lan_task");
			ConfigDataManagerCenter.getInstance().registerConfigInfo(106, "language", "lan_role_line");
            //--------------------------
            //ShakeResource.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(15, "shake", "shake");
			//--------------------------
            //viprivilege.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(56, "vippower", "vip_power");
            // The source string is vippower although the heading names viprivilege.xml; heading
            // comments are labels only, and only the string arguments reach the call.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(219, "vippower", "vip_desc");
            //--------------------------
            //copyResource.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(9, "copy", "copy");
            // The copy source spans twenty-three tables in this block, with ids scattered from 9
            // to 273.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(129, "copy", "copy_monster_bag");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(17, "copy", "copybag");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(18, "copy", "islandbag");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(19, "copy", "seabag");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(166, "copy", "elite_floor");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(66, "copy", "tower_copy");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(67, "copy", "tower_sezi_cost");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(68, "copy", "tower_copy_award");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(161, "copy", "copy_fight");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(168, "copy", "copy_boss");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(142, "copy", "wantedconsume");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(143, "copy", "wanted_task_copy_id");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(127, "copy", "secret_copy");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(128, "copy", "secret_jumpcount");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(130, "copy", "secret_copybag");           
            ConfigDataManagerCenter.getInstance().registerConfigInfo(155, "copy", "secret_cost");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(240, "copy", "copy_lemma");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(241, "copy", "copy_xiuxing");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(250, "copy", "xiuxing_info");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(251, "copy", "copy_pet");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(249, "copy", "revive_attr");
            // copy_ani carries 273, the highest id among the copy tables, yet it only sits last by
            // position; because position and id are independent, a new copy table can go anywhere
            // in the group.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(273, "copy", "copy_ani");
            //--------------------------
            //gang.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(132, "gang", "boat_level");
            // Gang ids are scattered, and gb_rank, gb_score and gb_island go in descending order
            // (279, 278, 277), so line position carries no information about the id.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(133, "gang", "boat_model");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(136, "gang", "gang_const");
			ConfigDataManagerCenter.getInstance().registerConfigInfo(258, "gang", "rob_buy");
			ConfigDataManagerCenter.getInstance().registerConfigInfo(260, "gang", "zhuanyun");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(279, "gang", "gb_rank");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(278, "gang", "gb_score");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(277, "gang", "gb_island");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(244, "gang", "boat_active");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(245, "gang", "boat_talent");

            // The blank line above only splits the gang group visually; the following tables still
            // use the gang source.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(145, "gang", "gang_donate");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(148, "gang", "gang_role_skill");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(149, "gang", "gang_role_skill_lv");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(152, "gang", "gang_act");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(153, "gang", "job_desc");
			ConfigDataManagerCenter.getInstance().registerConfigInfo(154, "gang", "gang_rob_copy");
			ConfigDataManagerCenter.getInstance().registerConfigInfo(212, "gang", "house");
			ConfigDataManagerCenter.getInstance().registerConfigInfo(213, "gang", "house_lv");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(218, "gang", "gang_week_award");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(261, "gang", "gang_copy");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(185, "gang", "ship");
            //--------------------------
            //activity.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(187, "activity", "activity");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(225, "activity", "world_boss_rank_award");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(263, "activity", "activity_copy_rank_award");
            //--------------------------
            //consumedrop.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(41, "consumedrop", "db");
            // Table names here are terse codes (db, cs, idp) and are passed exactly as written;
            // ids run 41, 40, 167.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(40, "consumedrop", "cs");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(167, "consumedrop", "idp");
            //--------------------------
            //cd.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(44, "cd", "cd_common");
            //--------------------------
            //charskill.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(45, "charskill", "char_skill");
            // The charskill source holds both the char_skill and shouskill families;
            // shouskill_level (243) is written before shouskill (242).
            ConfigDataManagerCenter.getInstance().registerConfigInfo(46, "charskill", "charskill_level");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(47, "charskill", "charskill_rank");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(137, "charskill", "replace_skill");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(243, "charskill", "shouskill_level");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(242, "charskill", "shouskill");
            // shouskill_rank (254) closes the charskill group, so the shouskill family uses ids
            // 242, 243 and 254.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(254, "charskill", "shouskill_rank");

            //--------------------------
            //host.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(25, "host", "role_levelexp");
            // The host source gathers five role_ tables and, after blank lines, further families;
            // the blank lines only group lines for the reader.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(26, "host", "role_rank");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(27, "host", "role_talant");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(28, "host", "role_talant_lv");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(29, "host", "role_talant_page");

            ConfigDataManagerCenter.getInstance().registerConfigInfo(192, "host", "jiance");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(193, "host", "jiance_compute");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(184, "host", "bottle");

            ConfigDataManagerCenter.getInstance().registerConfigInfo(235, "host", "lingqi");
            // lingqi and lingshou tables take consecutive ids 235 to 239 and are written in that
            // order, unlike most groups in this method.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(236, "host", "lingqi_level");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(237, "host", "lingshou_base");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(238, "host", "lingshou_level");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(239, "host", "lingshou_rank");
            //--------------------------
            //growAttribute.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(42, "growattribute", "grow_attribute");
			//--------------------------
            //item.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(32, "item", "item");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(37, "item", "package");

            // The table name avatar is also registered under the texture source, and pet under
            // both item and pet; a table name alone is therefore ambiguous, and only the source
            // and id differ between those calls.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(57, "item", "avatar");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(163, "item", "avatar_attr");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(281, "item", "avatar_lv_templete");

            // The pet block under item (194 to 198) is distinct from the pet source registered
            // further down with ids 89 and 90.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(194, "item", "pet");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(195, "item", "p_e_t");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(196, "item", "p_r_t");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(198, "item", "pet_slot");

            ConfigDataManagerCenter.getInstance().registerConfigInfo(231, "item", "dig");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(232, "item", "p_r_n");

            ConfigDataManagerCenter.getInstance().registerConfigInfo(233, "item", "decoration_templete");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(234, "item", "decoration_taozhuang");

            // Although it sits among the item tables, this call registers the error table under
            // its own error source.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(112, "error", "error");

            // The weapon tables (48, 49, 50, 162, 165) and the nweapon ones below all use the item
            // source, not a weapon source of their own.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(48, "item", "weapon");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(49, "item", "weapon_buff");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(50, "item", "weapon_buff_lv");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(162, "item", "weapon_draw");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(165, "item", "weapon_gamble");

            ConfigDataManagerCenter.getInstance().registerConfigInfo(246, "item", "nweapon_templete");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(247, "item", "nweapon_e_templete");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(248, "item", "nweapon_r_templete");
            //--------------------------
            //openCond.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(88, "opencond", "opencond");
            //--------------------------
            //expedition.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(91, "expedition", "expedition");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(95, "expedition", "expedition_award");
            // expedition_final_boss uses 125 while its siblings use 91 and 95; ids are not
            // reserved per file.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(125, "expedition", "expedition_final_boss");
            //--------------------------
            //storyResource.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(20, "story", "story");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(21, "story", "talk");
            //characterResource.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(22, "texture", "texture");
            // Listed under the characterResource heading but registered with the texture source;
            // this avatar is a separate registration from the item source's avatar (57).
            ConfigDataManagerCenter.getInstance().registerConfigInfo(30, "texture", "avatar");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(217, "texture", "behavior");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(69, "texture", "weapon_model");
			//--------------------------
            //SoundResource.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(23, "sound", "background");
            // Within the sound source the call variant differs by table: effect, ui, environment
            // and frame go through registerStrKeyConfigInfo, while background, bank and eff_to_id
            // go through registerConfigInfo. When adding a sound table, choose the variant
            // deliberately; the source name alone does not decide it.
            ConfigDataManagerCenter.getInstance().registerStrKeyConfigInfo(24, "sound", "effect");
            ConfigDataManagerCenter.getInstance().registerStrKeyConfigInfo(171, "sound", "ui");
            ConfigDataManagerCenter.getInstance().registerStrKeyConfigInfo(172, "sound", "environment");
            // bank (173) and eff_to_id (174) sit between string-keyed neighbours but use
            // registerConfigInfo, so the variant must be read per line, not assumed from the
            // block.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(173, "sound", "bank");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(174, "sound", "eff_to_id");
            ConfigDataManagerCenter.getInstance().registerStrKeyConfigInfo(175, "sound", "frame");

            //--------------------------
            //pkmatch.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(73, "pkmatch", "pkmatch_buy");
            // pkmatch_buy (73) is written ahead of 70, 71 and 72; as elsewhere, registration
            // follows line order.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(70, "pkmatch", "pkmatch_gap");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(71, "pkmatch", "pkmatch_rank");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(72, "pkmatch", "pkmatch_week");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(118, "pkmatch", "pkmatch_room");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(264, "pkmatch", "pkscore_level");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(265, "pkmatch", "pkscore_refresh");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(266, "pkmatch", "pkscore_rank");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(269, "pkmatch", "pkscore_buy");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(270, "pkmatch", "pksinglescore_level");
            // pksinglescore_level and pksinglescore_rank (270, 271) close the pkmatch group; 267,
            // 268 and 272 in between belong to the npc source.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(271, "pkmatch", "pksinglescore_rank");
            //--------------------------
            //merchant.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(75, "merchant", "merchant");
            // Merchant tables use consecutive ids 75 to 78, then gang_item_sell jumps to 144.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(76, "merchant", "merchant_refresh");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(77, "merchant", "merchant_item_list");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(78, "merchant", "item_info");
            // gang_item_sell goes to the merchant source, not gang, so it does not appear among
            // the gang registrations when searching this method by source.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(144, "merchant", "gang_item_sell");
            //--------------------------
            //battle.xml
            //--------------------------
			ConfigDataManagerCenter.getInstance().registerConfigInfo(82, "battle", "battle");
			ConfigDataManagerCenter.getInstance().registerConfigInfo(276, "battle", "contest");
			ConfigDataManagerCenter.getInstance().registerConfigInfo(280, "battle", "award_info");

            //--------------------------
            //task.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(53, "task", "t");
            // Task table names include the one- and two-letter t and tr, passed through as
            // written.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(54, "task", "tr");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(102, "task", "active_award");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(156, "task", "active_show");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(252, "task", "achieve");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(253, "task", "achieve_type");
			//--------------------------
            //pkGame.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(58, "smallgame", "shape_color");
            // The source is smallgame although the heading names pkGame.xml.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(59, "smallgame", "shape_name");
            //--------------------------
            //social.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(62, "social", "dedicate");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(64, "social", "xiangqi_title");
            // title, rank_name and vip_bonus take consecutive ids 214 to 216 within the social
            // source, after dedicate (62) and xiangqi_title (64).
            ConfigDataManagerCenter.getInstance().registerConfigInfo(214, "social", "title");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(215, "social", "rank_name");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(216, "social", "vip_bonus");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(220, "social", "rank_award");

            //--------------------------
            //uiTweener.xml
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(81, "uitweener", "uitweener");
            //--------------------------
            //pet.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(89, "pet", "pet");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(90, "pet", "pet_assist");
            //--------------------------
            //campus.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(93, "campus", "campus_grade");
            // Campus game tables run 94 and 96 to 99 here; 95 belongs to expedition_award, so ids
            // in one run can be taken by another source.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(94, "campus", "game_templete");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(96, "campus", "game_hat");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(97, "campus", "game_ninjia");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(98, "campus", "game_shape");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(99, "campus", "game_box");           
            ConfigDataManagerCenter.getInstance().registerConfigInfo(100, "campus", "entrance");
            // Registers lan_campus under the language source even though it sits among the campus
            // tables; by source it belongs with the language entries above.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(111, "language", "lan_campus");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(160, "campus", "campus_consume");
            //--------------------------
            //effect.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(101, "effect", "attack_effect");
            //--------------------------
            //guide.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(107, "guide", "guide_step");
            // ui_trigger (113) shares the guide source with guide_step and guide_trigger (107,
            // 108); 109 and 110 go to campus on the next lines.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(108, "guide", "guide_trigger");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(113, "guide", "ui_trigger");
            // These three calls follow the guide heading but register under campus; together with
            // game_iconlist at the end, campus tables appear in three places in this method.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(109, "campus", "game_camera");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(110, "campus", "game_watch");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(122, "campus", "game_num");

            //--------------------------
			//gameResource.json
			//--------------------------
			string tempstr = "mgresources";
            // This assignment replaces the previous value before anything reads tempstr, so the
            // calls below receive the value set on this line.
            tempstr = "twresources";
			// tempstr is the source for seven registrations (126, 141, 226, 228, 188, 190, 191),
			// including sceneResource, update and role_in_code whose comments name other files;
			// changing the variable moves all seven together.
			ConfigDataManagerCenter.getInstance().registerConfigInfo(126, tempstr, "assetbundle");
			ConfigDataManagerCenter.getInstance().registerConfigInfo(141, tempstr, "download");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(226, tempstr, "gameResource");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(228, tempstr, "gameurl");
			//sceneResource.xml
            ConfigDataManagerCenter.getInstance().registerConfigInfo(188, tempstr, "sceneResource");
			//updateResource.xml
			ConfigDataManagerCenter.getInstance().registerConfigInfo(190, tempstr, "update");
			//clientResource.xml
			ConfigDataManagerCenter.getInstance().registerConfigInfo(191, tempstr, "role_in_code");

			//--------------------------
			//effectResource.xml
			//--------------------------
			ConfigDataManagerCenter.getInstance().registerConfigInfo(176, "effectResource", "assetbundle");
			// Source names keep mixed case here, as aiTree, roleResource, StreamingRes and
			// VersionMD5 do, while most others are lowercase; copy the exact spelling when adding
			// to an existing source. assetbundle is also registered under tempstr (126) and
			// roleResource (189), each under its own id.
			ConfigDataManagerCenter.getInstance().registerConfigInfo(177, "effectResource", "depend_asset");
			// skill_effect and monster_effect continue the effectResource group with ids 178 and
			// 179, right after 176 and 177.
			ConfigDataManagerCenter.getInstance().registerConfigInfo(178, "effectResource", "skill_effect");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(179, "effectResource", "monster_effect");

			//--------------------------
			//roleResource.xml
			//--------------------------
			ConfigDataManagerCenter.getInstance().registerConfigInfo(189, "roleResource", "assetbundle");
            //--------------------------
            //运营活动 ActivesFacade
            //--------------------------
            //活动开服
            ConfigDataManagerCenter.getInstance().registerConfigInfo(201, "operating", "re_act");
            //充值折扣
            ConfigDataManagerCenter.getInstance().registerConfigInfo(202, "operating", "recharge");
            //转盘
            ConfigDataManagerCenter.getInstance().registerConfigInfo(203, "operating", "rotate");
            //首冲
            ConfigDataManagerCenter.getInstance().registerConfigInfo(204, "operating", "first_pay");
            //累计在线
            ConfigDataManagerCenter.getInstance().registerConfigInfo(205, "operating", "online_award");
            //VIP等级领取
            ConfigDataManagerCenter.getInstance().registerConfigInfo(206, "operating", "vip_award");
            //签到
            ConfigDataManagerCenter.getInstance().registerConfigInfo(207, "operating", "sign");
            //月卡&&终身卡
            ConfigDataManagerCenter.getInstance().registerConfigInfo(208, "operating", "month_card");
            //消费返还
            ConfigDataManagerCenter.getInstance().registerConfigInfo(209, "operating", "consume_pay_act");
            //登陆有礼
            ConfigDataManagerCenter.getInstance().registerConfigInfo(210, "operating", "login_award");
            //幸运转盘
            ConfigDataManagerCenter.getInstance().registerConfigInfo(211, "operating", "loop");
            //facebook
            ConfigDataManagerCenter.getInstance().registerConfigInfo(229, "operating", "facebook");
            //双旦礼包
            ConfigDataManagerCenter.getInstance().registerConfigInfo(257, "operating", "dhlb");
            // grow_fund and buy_gold complete the operating group without label comments; ids jump
            // from 257 to 274 and 275.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(274, "operating", "grow_fund");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(275, "operating", "buy_gold");
            //--------------------------
            //deluxgiftResource.json
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(221, "operating", "rush");
            // The deluxgift heading introduces three more operating tables (221, 222, 224), so the
            // operating source spans two headed sections.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(222, "operating", "rush_type");
            ConfigDataManagerCenter.getInstance().registerConfigInfo(224, "operating", "pop_image");
            //--------------------------
            //游戏包res
            //--------------------------
            ConfigDataManagerCenter.getInstance().registerConfigInfo(227, "gamepackResource", "gamebundle");

            //新手流程资源
            ConfigDataManagerCenter.getInstance().registerConfigInfo(230, "StreamingRes", "StreamingRes");
			//--------------------------
			//versionResource.json（以下2个是特例，需要通过string值获取整张表）
			//--------------------------
			ConfigDataManagerCenter.getInstance().registerStrKeyConfigInfo(104, "VersionMD5", "download");
            // Both string-keyed version tables share the VersionMD5 source; its download table is
            // separate from the download table registered under tempstr with id 141.
            ConfigDataManagerCenter.getInstance().registerStrKeyConfigInfo(169, "VersionMD5", "versions");

            // game_iconlist joins the campus source by its string argument, not by its position
            // after the version tables.
            ConfigDataManagerCenter.getInstance().registerConfigInfo(124, "campus", "game_iconlist");

            // Reached only when every registration above has returned normally; it is the single
            // completion signal this method gives.
            notifySuccess();
        }
    }
}
