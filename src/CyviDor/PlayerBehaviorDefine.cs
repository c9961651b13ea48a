/*
 * Maps the player's numeric action IDs to animation clip names and back, and builds named clip
 * lists for the city, copy, sea, pk and login sets, plus a caller-filled dynamic set. The integer
 * constants define the IDs. initMap gives many of them a clip name through pushInfo, which fills
 * two static dictionaries in step. Every lookup goes through getInstance, whose first call creates
 * those dictionaries, and then through initMap, which fills them on first use. The list properties
 * build their string lists lazily by turning ID lists into names through that same lookup, so the
 * map is always filled before a list is read through them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;


namespace CyviDor
{
    /// <summary>
    /// Shared state lives in static fields, and the constants are grouped into ID ranges. Several
    /// loops below add an offset to the first constant of a range, so those ranges must stay
    /// consecutive for the loops to reach the right IDs.
    /// </summary>
    public class PlayerBehaviorDefine
    {
        //基础行为

        public const int STAND = 0;                  // standby unused
        /// <summary>
        /// FREE_IDLE and IDLE share the value 1, so lookups in either direction treat them as one
        /// action.
        /// </summary>
        public const int FREE_IDLE = 1;              // standby
        /// <summary>
        /// Because IDLE and FREE_IDLE are both 1, initMap registers the value only once, as "idle".
        /// A second pushInfo for the other constant would throw on the duplicate key.
        /// </summary>
        public const int IDLE = 1;                   // standby
        /// <summary>
        /// WALK through DEADING (2 to 6) each get a clip name in initMap. For example, JUMP_RUN (5)
        /// is "jumpRun" and DEADING (6) is "dead".
        /// </summary>
        public const int WALK = 2;                   // walk
        public const int RUN = 3;                    // run
        public const int JUMP = 4;                   // jump
        public const int JUMP_RUN = 5;               // jumpRun
        public const int DEADING = 6;                   // dead
        /// <summary>
        /// CITY_IDLE and CITY_WALK appear in the city, sea, pk and login lists, but not in the copy
        /// list.
        /// </summary>
        public const int CITY_IDLE = 7;                   // standby
        public const int CITY_WALK = 8;                   // walk
        public const int ATTACK_WARNING = 9;            //做攻击警戒（给其它人计算格挡角色同方向）
        public const int DEFENSE_WARNING = 10;            //做防御警戒（用于判定攻击角色同方向）
        /// <summary>
        /// DEFENSE_WARNING2 is registered as "ready_defense2" and is added to the copy list right
        /// after the other two warning IDs.
        /// </summary>
        public const int DEFENSE_WARNING2 = 11;           //DEFENSE_WARNING的无持续动作副本

        //攻击动作
        public const int ATTACK01 = 600;
        public const int ATTACK02 = 601;
        public const int ATTACK03 = 602;
        public const int ATTACK04 = 603;
        public const int ATTACK05 = 604;
        public const int ATTACK06 = 605;
        public const int ATTACK07 = 606;
        public const int ATTACK08 = 607;
        public const int ATTACK09 = 608;
        public const int ATTACK10 = 609;
        public const int ATTACK11 = 610;
        public const int ATTACK12 = 611;
        public const int ATTACK13 = 612;
        public const int ATTACK14 = 613;
        public const int ATTACK15 = 614;
        public const int ATTACK16 = 615;
        public const int ATTACK17 = 616;
        public const int ATTACK18 = 617;
        public const int ATTACK19 = 618;
        public const int ATTACK20 = 619;
        public const int ATTACK21 = 620;
        public const int ATTACK22 = 621;
        public const int ATTACK23 = 622;
        public const int ATTACK24 = 623;
        public const int ATTACK25 = 624;
        public const int ATTACK26 = 625;
        public const int ATTACK27 = 626;
        public const int ATTACK28 = 627;
        public const int ATTACK29 = 628;
        /// <summary>
        /// ATTACK30 closes the block. The naming loop in initMap runs from ATTACK01 to this value
        /// inclusive, which gives 30 IDs, 600 to 629.
        /// </summary>
        public const int ATTACK30 = 629;

        //空中
        public const int ATTACK_INSKY01 = 650;
        public const int ATTACK_INSKY02 = 651;
        public const int ATTACK_INSKY03 = 652;
        public const int ATTACK_INSKY04 = 653;
        public const int ATTACK_INSKY05 = 654;
        public const int ATTACK_INSKY06 = 655;
        public const int ATTACK_INSKY07 = 656;
        public const int ATTACK_INSKY08 = 657;
        public const int ATTACK_INSKY09 = 658;
        public const int ATTACK_INSKY10 = 659;
        public const int ATTACK_INSKY11 = 660;
        /// <summary>
        /// initCopyAnimations reaches this block by adding 0 to 11 to ATTACK_INSKY01, so the twelve
        /// values must stay consecutive.
        /// </summary>
        public const int ATTACK_INSKY12 = 661;

        //跑步攻击
        public const int RUN_ATTACK_1 = 671;
        public const int RUN_ATTACK_2 = 672;
        public const int RUN_ATTACK_3 = 673;
        public const int RUN_ATTACK_4 = 674;
        public const int RUN_ATTACK_5 = 675;
        /// <summary>
        /// The copy list adds RUN_ATTACK_1 plus 0 to 5, so these six values must stay consecutive.
        /// Their names run from "runAttack01" to "runAttack06".
        /// </summary>
        public const int RUN_ATTACK_6 = 676;

        /// <summary>
        /// These values sit among the low basic IDs, not in the 600-range attack block.
        /// </summary>
        public const int JUMP_ATTACK = 18;            //跳跃攻击
        /// <summary>
        /// RUN_ATTACK (19) is the single "runAttack" clip, separate from the numbered RUN_ATTACK_1
        /// to RUN_ATTACK_6 block.
        /// </summary>
        public const int RUN_ATTACK = 19;           //跑步攻击

        /// <summary>
        /// The copy list adds SKILL01 plus 0 to 29, which covers 20 to 49. That range also takes in
        /// the BIGSKILL IDs and SKILL11 to SKILL24.
        /// </summary>
        public const int SKILL01 = 20;          //技能动作
        public const int SKILL02 = 21;
        public const int SKILL03 = 22;
        public const int SKILL04 = 23;
        public const int SKILL05 = 24;
        public const int SKILL06 = 25;
        public const int SKILL07 = 26;
        public const int SKILL08 = 27;
        /// <summary>
        /// There is no ID 28 between SKILL08 (27) and SKILL09 (29).
        /// </summary>
        public const int SKILL09 = 29;
        /// <summary>
        /// initCopyAnimations uses SKILL10 (30) as a loop count, so changing this value changes how
        /// many IDs that loop adds.
        /// </summary>
        public const int SKILL10 = 30;

        /// <summary>
        /// The five big skills are registered as "bigSkill01" to "bigSkill05". They sit inside the
        /// 20 to 49 sweep of the copy list and are also added on their own.
        /// </summary>
        public const int BIGSKILL01 = 31;          //大技能
        public const int BIGSKILL02 = 32;
        public const int BIGSKILL03 = 33;
        public const int BIGSKILL04 = 34;
        public const int BIGSKILL05 = 35;

        /// <summary>
        /// Only SKILL11 to SKILL15 (36 to 40) get names in initMap. SKILL16 to SKILL30 (41 to 55)
        /// look up as an empty string.
        /// </summary>
        public const int SKILL11 = 36;
        public const int SKILL12 = 37;
        public const int SKILL13 = 38;
        public const int SKILL14 = 39;
        public const int SKILL15 = 40;
        public const int SKILL16 = 41;
        public const int SKILL17 = 42;
        public const int SKILL18 = 43;
        public const int SKILL19 = 44;
        public const int SKILL20 = 45;
        public const int SKILL21 = 46;
        public const int SKILL22 = 47;
        public const int SKILL23 = 48;
        public const int SKILL24 = 49;
        public const int SKILL25 = 50;
        public const int SKILL26 = 51;
        public const int SKILL27 = 52;
        public const int SKILL28 = 53;
        public const int SKILL29 = 54;
        public const int SKILL30 = 55;

        /// <summary>
        /// Each hit reaction block reserves 50 values, and only base, base+1, base+5 and base+10
        /// get names. For example, BE_ATTACK_FLY + 5 = 405 is "beattackFly05".
        /// </summary>
        public const int BE_ATTACK = 100;      //被攻击动作
        public const int BE_ATTACK_BACK = 150;      //被攻击动作

        public const int BE_ATTACK_IN_SKY = 200;      //空中被攻击
        public const int BE_ATTACK_IN_SKY_BACK = 250;      //空中被攻击

        public const int BE_ATTACK_FALL = 300;      //倒地被攻击
        public const int BE_ATTACK_FALL_BACK = 350;      //倒地被攻击

        public const int BE_ATTACK_FLY = 400;      //飞行被攻击
        public const int BE_ATTACK_FLY_BACK = 450;      //飞行被攻击

        /// <summary>
        /// All four bounce IDs are registered, as "beattackBounceUp", "beattackBounceDown",
        /// "beattackBounce_backUp" and "beattackBounce_backDown", and all four go into the copy
        /// list.
        /// </summary>
        public const int BE_ATTACK_BOUNCE_UP = 501;      //被弹起 从下往上
        public const int BE_ATTACK_BOUNCE_DOWN = 502;      //被弹起 从上往下
        public const int BE_ATTACK_BOUNCE_BACK_UP = 511;      //被弹起 从下往上
        public const int BE_ATTACK_BOUNCE_BACK_DOWN = 512;      //被弹起 从上往下

        /// <summary>
        /// The IDs 513 to 517 are each registered once. BIGSKILL_PRE uses the name "big_skill_pre",
        /// which differs in style from "bigSkill".
        /// </summary>
        public const int BIGSKILL_JUMP = 513;     //大招跳跃
        public const int BIGSKILL_IDLE = 514;     //大招

        public const int BIGSKILL = 515;     //大招
        public const int ATTACK_RUN_INSKY = 516;

        public const int BIGSKILL_PRE = 517;     //大招预备

        /// <summary>
        /// These four are registered as "bigskill_attack01" to "bigskill_attack04" and are all
        /// added to the copy list.
        /// </summary>
        public const int BIGSKILL_ATTACK_01 = 700;     //大招动作
        public const int BIGSKILL_ATTACK_02 = 701;     //大招动作
        public const int BIGSKILL_ATTACK_03 = 702;     //大招动作
        public const int BIGSKILL_ATTACK_04 = 703;     //大招动作

        /// <summary>
        /// The seven climb IDs (901 to 907) are registered in camel case, from "climbIdle" to
        /// "climbEndB", and all of them go into the copy list.
        /// </summary>
        public const int CLIMB_IDLE = 901;
        public const int CLIMB_UP = 902;
        public const int CLIMB_DOWN = 903;
        public const int CLIMB_START_A = 904;
        public const int CLIMB_END_A = 905;

        public const int CLIMB_START_B = 906;
        public const int CLIMB_END_B = 907;

        /// <summary>
        /// SKILL_END and SKILL_START are registered as "skillEnd" and "skillStart". The parachute
        /// IDs 910 to 912 sit between them.
        /// </summary>
        public const int SKILL_END = 909;       //技能取消
        public const int JUMP_AUTO_START = 910;       //跳伞开始
        public const int JUMP_AUTO_IDLE = 911;       //跳伞待机
        public const int JUMP_AUTO_END = 912;       //跳伞落地
        public const int SKILL_START = 913;       //技能开始（有抬手动作）

        //新增展示动作
        public const int SHOW_1 = 914;
        public const int SHOW_2 = 915;
        public const int SHOW_3 = 916;

        /// <summary>
        /// SHOW_4 skips 917 and 918, which UI_IDLE and UI_RELAX_1 use.
        /// </summary>
        public const int SHOW_4 = 919;
        public const int SHOW_5 = 920;
        public const int SHOW_6 = 921;
        public const int SHOW_7 = 922;
        public const int SHOW_8 = 923;
        public const int SHOW_9 = 924;
        public const int SHOW_10 = 925;
        public const int SHOW_11 = 926;
        public const int SHOW_12 = 927;
        public const int SHOW_13 = 928;
        public const int SHOW_14 = 929;
        public const int SHOW_15 = 930;
        public const int SHOW_16 = 931;
        public const int SHOW_17 = 932;
        public const int SHOW_18 = 933;
        public const int SHOW_19 = 934;
        /// <summary>
        /// SHOW_20 (935) is the last show action that gets a name. SHOW_21 to SHOW_50 (936 to 965)
        /// are not registered, so their lookups return an empty string.
        /// </summary>
        public const int SHOW_20 = 935;
        public const int SHOW_21 = 936;
        public const int SHOW_22 = 937;
        public const int SHOW_23 = 938;
        public const int SHOW_24 = 939;
        public const int SHOW_25 = 940;
        public const int SHOW_26 = 941;
        public const int SHOW_27 = 942;
        public const int SHOW_28 = 943;
        public const int SHOW_29 = 944;
        public const int SHOW_30 = 945;
        public const int SHOW_31 = 946;
        public const int SHOW_32 = 947;
        public const int SHOW_33 = 948;
        public const int SHOW_34 = 949;
        public const int SHOW_35 = 950;
        public const int SHOW_36 = 951;
        public const int SHOW_37 = 952;
        public const int SHOW_38 = 953;
        public const int SHOW_39 = 954;
        public const int SHOW_40 = 955;
        public const int SHOW_41 = 956;
        public const int SHOW_42 = 957;
        public const int SHOW_43 = 958;
        public const int SHOW_44 = 959;
        public const int SHOW_45 = 960;
        public const int SHOW_46 = 961;
        public const int SHOW_47 = 962;
        public const int SHOW_48 = 963;
        public const int SHOW_49 = 964;
        public const int SHOW_50 = 965;

        /// <summary>
        /// UI_IDLE and UI_RELAX_1 take 917 and 918, inside the show numbering. They are registered
        /// as "ui_idle" and "ui_relax1".
        /// </summary>
        public const int UI_IDLE = 917;       //ui待机
        public const int UI_RELAX_1 = 918;       //ui闲置动作

        /// <summary>
        /// WIN is "win". RELAX is "relax", and it is added to the copy list twice.
        /// </summary>
        public const int WIN = 1001;      //胜利动作
        public const int RELAX = 1002;      //闲置动作
        /// <summary>
        /// RELAX1 to RELAX10 use the range 990 to 999, while RELAX itself is 1002.
        /// </summary>
        public const int RELAX1 = 990;
        public const int RELAX2 = 991;
        public const int RELAX3 = 992;
        public const int RELAX4 = 993;
        public const int RELAX5 = 994;
        public const int RELAX6 = 995;
        public const int RELAX7 = 996;
        public const int RELAX8 = 997;
        public const int RELAX9 = 998;
        /// <summary>
        /// The copy list adds RELAX1 plus 0 to 9, so 990 to 999 must stay consecutive to match
        /// "relax1" to "relax10".
        /// </summary>
        public const int RELAX10 = 999;

        /// <summary>
        /// initMap and initCopyAnimations compute each pair as SKILL01_START + 2 * (n - 1) and that
        /// value + 1. For n = 20, this gives 1041 and 1042, the last pair.
        /// </summary>
        public const int SKILL01_START = 1003;        //技能01的开始
        public const int SKILL01_END = 1004;
        public const int SKILL02_START = 1005;        //技能02的开始
        public const int SKILL02_END = 1006;
        public const int SKILL03_START = 1007;        //技能03的开始
        public const int SKILL03_END = 1008;
        public const int SKILL04_START = 1009;        //技能04的开始
        public const int SKILL04_END = 1010;
        public const int SKILL05_START = 1011;        //技能05的开始
        public const int SKILL05_END = 1012;
        public const int SKILL06_START = 1013;        //技能06的开始
        public const int SKILL06_END = 1014;
        public const int SKILL07_START = 1015;        //技能07的开始
        public const int SKILL07_END = 1016;
        public const int SKILL08_START = 1017;        //技能08的开始
        public const int SKILL08_END = 1018;
        public const int SKILL09_START = 1019;        //技能09的开始
        public const int SKILL09_END = 1020;
        public const int SKILL10_START = 1021;        //技能10的开始
        public const int SKILL10_END = 1022;
        public const int SKILL11_START = 1023;        //技能11的开始
        public const int SKILL11_END = 1024;
        public const int SKILL12_START = 1025;        //技能12的开始
        public const int SKILL12_END = 1026;
        public const int SKILL13_START = 1027;        //技能13的开始
        public const int SKILL13_END = 1028;
        public const int SKILL14_START = 1029;        //技能14的开始
        public const int SKILL14_END = 1030;
        public const int SKILL15_START = 1031;        //技能15的开始
        public const int SKILL15_END = 1032;
        public const int SKILL16_START = 1033;        //技能16的开始
        public const int SKILL16_END = 1034;
        public const int SKILL17_START = 1035;        //技能17的开始
        public const int SKILL17_END = 1036;
        public const int SKILL18_START = 1037;        //技能18的开始
        public const int SKILL18_END = 1038;
        public const int SKILL19_START = 1039;        //技能19的开始
        public const int SKILL19_END = 1040;
        public const int SKILL20_START = 1041;        //技能20的开始
        public const int SKILL20_END = 1042;

        /// <summary>
        /// Both half-sky IDs are registered without numbered variants, as "beattackInHalfSky" and
        /// "beattackInHalfSky_back".
        /// </summary>
        public const int BE_ATTACK_IN_HALF_SKY = 1050;      //半空中被攻击
        public const int BE_ATTACK_IN_HALF_SKY_BACK = 1100;      //半空中被攻击

        //带组队技能的状态
        public const int SKILL01_IDLE = 1101;
        /// <summary>
        /// The naming loop treats 1101 onward as twenty groups of four (idle, walk, run, attack),
        /// up to 1180. The name each ID gets therefore depends on its position, not on the constant
        /// declared for it.
        /// </summary>
        public const int SKILL01_WALK = 1102;
        public const int SKILL01_RUN = 1103;
        public const int SKILL01_ATTACK = 1104;
        public const int SKILL02_IDLE = 1105;
        public const int SKILL02_WALK = 1106;
        public const int SKILL02_RUN = 1107;
        public const int SKILL02_ATTACK = 1108;
        public const int SKILL03_IDLE = 1109;
        public const int SKILL04_WALK = 1110;
        public const int SKILL04_RUN = 1111;
        public const int SKILL04_ATTACK = 1112;
        public const int SKILL05_IDLE = 1113;
        public const int SKILL05_WALK = 1114;
        public const int SKILL05_RUN = 1115;
        public const int SKILL05_ATTACK = 1116;
        public const int SKILL06_IDLE = 1117;
        public const int SKILL06_WALK = 1118;
        public const int SKILL06_RUN = 1119;
        public const int SKILL06_ATTACK = 1120;
        public const int SKILL07_IDLE = 1121;
        public const int SKILL07_WALK = 1122;
        public const int SKILL07_RUN = 1123;
        public const int SKILL07_ATTACK = 1124;
        public const int SKILL08_IDLE = 1125;
        public const int SKILL08_WALK = 1126;
        public const int SKILL08_RUN = 1127;
        /// <summary>
        /// SKILL08_ATTACK takes the first free value, after SKILL20_ATTACK.
        /// </summary>
        public const int SKILL08_ATTACK = 1172;
        public const int SKILL09_IDLE = 1128;
        public const int SKILL09_WALK = 1129;
        public const int SKILL09_RUN = 1130;
        public const int SKILL09_ATTACK = 1131;
        public const int SKILL10_IDLE = 1132;
        public const int SKILL10_WALK = 1133;
        public const int SKILL10_RUN = 1134;
        public const int SKILL10_ATTACK = 1135;
        public const int SKILL11_IDLE = 1136;
        public const int SKILL11_WALK = 1137;
        public const int SKILL11_RUN = 1138;
        public const int SKILL11_ATTACK = 1139;
        public const int SKILL12_IDLE = 1140;
        public const int SKILL12_WALK = 1141;
        public const int SKILL12_RUN = 1142;
        public const int SKILL13_ATTACK = 1143;
        public const int SKILL14_IDLE = 1144;
        public const int SKILL14_WALK = 1145;
        public const int SKILL14_RUN = 1146;
        public const int SKILL14_ATTACK = 1147;
        public const int SKILL15_IDLE = 1148;
        public const int SKILL15_WALK = 1149;
        public const int SKILL15_RUN = 1150;
        public const int SKILL15_ATTACK = 1151;
        public const int SKILL16_IDLE = 1152;
        public const int SKILL16_WALK = 1153;
        public const int SKILL16_RUN = 1154;
        public const int SKILL16_ATTACK = 1155;
        public const int SKILL17_IDLE = 1156;
        public const int SKILL17_WALK = 1157;
        public const int SKILL17_RUN = 1158;
        public const int SKILL17_ATTACK = 1159;
        public const int SKILL18_IDLE = 1160;
        public const int SKILL18_WALK = 1161;
        public const int SKILL18_RUN = 1162;
        public const int SKILL18_ATTACK = 1163;
        public const int SKILL19_IDLE = 1164;
        public const int SKILL19_WALK = 1165;
        public const int SKILL19_RUN = 1166;
        public const int SKILL19_ATTACK = 1167;
        public const int SKILL20_IDLE = 1168;
        public const int SKILL20_WALK = 1169;
        public const int SKILL20_RUN = 1170;
        public const int SKILL20_ATTACK = 1171;

        /// <summary>
        /// The pk list adds PK_SHOW_1 plus 0 to 9, so these ten values must stay consecutive. They
        /// are named "pkshow1" to "pkshow10".
        /// </summary>
        public const int PK_SHOW_1 = 2001;
        public const int PK_SHOW_2 = 2002;
        public const int PK_SHOW_3 = 2003;
        public const int PK_SHOW_4 = 2004;
        public const int PK_SHOW_5 = 2005;
        public const int PK_SHOW_6 = 2006;
        public const int PK_SHOW_7 = 2007;
        public const int PK_SHOW_8 = 2008;
        public const int PK_SHOW_9 = 2009;
        public const int PK_SHOW_10 = 2010;

        //副本中增加行为
        public const int OPEN_BOX = 3000;

        /// <summary>
        /// The copy list adds IDLE_1 + i, WALK_1 + i and RUN_1 + i for i from 0 to 3, so each group
        /// of four must stay consecutive.
        /// </summary>
        public const int IDLE_1 = 3001;
        public const int IDLE_2 = 3002;
        public const int IDLE_3 = 3003;
        public const int IDLE_4 = 3004;

        public const int WALK_1 = 3011;
        public const int WALK_2 = 3012;
        public const int WALK_3 = 3013;
        public const int WALK_4 = 3014;

        public const int RUN_1 = 3021;
        public const int RUN_2 = 3022;
        public const int RUN_3 = 3023;
        public const int RUN_4 = 3024;

        /// <summary>
        /// STANDUP is registered as "stand_up" and STANDUP_BACK as "stand_up_back". Both go into
        /// the copy list.
        /// </summary>
        public const int STANDUP = 3025;
        public const int STANDUP_BACK = 3026;
        /// <summary>
        /// ANGRY is added to the copy list twice, so "angry" appears twice in its name list.
        /// </summary>
        public const int ANGRY = 3027;
        public const int CALL = 3028;
        public const int CALL_1 = 3029;
        /// <summary>
        /// DODGE is registered under the clip name "shanbi".
        /// </summary>
        public const int DODGE = 3030;

        /// <summary>
        /// WEAK_IDLE is 12, among the basic IDs, though it is declared at the end.
        /// </summary>
        public const int WEAK_IDLE = 12;         //虚弱待机

        /// <summary>
        /// This is one past the highest action ID (DODGE, 3030).
        /// </summary>
        public const int PlayerBehaviorDefine_END = 3031;


        //string/ID

        public static Dictionary<int, string> m_actionStr2IntMap = null;
        /// <summary>
        /// m_actionStr2IntMap maps an ID to its clip name, and this map goes from a clip name back
        /// to its ID. pushInfo keeps the two entry for entry. Both stay null until the first
        /// instance is constructed.
        /// </summary>
        public static Dictionary<string, int> m_str2actionIDMap = null;

        /// <summary>
        /// Only the city and copy sets keep their ID lists in fields. Their init methods use these
        /// lists to decide whether to rebuild.
        /// </summary>
        protected static List<int> m_cityAnimations = null;
        protected static List<int> m_copyAnimations = null;

        /// <summary>
        /// These are the cached name lists that the properties return. A caller gets the list
        /// object itself, so any edit it makes is seen by every later caller.
        /// </summary>
        protected static List<string> m_strCityAnimations = null;
        protected static List<string> m_strCopyAnimations = null;
        protected static List<string> m_strSeaAnimations = null;
        protected static List<string> m_strPkAnimations = null;
        protected static List<string> m_strDynamicAnimations = null;
        protected static List<string> m_strLoginAnimations = null;
        /// <summary>
        /// This is set by getInstance on first call, and the static list builders use it for all
        /// name lookups.
        /// </summary>
        protected static PlayerBehaviorDefine m_instance = null;

        /// <summary>
        /// The constructor is protected, so code outside the class and its subclasses obtains the
        /// shared instance through getInstance.
        /// </summary>
        protected PlayerBehaviorDefine()
        {
            // The maps are static and shared by every instance. Only the first construction
            // creates them, so later instances reuse the same contents.
            if (m_actionStr2IntMap == null)
            {
                m_actionStr2IntMap = new Dictionary<int, string>();
                m_str2actionIDMap = new Dictionary<string, int>();
            }
        }

        /// <summary>
        /// This returns the clip name that initMap registered for actionID. Because FREE_IDLE and
        /// IDLE share 1, both give "idle".
        /// </summary>
        public string getBehaviorNameByActionID(int actionID)
        {
            // Every lookup fills the map first, so a caller never has to call initMap beforehand.
            initMap();

            if (m_actionStr2IntMap.ContainsKey(actionID))
            {
                return m_actionStr2IntMap[actionID];
            }

            // Unknown IDs, including STAND (0), return an empty string, not null.
            return System.String.Empty;
        }

        /// <summary>
        /// 根据动作名字返回动作ID
        /// </summary>
        /// <param name="behavior"></param>
        /// <returns></returns>
        public int getActionIDyBehaviorName(string behavior)
        {
            // This is the reverse of getBehaviorNameByActionID. For example, "attack05" gives 604.
            initMap();

            // The lookup is case-sensitive and uses exact clip names, so "Idle" does not match
            // "idle". A null name throws in ContainsKey.
            if (m_str2actionIDMap.ContainsKey(behavior))
            {
                return m_str2actionIDMap[behavior];
            }

            // Unknown names return 0. That value equals STAND, so a caller cannot tell a missing
            // name apart from that constant.
            return 0;
        }

        /// <summary>
        /// The first read builds the list. Later reads return the same cached object.
        /// </summary>
        public static List<string> cityAnimations
        {
            get
            {
                initCityAnimations();

                return m_strCityAnimations;
            }
        }

        /// <summary>
        /// The first read builds the ID list and the name list together. Unregistered IDs are left
        /// out, so m_strCopyAnimations can be shorter than m_copyAnimations, and indexes in the two
        /// lists do not line up.
        /// </summary>
        public static List<string> copyAnimations
        {
            get
            {
                initCopyAnimations();

                return m_strCopyAnimations;
            }
        }

        /// <summary>
        /// The sea list is built on the first read and then cached.
        /// </summary>
        public static List<string> seaAnimations
        {
            get
            {
                initSeaAnimations();

                return m_strSeaAnimations;
            }
        }

        /// <summary>
        /// Reading this property first also builds the copy lists, because initPkAnimations merges
        /// their IDs.
        /// </summary>
        public static List<string> pkAnimations
        {
            get
            {
                initPkAnimations();

                return m_strPkAnimations;
            }
        }

        /// <summary>
        /// The list is created lazily and lives until clearDynamicAnimations empties it. It is
        /// never reset to null.
        /// </summary>
        public static List<string> dynamicAnimations
        {
            get
            {
                if (m_strDynamicAnimations == null)
                {
                    m_strDynamicAnimations = new List<string>();
                }

                return m_strDynamicAnimations;
            }
        }

        /// <summary>
        /// An ID with no registered name adds one empty-string entry. The Contains check keeps each
        /// name in the list at most once.
        /// </summary>
        public static void addDynamicAnimation(int behaviorId)
        {
            // getInstance makes sure the maps exist, and the lookup fills them, so this works even
            // as the first call into the class.
            string animationName = getInstance().getBehaviorNameByActionID(behaviorId);

            if (!dynamicAnimations.Contains(animationName))
            {
                dynamicAnimations.Add(animationName);
            }
        }

        public static void clearDynamicAnimations()
        {
            // Clear keeps the same list object, so references already handed out by
            // dynamicAnimations stay valid and become empty.
            dynamicAnimations.Clear();
        }

        /// <summary>
        /// The login list is built on the first read and then cached.
        /// </summary>
        public static List<string> loginAnimations
        {
            get
            {
                initLoginAnimations();

                return m_strLoginAnimations;
            }
        }

        /// <summary>
        /// Any existing instance means the constructor has run, so both dictionaries exist when
        /// this is called. If the second Add throws, the first has already stored its entry, and
        /// the two maps then differ by one pair.
        /// </summary>
        public void pushInfo(int actionID, string str)
        {
            // Dictionary.Add throws on a repeated key, so every action ID and every clip name may
            // be registered only once; reusing either one makes initMap throw.
            m_actionStr2IntMap.Add(actionID, str);
            m_str2actionIDMap.Add(str, actionID);
        }

        /// <summary>
        /// 建立动作名与id的映射关系
        /// </summary>
        public void initMap()
        {
            // The map is filled once, on first use. A non-empty map is taken as complete.
            if (m_actionStr2IntMap.Count == 0)
            {
                //基础行为
                pushInfo(IDLE, "idle");
                // The numbered idle, walk and run variants use the 3000 block, separate from the
                // basic IDs 1 to 3. For example, IDLE_3 = 3003 is "idle3".
                pushInfo(IDLE_1, "idle1");
                pushInfo(IDLE_2, "idle2");
                pushInfo(IDLE_3, "idle3");
                pushInfo(IDLE_4, "idle4");
                // WEAK_IDLE (12) is registered as "weak_idle", and it is the first entry of the
                // copy list.
                pushInfo(WEAK_IDLE, "weak_idle");
                pushInfo(CITY_IDLE, "city_idle");
                pushInfo(WALK, "walk");
                pushInfo(WALK_1, "walk1");
                pushInfo(WALK_2, "walk2");
                pushInfo(WALK_3, "walk3");
                pushInfo(WALK_4, "walk4");
                pushInfo(CITY_WALK, "city_walk");
                pushInfo(RUN, "run");
                pushInfo(RUN_1, "run1");
                pushInfo(RUN_2, "run2");
                pushInfo(RUN_3, "run3");
                pushInfo(RUN_4, "run4");
                pushInfo(JUMP, "jump");
                pushInfo(JUMP_RUN, "jumpRun");
                pushInfo(DEADING, "dead");
                // The three warning IDs (9 to 11) are registered as "ready_attack",
                // "ready_defense" and "ready_defense2".
                pushInfo(ATTACK_WARNING, "ready_attack");
                pushInfo(DEFENSE_WARNING, "ready_defense");
                pushInfo(DEFENSE_WARNING2, "ready_defense2");

                for (int i = ATTACK01; i <= ATTACK30; i++)
                {
                    // The name is built from the offset, so 600 becomes "attack01" and 629 becomes
                    // "attack30". D2 pads the number to two digits.
                    pushInfo(i, string.Format("attack{0:D2}", (i - ATTACK01 + 1)));
                }

                // The twelve in-sky attacks are listed one by one. Each name is "attack_inSky"
                // plus a two-digit suffix.
                pushInfo(ATTACK_INSKY01, "attack_inSky01");
                pushInfo(ATTACK_INSKY02, "attack_inSky02");
                pushInfo(ATTACK_INSKY03, "attack_inSky03");
                pushInfo(ATTACK_INSKY04, "attack_inSky04");
                pushInfo(ATTACK_INSKY05, "attack_inSky05");
                pushInfo(ATTACK_INSKY06, "attack_inSky06");
                pushInfo(ATTACK_INSKY07, "attack_inSky07");
                pushInfo(ATTACK_INSKY08, "attack_inSky08");
                pushInfo(ATTACK_INSKY09, "attack_inSky09");
                pushInfo(ATTACK_INSKY10, "attack_inSky10");
                pushInfo(ATTACK_INSKY11, "attack_inSky11");
                pushInfo(ATTACK_INSKY12, "attack_inSky12");


                // These two sit at 18 and 19, just below SKILL01 (20).
                pushInfo(JUMP_ATTACK, "jumpAttack");
                pushInfo(RUN_ATTACK, "runAttack");

                // The six numbered run attacks use a two-digit suffix, so RUN_ATTACK_1 (671) is
                // "runAttack01".
                pushInfo(RUN_ATTACK_1, "runAttack01");
                pushInfo(RUN_ATTACK_2, "runAttack02");
                pushInfo(RUN_ATTACK_3, "runAttack03");
                pushInfo(RUN_ATTACK_4, "runAttack04");
                pushInfo(RUN_ATTACK_5, "runAttack05");
                pushInfo(RUN_ATTACK_6, "runAttack06");

                // Only SKILL01 to SKILL15 are registered here. A name lookup for "skill16" or
                // above returns 0.
                pushInfo(SKILL01, "skill01");
                pushInfo(SKILL02, "skill02");
                pushInfo(SKILL03, "skill03");
                pushInfo(SKILL04, "skill04");
                pushInfo(SKILL05, "skill05");
                pushInfo(SKILL06, "skill06");
                pushInfo(SKILL07, "skill07");
                pushInfo(SKILL08, "skill08");
                pushInfo(SKILL09, "skill09");
                pushInfo(SKILL10, "skill10");
                pushInfo(SKILL11, "skill11");
                pushInfo(SKILL12, "skill12");
                pushInfo(SKILL13, "skill13");
                pushInfo(SKILL14, "skill14");
                pushInfo(SKILL15, "skill15");

                // The bigSkill names sit at 31 to 35, between SKILL10 (30) and SKILL11 (36).
                pushInfo(BIGSKILL01, "bigSkill01");
                pushInfo(BIGSKILL02, "bigSkill02");
                pushInfo(BIGSKILL03, "bigSkill03");
                pushInfo(BIGSKILL04, "bigSkill04");
                pushInfo(BIGSKILL05, "bigSkill05");

                // The base ID gets the name with no suffix, so 100 is "beattack" and 101 is
                // "beattack01".
                pushInfo(BE_ATTACK, "beattack");
                // Only the offsets +1, +5 and +10 get names. Every other ID between BE_ATTACK and
                // BE_ATTACK_BACK returns an empty name.
                pushInfo(BE_ATTACK + 1, "beattack01");
                pushInfo(BE_ATTACK + 5, "beattack05");
                pushInfo(BE_ATTACK + 10, "beattack10");

                // Each _back block sits 50 above its front block. For example, BE_ATTACK_BACK + 5
                // = 155 is "beattack_back05".
                pushInfo(BE_ATTACK_BACK, "beattack_back");
                pushInfo(BE_ATTACK_BACK + 1, "beattack_back01");
                pushInfo(BE_ATTACK_BACK + 5, "beattack_back05");
                pushInfo(BE_ATTACK_BACK + 10, "beattack_back10");

                pushInfo(BE_ATTACK_IN_SKY, "beattackInSky");
                pushInfo(BE_ATTACK_IN_SKY + 1, "beattackInSky01");
                pushInfo(BE_ATTACK_IN_SKY + 5, "beattackInSky05");
                pushInfo(BE_ATTACK_IN_SKY + 10, "beattackInSky10");

                pushInfo(BE_ATTACK_IN_SKY_BACK, "beattackInSky_back");
                pushInfo(BE_ATTACK_IN_SKY_BACK + 1, "beattackInSky_back01");
                pushInfo(BE_ATTACK_IN_SKY_BACK + 5, "beattackInSky_back05");
                pushInfo(BE_ATTACK_IN_SKY_BACK + 10, "beattackInSky_back10");

                pushInfo(BE_ATTACK_FALL, "beattackFall");
                pushInfo(BE_ATTACK_FALL + 1, "beattackFall01");
                pushInfo(BE_ATTACK_FALL + 5, "beattackFall05");
                pushInfo(BE_ATTACK_FALL + 10, "beattackFall10");

                pushInfo(BE_ATTACK_FALL_BACK, "beattackFall_back");
                pushInfo(BE_ATTACK_FALL_BACK + 1, "beattackFall_back01");
                pushInfo(BE_ATTACK_FALL_BACK + 5, "beattackFall_back05");
                pushInfo(BE_ATTACK_FALL_BACK + 10, "beattackFall_back10");

                pushInfo(BE_ATTACK_FLY, "beattackFly");
                pushInfo(BE_ATTACK_FLY + 1, "beattackFly01");
                pushInfo(BE_ATTACK_FLY + 5, "beattackFly05");
                pushInfo(BE_ATTACK_FLY + 10, "beattackFly10");

                pushInfo(BE_ATTACK_FLY_BACK, "beattackFly_back");
                pushInfo(BE_ATTACK_FLY_BACK + 1, "beattackFly_back01");
                pushInfo(BE_ATTACK_FLY_BACK + 5, "beattackFly_back05");
                pushInfo(BE_ATTACK_FLY_BACK + 10, "beattackFly_back10");

                // The bounce IDs use 501, 502, 511 and 512, so they stay clear of
                // BE_ATTACK_FLY_BACK + 10 (460).
                pushInfo(BE_ATTACK_BOUNCE_UP, "beattackBounceUp");
                pushInfo(BE_ATTACK_BOUNCE_DOWN, "beattackBounceDown");

                pushInfo(BE_ATTACK_BOUNCE_BACK_UP, "beattackBounce_backUp");
                pushInfo(BE_ATTACK_BOUNCE_BACK_DOWN, "beattackBounce_backDown");

                // "bigskill_jump" and "bigskill_idle" use lower case, unlike "bigSkill" for
                // BIGSKILL (515).
                pushInfo(BIGSKILL_JUMP, "bigskill_jump");
                pushInfo(BIGSKILL_IDLE, "bigskill_idle");
                pushInfo(BIGSKILL, "bigSkill");
                pushInfo(ATTACK_RUN_INSKY, "attack_run_inSky");
                pushInfo(BIGSKILL_PRE, "big_skill_pre");

                // These cover 700 to 703 and come from explicit calls, not from a loop.
                pushInfo(BIGSKILL_ATTACK_01, "bigskill_attack01");
                pushInfo(BIGSKILL_ATTACK_02, "bigskill_attack02");
                pushInfo(BIGSKILL_ATTACK_03, "bigskill_attack03");
                pushInfo(BIGSKILL_ATTACK_04, "bigskill_attack04");

                // Climb start and end come in two variants, A (904/905) and B (906/907).
                pushInfo(CLIMB_IDLE, "climbIdle");
                pushInfo(CLIMB_UP, "climbUp");
                pushInfo(CLIMB_DOWN, "climbDown");
                pushInfo(CLIMB_START_A, "climbStartA");
                pushInfo(CLIMB_END_A, "climbEndA");
                pushInfo(CLIMB_START_B, "climbStartB");
                pushInfo(CLIMB_END_B, "climbEndB");

                // The three auto-jump IDs 910 to 912 are registered here. SKILL_END (909) and
                // SKILL_START (913) are registered further down.
                pushInfo(JUMP_AUTO_START, "jumpAutoStart");
                pushInfo(JUMP_AUTO_IDLE, "jumpAutoIdle");
                pushInfo(JUMP_AUTO_END, "jumpAutoEnd");

                // RELAX (1002) is "relax", and 990 to 999 are "relax1" to "relax10", so the suffix
                // does not follow the ID offset from RELAX.
                pushInfo(WIN, "win");
                pushInfo(RELAX, "relax");
                pushInfo(RELAX1, "relax1");
                pushInfo(RELAX2, "relax2");
                pushInfo(RELAX3, "relax3");
                pushInfo(RELAX4, "relax4");
                pushInfo(RELAX5, "relax5");
                pushInfo(RELAX6, "relax6");
                pushInfo(RELAX7, "relax7");
                pushInfo(RELAX8, "relax8");
                pushInfo(RELAX9, "relax9");
                pushInfo(RELAX10, "relax10");

                // These two are registered apart from the numbered skill start/end pairs, which
                // use names like "skill01Start".
                pushInfo(SKILL_END, "skillEnd");
                pushInfo(SKILL_START, "skillStart");

                // Only SHOW_1 to SHOW_20 are registered. SHOW_4 is 919, so "show4" maps to 919,
                // not to 917.
                pushInfo(SHOW_1, "show1");
                pushInfo(SHOW_2, "show2");
                pushInfo(SHOW_3, "show3");
                pushInfo(SHOW_4, "show4");
                pushInfo(SHOW_5, "show5");
                pushInfo(SHOW_6, "show6");
                pushInfo(SHOW_7, "show7");
                pushInfo(SHOW_8, "show8");
                pushInfo(SHOW_9, "show9");
                pushInfo(SHOW_10, "show10");
                pushInfo(SHOW_11, "show11");
                pushInfo(SHOW_12, "show12");
                pushInfo(SHOW_13, "show13");
                pushInfo(SHOW_14, "show14");
                pushInfo(SHOW_15, "show15");
                pushInfo(SHOW_16, "show16");
                pushInfo(SHOW_17, "show17");
                pushInfo(SHOW_18, "show18");
                pushInfo(SHOW_19, "show19");
                pushInfo(SHOW_20, "show20");

                // The ten duel poses use 2001 to 2010, and the pk list picks them up by offset
                // from PK_SHOW_1.
                pushInfo(PK_SHOW_1, "pkshow1");
                pushInfo(PK_SHOW_2, "pkshow2");
                pushInfo(PK_SHOW_3, "pkshow3");
                pushInfo(PK_SHOW_4, "pkshow4");
                pushInfo(PK_SHOW_5, "pkshow5");
                pushInfo(PK_SHOW_6, "pkshow6");
                pushInfo(PK_SHOW_7, "pkshow7");
                pushInfo(PK_SHOW_8, "pkshow8");
                pushInfo(PK_SHOW_9, "pkshow9");
                pushInfo(PK_SHOW_10, "pkshow10");

                // OPEN_BOX sits at 3000, just below the IDLE_1 block. It is added to the sea and
                // copy lists.
                pushInfo(OPEN_BOX, "open_box");
                pushInfo(UI_IDLE, "ui_idle");
                pushInfo(UI_RELAX_1, "ui_relax1");

                // One loop covers twenty skills and registers six IDs per pass, 120 in all: the
                // start/end pairs 1003 to 1042 and the state groups 1101 to 1180.
                for (int i = 0; i < 20; i++)
                {
                    // The start/end IDs step by 2 from 1003. For example, i = 2 gives 1007
                    // "skill03Start" and 1008 "skill03End". The names come from i, not from the
                    // SKILLxx_START constants.
                    pushInfo(SKILL01_START + i * 2, string.Format("skill{0:D2}Start", i + 1));
                    pushInfo(SKILL01_START + i * 2 + 1, string.Format("skill{0:D2}End", i + 1));
                    // The team-skill state IDs step by 4 from 1101. For example, i = 2 gives 1109
                    // to 1112, named "skill03_idle", "skill03_walk", "skill03_run" and
                    // "skill03_attack". The names follow i, not the SKILLxx_IDLE/WALK/RUN/ATTACK
                    // constant names.
                    pushInfo(SKILL01_IDLE + i * 4, string.Format("skill{0:D2}_idle", i + 1));
                    pushInfo(SKILL01_IDLE + i * 4 + 1, string.Format("skill{0:D2}_walk", i + 1));
                    pushInfo(SKILL01_IDLE + i * 4 + 2, string.Format("skill{0:D2}_run", i + 1));
                    // With i = 17 the +3 entry is 1172, the value of SKILL08_ATTACK, so that
                    // constant looks up as "skill18_attack". With i = 19 the loop registers 1177
                    // to 1180.
                    pushInfo(SKILL01_IDLE + i * 4 + 3, string.Format("skill{0:D2}_attack", i + 1));
                }


                // These two IDs (1050 and 1100) sit between the start/end pairs and the state
                // groups, and neither loop reaches them.
                pushInfo(BE_ATTACK_IN_HALF_SKY, "beattackInHalfSky");
                pushInfo(BE_ATTACK_IN_HALF_SKY_BACK, "beattackInHalfSky_back");

                // Dictionary order has no effect on lookups, so registering STANDUP_BACK before
                // STANDUP changes nothing.
                pushInfo(STANDUP_BACK, "stand_up_back");
                pushInfo(STANDUP, "stand_up");
                pushInfo(ANGRY, "angry");
                pushInfo(CALL, "call");
                pushInfo(CALL_1, "call1");
                pushInfo(DODGE, "shanbi");
            }

        }

        /// <summary>
        /// This builds the city name list from six IDs, in order: "idle", "city_idle", "city_walk",
        /// "ui_idle", "ui_relax1" and "show4".
        /// </summary>
        private static void initCityAnimations()
        {
            // The early return depends on the ID list being non-empty, not on the string list.
            // Each call on an empty list adds the IDs and rebuilds m_strCityAnimations.
            if (m_cityAnimations == null)
            {
                m_cityAnimations = new List<int>();
            }
            else if (m_cityAnimations.Count > 0)
            {
                return;
            }

            m_cityAnimations.Add(IDLE);
            m_cityAnimations.Add(CITY_IDLE);
            m_cityAnimations.Add(CITY_WALK);

            m_cityAnimations.Add(UI_IDLE);
            m_cityAnimations.Add(UI_RELAX_1);

            m_cityAnimations.Add(SHOW_4);



            // A fresh string list replaces the old one, so callers holding the previous list
            // reference do not see the rebuild.
            m_strCityAnimations = new List<string>();

            // Each ID gives exactly one name, empty if unregistered, so index i refers to the same
            // action in both city lists.
            int nLen = m_cityAnimations.Count;

            for (int i = 0; i < nLen; i++)
            {
                string animationName = getInstance().getBehaviorNameByActionID(
                    m_cityAnimations[i]);

                m_strCityAnimations.Add(animationName);
            }
        }

        /// <summary>
        /// Names are appended to sAnis, not replaced. Unknown IDs add an empty string, and the
        /// order follows anis.
        /// </summary>
        private static void int2strAnimations(List<int> anis, List<string> sAnis)
        {
            string animationName;

            // Each entry is looked up through the shared instance, which fills the map on first
            // use, so callers need no setup.
            int nLen = anis.Count;
            for (int i = 0; i < nLen; i++)
            {
                animationName = getInstance().getBehaviorNameByActionID(
                       anis[i]);

                sAnis.Add(animationName);
            }
        }

        private static void initSeaAnimations()
        {
            // This list is built once. After that, the cached list is returned even if the map
            // changes.
            if (m_strSeaAnimations != null)
            {
                return;
            }

            // These eight IDs give, in order, "idle", "walk", "jump", "open_box", "city_idle",
            // "city_walk", "ui_idle" and "ui_relax1".
            List<int> anis = new List<int>();
            anis.Add(IDLE);
            anis.Add(WALK);
            anis.Add(JUMP);

            anis.Add(OPEN_BOX);

            anis.Add(CITY_IDLE);
            anis.Add(CITY_WALK);
            anis.Add(UI_IDLE);
            anis.Add(UI_RELAX_1);


            m_strSeaAnimations = new List<string>();

            int2strAnimations(anis, m_strSeaAnimations);
        }

        private static void initPkAnimations()
        {
            // This list is built once. It combines the duel poses with the full dungeon ID list.
            if (m_strPkAnimations != null)
            {
                return;
            }

            List<int> anis = new List<int>();

            // CITY_IDLE, CITY_WALK and SHOW_4 open the list. None of the three is in the copy ID
            // list, so Union keeps all of them.
            anis.Add(CITY_IDLE);
            anis.Add(CITY_WALK);
            anis.Add(SHOW_4);

            // This adds PK_SHOW_1 through PK_SHOW_10 (2001 to 2010), all of which have names in
            // the map.
            for (int i = 0; i < 10; i++)
            {
                anis.Add(PK_SHOW_1 + i);
            }

            // This must run before the Union, because m_copyAnimations is still null until
            // initCopyAnimations has been called once.
            initCopyAnimations();

            // Union drops repeated IDs, including the ones the copy list holds twice, and keeps
            // them in first-seen order, with the duel IDs ahead of the dungeon IDs.
            anis = (from p in anis.Union(m_copyAnimations) select p).ToList<int>();

            // Union works on IDs, so the unregistered IDs from the copy list (28 and 41 to 49)
            // stay in, and int2strAnimations turns each into an empty entry, ten in all.
            m_strPkAnimations = new List<string>();

            int2strAnimations(anis, m_strPkAnimations);
        }

        private static void initCopyAnimations()
        {
            // Like the city list, this only skips the rebuild when the ID list already holds
            // entries.
            if (m_copyAnimations == null)
            {
                m_copyAnimations = new List<int>();
            }
            else if (m_copyAnimations.Count > 0)
            {
                return;
            }

            // WEAK_IDLE is added here and again after JUMP_RUN, so "weak_idle" appears twice in
            // the name list.
            m_copyAnimations.Add(WEAK_IDLE);

            m_copyAnimations.Add(IDLE);
            m_copyAnimations.Add(WALK);
            m_copyAnimations.Add(RUN);
            m_copyAnimations.Add(JUMP);
            m_copyAnimations.Add(JUMP_RUN);
            m_copyAnimations.Add(WEAK_IDLE);
            m_copyAnimations.Add(DEADING);


            m_copyAnimations.Add(ATTACK_WARNING);
            m_copyAnimations.Add(DEFENSE_WARNING);
            m_copyAnimations.Add(DEFENSE_WARNING2);

            m_copyAnimations.Add(ATTACK01);
            m_copyAnimations.Add(ATTACK02);
            m_copyAnimations.Add(ATTACK03);
            m_copyAnimations.Add(ATTACK04);
            m_copyAnimations.Add(ATTACK05);
            m_copyAnimations.Add(ATTACK06);
            m_copyAnimations.Add(ATTACK07);
            m_copyAnimations.Add(ATTACK08);
            m_copyAnimations.Add(ATTACK09);
            m_copyAnimations.Add(ATTACK10);
            m_copyAnimations.Add(ATTACK11);
            m_copyAnimations.Add(ATTACK12);
            m_copyAnimations.Add(ATTACK13);
            m_copyAnimations.Add(ATTACK14);
            m_copyAnimations.Add(ATTACK15);
            m_copyAnimations.Add(ATTACK16);
            m_copyAnimations.Add(ATTACK17);
            m_copyAnimations.Add(ATTACK18);
            m_copyAnimations.Add(ATTACK19);
            m_copyAnimations.Add(ATTACK20);
            m_copyAnimations.Add(ATTACK21);
            m_copyAnimations.Add(ATTACK22);
            m_copyAnimations.Add(ATTACK23);
            m_copyAnimations.Add(ATTACK24);
            m_copyAnimations.Add(ATTACK25);
            m_copyAnimations.Add(ATTACK26);
            m_copyAnimations.Add(ATTACK27);
            m_copyAnimations.Add(ATTACK28);
            m_copyAnimations.Add(ATTACK29);
            m_copyAnimations.Add(ATTACK30);

            // RELAX (1002) comes first, then the loop adds 990 to 999.
            m_copyAnimations.Add(RELAX);
            for (int i = 0; i < 10; i++)
            {
                m_copyAnimations.Add(RELAX1 + i);
            }
            // WEAK_IDLE (12) is used here as a count, so this adds ATTACK_INSKY01 through
            // ATTACK_INSKY12 (650 to 661).
            for (int i = 0; i < WEAK_IDLE; i++)
            {
                m_copyAnimations.Add(ATTACK_INSKY01 + i);
            }
            // This adds RUN_ATTACK_1 to RUN_ATTACK_6 (671 to 676).
            for (int i = 0; i < 6; i++)
            {
                m_copyAnimations.Add(RUN_ATTACK_1 + i);
            }


            // SKILL10 (30) is used here as a count, so this adds IDs 20 through 49. ID 28 has no
            // name in the map and is dropped by the empty-name filter below.
            for (int i = 0; i < SKILL10; i++)
            {
                // IDs 41 to 49 (SKILL16 to SKILL24) also have no registered name and are dropped
                // the same way.
                m_copyAnimations.Add(SKILL01 + i);
            }

            // BIGSKILL01 to BIGSKILL05 (31 to 35) were already added by the loop above, so each
            // bigSkill name appears twice.
            for (int i = 0; i < 5; i++)
            {
                m_copyAnimations.Add(BIGSKILL01 + i);
            }

            // Each base and _back pair is added side by side, along with the +1, +5 and +10
            // variants, which all have names.
            m_copyAnimations.Add(JUMP_ATTACK);
            m_copyAnimations.Add(RUN_ATTACK);
            m_copyAnimations.Add(BE_ATTACK);
            m_copyAnimations.Add(BE_ATTACK_BACK);
            m_copyAnimations.Add(BE_ATTACK + 1);
            m_copyAnimations.Add(BE_ATTACK_BACK + 1);
            m_copyAnimations.Add(BE_ATTACK + 5);
            m_copyAnimations.Add(BE_ATTACK_BACK + 5);
            m_copyAnimations.Add(BE_ATTACK + 10);
            m_copyAnimations.Add(BE_ATTACK_BACK + 10);

            m_copyAnimations.Add(BE_ATTACK_IN_SKY);
            m_copyAnimations.Add(BE_ATTACK_IN_SKY_BACK);
            m_copyAnimations.Add(BE_ATTACK_IN_SKY + 1);
            m_copyAnimations.Add(BE_ATTACK_IN_SKY_BACK + 1);
            m_copyAnimations.Add(BE_ATTACK_IN_SKY + 5);
            m_copyAnimations.Add(BE_ATTACK_IN_SKY_BACK + 5);
            m_copyAnimations.Add(BE_ATTACK_IN_SKY + 10);
            m_copyAnimations.Add(BE_ATTACK_IN_SKY_BACK + 10);

            m_copyAnimations.Add(BE_ATTACK_FALL);
            m_copyAnimations.Add(BE_ATTACK_FALL_BACK);
            m_copyAnimations.Add(BE_ATTACK_FALL + 1);
            m_copyAnimations.Add(BE_ATTACK_FALL_BACK + 1);
            m_copyAnimations.Add(BE_ATTACK_FALL + 5);
            m_copyAnimations.Add(BE_ATTACK_FALL_BACK + 5);
            m_copyAnimations.Add(BE_ATTACK_FALL + 10);
            m_copyAnimations.Add(BE_ATTACK_FALL_BACK + 10);

            m_copyAnimations.Add(BE_ATTACK_FLY);
            m_copyAnimations.Add(BE_ATTACK_FLY_BACK);
            m_copyAnimations.Add(BE_ATTACK_FLY + 1);
            m_copyAnimations.Add(BE_ATTACK_FLY_BACK + 1);
            m_copyAnimations.Add(BE_ATTACK_FLY + 5);
            m_copyAnimations.Add(BE_ATTACK_FLY_BACK + 5);
            m_copyAnimations.Add(BE_ATTACK_FLY + 10);
            m_copyAnimations.Add(BE_ATTACK_FLY_BACK + 10);

            // All four bounce IDs have names, so none is filtered out.
            m_copyAnimations.Add(BE_ATTACK_BOUNCE_UP);
            m_copyAnimations.Add(BE_ATTACK_BOUNCE_DOWN);
            m_copyAnimations.Add(BE_ATTACK_BOUNCE_BACK_UP);
            m_copyAnimations.Add(BE_ATTACK_BOUNCE_BACK_DOWN);

            // BIGSKILL_PRE (517) is added before BIGSKILL (515), so the list does not follow ID
            // order.
            m_copyAnimations.Add(BIGSKILL_JUMP);
            m_copyAnimations.Add(BIGSKILL_IDLE);
            m_copyAnimations.Add(BIGSKILL_PRE);

            m_copyAnimations.Add(BIGSKILL);
            m_copyAnimations.Add(ATTACK_RUN_INSKY);
            m_copyAnimations.Add(BIGSKILL_ATTACK_01);
            m_copyAnimations.Add(BIGSKILL_ATTACK_02);
            m_copyAnimations.Add(BIGSKILL_ATTACK_03);
            m_copyAnimations.Add(BIGSKILL_ATTACK_04);

            // The seven climb IDs go in as declared, 901 to 907.
            m_copyAnimations.Add(CLIMB_IDLE);
            m_copyAnimations.Add(CLIMB_UP);
            m_copyAnimations.Add(CLIMB_DOWN);
            m_copyAnimations.Add(CLIMB_START_A);
            m_copyAnimations.Add(CLIMB_END_A);
            m_copyAnimations.Add(CLIMB_START_B);
            m_copyAnimations.Add(CLIMB_END_B);

            // SKILL_END comes first, then the three auto-jump IDs, and SKILL_START last (909 to
            // 913).
            m_copyAnimations.Add(SKILL_END);
            m_copyAnimations.Add(JUMP_AUTO_START);
            m_copyAnimations.Add(JUMP_AUTO_IDLE);
            m_copyAnimations.Add(JUMP_AUTO_END);
            m_copyAnimations.Add(SKILL_START);

            // Only SHOW_5 to SHOW_7 (920 to 922) of the show actions go into this list.
            m_copyAnimations.Add(SHOW_5);
            m_copyAnimations.Add(SHOW_6);
            m_copyAnimations.Add(SHOW_7);

            // These use the same ID formulas as the naming loop in initMap, so every ID added here
            // has a name.
            for (int i = 0; i < 20; i++)
            {
                m_copyAnimations.Add(SKILL01_START + i * 2);
                m_copyAnimations.Add(SKILL01_START + i * 2 + 1);
                m_copyAnimations.Add(SKILL01_IDLE + i * 4);
                m_copyAnimations.Add(SKILL01_IDLE + i * 4 + 1);
                m_copyAnimations.Add(SKILL01_IDLE + i * 4 + 2);
                m_copyAnimations.Add(SKILL01_IDLE + i * 4 + 3);
            }


            // This adds IDLE_1..4, WALK_1..4 and RUN_1..4 (3001 to 3004, 3011 to 3014 and 3021 to
            // 3024), interleaved.
            for (int i = 0; i < 4; i++)
            {
                m_copyAnimations.Add(IDLE_1 + i);
                m_copyAnimations.Add(WALK_1 + i);
                m_copyAnimations.Add(RUN_1 + i);
            }

            // RELAX was already added after ATTACK30, so "relax" appears twice in the name list.
            m_copyAnimations.Add(WIN);
            m_copyAnimations.Add(RELAX);

            m_copyAnimations.Add(BE_ATTACK_IN_HALF_SKY);
            m_copyAnimations.Add(BE_ATTACK_IN_HALF_SKY_BACK);

            m_copyAnimations.Add(STANDUP);
            m_copyAnimations.Add(STANDUP_BACK);

            // ANGRY is added here and again two entries later, which gives "angry" twice.
            m_copyAnimations.Add(ANGRY);
            m_copyAnimations.Add(OPEN_BOX);

            m_copyAnimations.Add(ANGRY);
            m_copyAnimations.Add(CALL);
            m_copyAnimations.Add(CALL_1);
            m_copyAnimations.Add(DODGE);

            // The name list is rebuilt only when the ID list was empty on entry, so after the
            // first build this line is not reached again.
            m_strCopyAnimations = new List<string>();

            int nLen = m_copyAnimations.Count;

            // Repeated IDs in m_copyAnimations, such as WEAK_IDLE, RELAX and ANGRY, give repeated
            // names in m_strCopyAnimations.
            for (int i = 0; i < nLen; i++)
            {
                string animationName = getInstance().getBehaviorNameByActionID(
                    m_copyAnimations[i]);

                // IDs with no registered name map to an empty string and are left out here. The
                // other lists built through int2strAnimations keep such empty entries.
                if (!string.IsNullOrEmpty(animationName))
                {
                    m_strCopyAnimations.Add(animationName);
                }
            }
        }

        private static void initLoginAnimations()
        {
            // This list is built once, from the town idle and walk clips only.
            if (m_strLoginAnimations != null)
            {
                return;
            }

            // Two IDs give the list "city_idle" and "city_walk", in that order.
            List<int> anis = new List<int>();
            anis.Add(CITY_IDLE);
            anis.Add(CITY_WALK);

            m_strLoginAnimations = new List<string>();

            int2strAnimations(anis, m_strLoginAnimations);
        }

        /// <summary>
        /// The instance is created lazily on first call. It only serves as the entry point to the
        /// shared static maps.
        /// </summary>
        public static PlayerBehaviorDefine getInstance()
        {
            // Creating the instance runs the constructor, which creates the shared dictionaries if
            // they do not exist yet.
            if (m_instance == null)
            {
                m_instance = new PlayerBehaviorDefine();
            }

            return m_instance;
        }
    }

}
