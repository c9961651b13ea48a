/*
 * Three xUnit test classes cover the spirit beasts, the skills and the role, all in the shared
 * "loggedin" collection fixture, so they run one after another in one logged-in session and share
 * its role data. Each test fakes the server by pushing built messages under numeric ids, sets the
 * role's values with Items.Values, and clicks through window paths that Social.Window turns into
 * prefixes. It checks labels, shown elements and the values yielded by Social.Listen around a
 * click, and ends by asserting that EngineHost.Exceptions is empty. Its finally block closes the
 * windows it opened and puts back any state it changed, so the next test starts from a known
 * state.
 */
using com.bridano.v2.enm;
using com.bridano.v2.host;
using com.bridano.v2.item;
using com.bridano.v2.character;
using com.bridano.v2.skill;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>Spirit beasts: the server's list, awakening one for its copper, the spirit energy and beast windows, one
    /// following the role.</summary>
    [Collection("loggedin")]
    public class LingShouTests
    {
        /// <summary>
        /// Takes the collection fixture only so that xUnit logs in before these tests run; the
        /// instance is not kept.
        /// </summary>
        public LingShouTests(LoggedInGame game) { }

        /// <summary>The server's spirit beasts (5508): id, level, rank, state.</summary>
        private static void Beasts(params (int id, int level, int rank, kLingShouStatus status)[] beasts)
        {
            // One notification carries every given beast, so a call with no tuples pushes an empty
            // list; e.g. Beasts((1, 2, 1, KNOWED)) sends beast 1 at level 2, rank 1, status
            // KNOWED.
            MessageGetLingShouInfoNoti message = new MessageGetLingShouInfoNoti();
            foreach ((int id, int level, int rank, kLingShouStatus status) in beasts)
                message.infos.Add(new ClientLingShouInfo { lingshou_id = id, level = level, rank = rank, status = status });
            // The tests that change beast 1 push it back as level 1, rank 1, status None in their
            // finally blocks through this same push.
            Social.Push(message, 5508);
        }

        /// <summary>The list's row of the beast.</summary>
        private static GameObject Row(string window, int id)
        {
            // Rows that are not active in the hierarchy are skipped, so a hidden row with the same
            // param cannot match; the first active row whose param is the int id wins, and null
            // comes back when none does.
            foreach (ButtonHookWrapper row in GameObject.Find(window + "MyGrid").GetComponentsInChildren<ButtonHookWrapper>())
                if (row.gameObject.activeInHierarchy && row.getParam() is int param && param == id)
                    return row.gameObject;
            return null;
        }

        /// <summary>
        /// Copper decides whether the button is enabled, so the test sets copper before each check
        /// rather than clicking a disabled button.
        /// </summary>
        [Fact]
        public void A_beast_is_awakened_for_its_copper_and_follows_the_role_and_the_next_one_leads_to_the_spirit_energy()
        {
            // 50 copper is below the 100 that beast 1 costs, so the awaken button must start
            // disabled.
            Items.Values((kValueType.enmValueType_Coin, 50));
            Social.Open(Items.Main + "lingshou", "LING_SHOU_MEDIATOR");
            string window = Social.Window("LingShouPF");
            // The finally closes the beast window even when an assert fails, so later tests in the
            // shared session do not start with it open.
            try
            {
                // Not awakened: the copper it costs (100, its consume row) is short, so it cannot be awakened.
                Social.Click(Row(window, 1));
                Assert.Contains("Sky Crane", Social.Text(window + "nameTxt"));
                Assert.True(LoggedInGame.Shown(window + "activeContain"));
                Assert.False(GameObject.Find(window + "btnActive").GetComponent<UIImageButtonWrapper>().isEnabled);

                // 100 copper meets the cost exactly, and the button turns enabled without the
                // window being reopened.
                Items.Values((kValueType.enmValueType_Coin, 100));
                Assert.True(GameObject.Find(window + "btnActive").GetComponent<UIImageButtonWrapper>().isEnabled);
                // The click happens inside the listen for ACTIVE_LS_END, and the server's answer
                // is then faked by the next line's push.
                Social.Listen("ACTIVE_LS_END", () => Items.Click(window + "btnActive"));
                Beasts((1, 2, 1, kLingShouStatus.KNOWED));
                // The window changes over later frames, so the test polls until the rank part
                // shows instead of asserting at once.
                LoggedInGame.Until("the awakened beast", () => LoggedInGame.Shown(window + "rankContain"));
                Assert.False(LoggedInGame.Shown(window + "activeContain"));
                // The row's label is the level minus one: level 2 gives "+1", as level 5 gives
                // "+4" and level 8 gives "+7" in the tests below.
                Assert.Equal("+1", Social.Text(Items.PathOf(Row(window, 1).transform) + "/labelTxt"));

                // The next beast awakens with the spirit energy: its way leads there.
                Social.Click(Row(window, 2));
                // Beast 2 was not in the pushed list, yet its row exists and shows it as not
                // awakened.
                Assert.Equal("Not yet awakened", Social.Text(window + "notOpenTxt/label"));
                Social.Open(window + "btnGoToLingQi", "LING_QI_MEDIATOR");
                Social.Close("LING_QI_MEDIATOR");

                // The awakened beast's rank up (its copper is there) opens the beast window.
                Social.Click(Row(window, 1));
                Social.Open(window + "btnRankUp", "LING_SHOU_WINDOW_MEDIATOR");
                Social.Close("LING_SHOU_WINDOW_MEDIATOR");

                // It follows the role once the server acknowledges the follow button's request, and stops again.
                Assert.Equal(1, Social.Listen("FOLLOW_LS_CHANGE", () => Items.Click(window + "btnFollow")));
                Assert.Equal(1, AppCC.instance.myPlayerController.getRoleData().getFollowLingShouBaseID());
                Assert.Equal(0, Social.Listen("FOLLOW_LS_CHANGE", () => Items.Click(window + "btnFollow")));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("LING_SHOU_MEDIATOR");
            }
        }

        /// <summary>A level-7 beast with both its stones levels up: the server's acknowledgement plays the window's level-up
        /// queue, whose completion opens the level-up window and lets the list answer again.</summary>
        [Fact]
        public void A_beasts_level_up_opens_the_level_up_window_and_the_list_answers_again()
        {
            // Beast 1 is built at level 7, rank 3, with equip slots 0 and 1 both set to 1101 (the
            // summary's "both its stones"), so the level-up button can act.
            MessageGetLingShouInfoNoti message = new MessageGetLingShouInfoNoti();
            ClientLingShouInfo beast = new ClientLingShouInfo { lingshou_id = 1, level = 7, rank = 3, status = kLingShouStatus.KNOWED };
            beast.equip_infos.Add(new AttrKeyValue { key = 0, value = 1101 });
            beast.equip_infos.Add(new AttrKeyValue { key = 1, value = 1101 });
            message.infos.Add(beast);
            Social.Push(message, 5508);
            Social.Open(Items.Main + "lingshou", "LING_SHOU_MEDIATOR");
            string window = Social.Window("LingShouPF");
            try
            {
                Social.Click(Row(window, 1));
                // The level-up window opens only after the window's queue completes, which is why
                // the next line waits for it rather than asserting right after the click.
                Social.Listen("OPEN_LS_LEVELUP", () => Items.Click(window + "btnlevelUp"));
                LoggedInGame.Until("the level-up window", () => LoggedInGame.IsWindowShown("LING_SHOU_WINDOW_MEDIATOR"));
                Social.Close("LING_SHOU_WINDOW_MEDIATOR");
                // The server now reports level 8; the rows are clicked away and back so the name
                // label is read fresh from that data.
                Beasts((1, 8, 3, kLingShouStatus.KNOWED));
                Social.Click(Row(window, 2));
                Assert.Contains("Sea Turtle", Social.Text(window + "nameTxt"));
                Social.Click(Row(window, 1));
                // Level 8 shows as "+7", and the answer to both clicks shows the list responds
                // again after the queue.
                Assert.Contains("Sky Crane+7", Social.Text(window + "nameTxt"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("LING_SHOU_MEDIATOR");
                // Puts beast 1 back to level 1, rank 1, status None for the tests that follow.
                Beasts((1, 1, 1, kLingShouStatus.kLingShouStatus_None));
            }
        }

        /// <summary>A level-5 beast shows, and once it follows it stands on the city's ground behind the role and keeps near
        /// it as the role walks (the stick held to the right for two seconds).</summary>
        [Fact]
        public void A_following_beast_stands_on_the_citys_ground_and_keeps_near_the_walking_role()
        {
            // The start position is kept so the finally can put the role back where it stood.
            IMyPlayerApplicationController me = ApplicationControllerCenter.getInstance().myPlayerApplicationController();
            Vector3 from = me.getPosition();
            Beasts((1, 5, 1, kLingShouStatus.KNOWED));
            Social.Open(Items.Main + "lingshou", "LING_SHOU_MEDIATOR");
            string window = Social.Window("LingShouPF");
            try
            {
                Social.Click(Row(window, 1));
                // Level 5 shows as "+4".
                Assert.Contains("Sky Crane+4", Social.Text(window + "nameTxt"));
                Assert.Equal(1, Social.Listen("FOLLOW_LS_CHANGE", () => Items.Click(window + "btnFollow")));
                // The beast window is closed first so the city scene with the following beast is
                // what gets checked.
                Social.Close("LING_SHOU_MEDIATOR");
                // The beast is found by its CityPetAI component and a name starting with "3001";
                // Array.Find takes the first match.
                Transform beast = System.Array.Find(Object.FindObjectsOfType<CityPetAI>(), ai => ai.name.StartsWith("3001")).transform;
                // After 30 frames the beast has settled; Assert.Equal with precision 2 compares
                // the height after rounding both values to two decimals.
                Play.Frames(30);
                Assert.Equal(0f, beast.position.y, 2);

                // The stick events follow a real touch: touch start, 60 frames of moving right
                // with one frame each, move end, then touch up.
                MapTests.Stick("On_JoystickTouchStart", Vector2.zero);
                for (int i = 0; i < 60; i++)
                {
                    MapTests.Stick("On_JoystickMove", Vector2.right);
                    Play.Frames(1);
                }
                MapTests.Stick("On_JoystickMoveEnd", Vector2.zero);
                MapTests.Stick("On_JoystickTouchUp", Vector2.zero);
                Play.Frames(30);
                // A walk of more than 5 units on x shows the stick really moved the role.
                Assert.True(me.getPosition().x - from.x > 5f);
                // InRange is inclusive: the beast must be at least 0.2 and at most 2 units from
                // the role, so it is neither on top of it nor left behind.
                Assert.InRange(Vector3.Distance(beast.position, me.getPosition()), 0.2f, 2f);
                Assert.Equal(0f, beast.position.y, 2);

                // The window path kept from before is reused, so the reopened window must build
                // under the same prefix.
                Social.Open(Items.Main + "lingshou", "LING_SHOU_MEDIATOR");
                Social.Click(Row(window, 1));
                Assert.Equal(0, Social.Listen("FOLLOW_LS_CHANGE", () => Items.Click(window + "btnFollow")));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("LING_SHOU_MEDIATOR");
                Beasts((1, 1, 1, kLingShouStatus.kLingShouStatus_None));
                me.setPositionDirectly(from);
            }
        }
    }

    /// <summary>Skills: the role window's skill list, levelling a skill up, the skill window on the way to skill points.</summary>
    [Collection("loggedin")]
    public class SkillTests
    {
        /// <summary>
        /// All skill paths hang under the role window's skills part, with the path spelled as the
        /// scene has it.
        /// </summary>
        private const string Skills = Social.Center + "RolePF(Clone)/sklillsWrapperParts/";

        public SkillTests(LoggedInGame game) { }

        /// <summary>The server's skills (7169): slot skill id and level.</summary>
        private static void SkillsFromServer(params (int id, int level)[] skills)
        {
            // Every skill gets rank level 1 and a real skill id of id * 100 + 1; e.g. slot 11
            // becomes 1101.
            MessageSkillInfoNoti message = new MessageSkillInfoNoti();
            foreach ((int id, int level) in skills)
                message.vskillinfo.Add(new ClientSkillInfo { id = id, level = level, ranklevel = 1, realSkillID = id * 100 + 1 });
            Social.Push(message, 7169);
        }

        [Fact]
        public void A_skill_is_levelled_up_to_its_max_and_one_needing_a_higher_role_level_is_not()
        {
            // Skill 11 at level 2 and skill 12 at level 1, with 100 copper and one fight point, so
            // the first skill can be raised.
            SkillsFromServer((11, 2), (12, 1));
            Items.Values((kValueType.enmValueType_Coin, 100), (kValueType.enmValueType_FightPoint, 1));
            Social.Open(Items.Main + "role", "ROLE_MEDIATOR");
            try
            {
                // The role window's third toggle (index 2) is the skills tab; its first skill is
                // "Slash".
                Items.Click(Social.Center + "RolePF(Clone)/toggleList/2");
                LoggedInGame.Until("the first skill", () => Social.Text(Skills + "nameTxt/label") == "Slash");
                Assert.True(GameObject.Find(Skills + "btnSubmit").GetComponent<UIImageButtonWrapper>().isEnabled);
                // The skill toggle's badge: a skill can be levelled up.
                Assert.True(LoggedInGame.Shown(Social.Center + "RolePF(Clone)/toggleList/2/noticeSP"));

                // The listen yields the request sent, which is cast to MessageLevelUpSkillRequest
                // and must name skill 11.
                object request = Social.Listen("SKILL_LEVEL_UP_END", () => Items.Click(Skills + "btnSubmit"));
                Assert.Equal(11, ((MessageLevelUpSkillRequest)request).skillid);
                // The faked answer puts skill 11 at level 3, its max here, so the confirm label
                // switches to string 165 and the button turns disabled.
                SkillsFromServer((11, 3));
                LoggedInGame.Until("the max level", () => Social.Text(Skills + "confirmTxt/label") == Social.Str(165));
                Assert.False(GameObject.Find(Skills + "btnSubmit").GetComponent<UIImageButtonWrapper>().isEnabled);

                // The second skill's next level needs role level 30.
                Items.Click(Skills + "toggleList/1");
                Assert.Equal("Whirl", Social.Text(Skills + "nameTxt/label"));
                // The second skill's label is string 164 filled with 30, the role level its next
                // level needs, and its button is disabled too.
                Assert.Equal(Social.Str(164, 30), Social.Text(Skills + "confirmTxt/label"));
                Assert.False(GameObject.Find(Skills + "btnSubmit").GetComponent<UIImageButtonWrapper>().isEnabled);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("ROLE_MEDIATOR");
            }
        }

        [Fact]
        public void Without_a_skill_point_the_skill_leads_to_the_skill_window()
        {
            // The same skills, but with no fight point, so the submit button opens the ways window
            // instead of sending a request.
            SkillsFromServer((11, 2), (12, 1));
            Items.Values((kValueType.enmValueType_Coin, 100), (kValueType.enmValueType_FightPoint, 0));
            Social.Open(Items.Main + "role", "ROLE_MEDIATOR");
            try
            {
                Items.Click(Social.Center + "RolePF(Clone)/toggleList/2");
                LoggedInGame.Until("the first skill", () => Social.Text(Skills + "nameTxt/label") == "Slash");
                Social.Open(Skills + "btnSubmit", "ATTR_GET_MEDIATOR");
                string ways = Social.Window("AttrGetPF");
                // The ways window's line is string 679 filled with "Skill points"; its first path
                // is labelled "Skills".
                Assert.Equal(Social.Str(679, "Skill points"), Social.Text(ways + "infoTxt/content2"));
                Assert.Equal("Skills", Social.Text(ways + "pathList/0/imageLabel"));
                Social.Open(ways + "pathList/0", "SKILL_MEDIATOR");
                string window = Social.Window("SkillPF");
                // The skill window opens on the selected skill: Slash, at the level 2 the server
                // gave.
                Assert.Equal("Slash", Social.Text(window + "TotleDetailsWrapperParts/nameLabel/label"));
                Assert.Equal("Lv.2", Social.Text(window + "toggleStarLayoutList/0/levelTxt"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Closed in the reverse of the opening order.
                Social.Close("SKILL_MEDIATOR");
                Social.Close("ATTR_GET_MEDIATOR");
                Social.Close("ROLE_MEDIATOR");
            }
        }
    }

    /// <summary>The role: its attributes, talents, rank up, the ways to get copper and talent points (buying copper,
    /// becoming stronger), buying energy, another role's details, a level up.</summary>
    [Collection("loggedin")]
    public class RoleTests
    {
        private const string Role = Social.Center + "RolePF(Clone)/";
        private const string Talents = Role + "talantWrapperParts/";

        public RoleTests(LoggedInGame game) { }

        /// <summary>
        /// One change carries the talent's level plus the talent points and copper; e.g.
        /// TalentFromServer(1, 2, 3, 100) sets talent 1 to level 2 with 3 points and 100 copper.
        /// </summary>
        private static void TalentFromServer(int talent, int level, int points, int coin)
        {
            MessageAttrChange change = new MessageAttrChange();
            change.talents.Add(new ClientAttrChange { attrtype = talent, value = level });
            change.values.Add(new ClientAttrChange { attrtype = (int)kValueType.enmValueType_TalantPoint, value = points });
            change.values.Add(new ClientAttrChange { attrtype = (int)kValueType.enmValueType_Coin, value = coin });
            Social.Push(change, 4352);
        }

        /// <summary>
        /// The role window's fourth toggle (index 3) is the talents tab; the wait ends once the
        /// info label is filled. Callers close ROLE_MEDIATOR in their finally blocks.
        /// </summary>
        private static void OpenTalents()
        {
            Social.Open(Items.Main + "role", "ROLE_MEDIATOR");
            Items.Click(Role + "toggleList/3");
            LoggedInGame.Until("the talents", () => Social.Text(Talents + "talantInfoTxt/label") != string.Empty);
        }

        [Fact]
        public void The_role_window_shows_the_servers_attributes_and_a_talent_is_raised_to_its_max()
        {
            // Attribute 2 is pushed as 77, and its row attri_2 must show that number.
            MessageAttrChange attributes = new MessageAttrChange();
            attributes.pkattrs.Add(new ClientAttrChange { attrtype = 2, value = 77 });
            Social.Push(attributes, 4352);
            TalentFromServer(1, 2, 3, 100);
            Social.Open(Items.Main + "role", "ROLE_MEDIATOR");
            try
            {
                Assert.Contains("77", Social.Text(Role + "TotleDetailsWrapper/attriList/attri_2/label"));
                Items.Click(Role + "toggleList/3");
                LoggedInGame.Until("the talents", () => Social.Text(Talents + "talantInfoTxt/label") != string.Empty);
                Assert.Equal("Might", Social.Text(Talents + "talantInfoTxt/label"));
                // With points and copper in hand, no notice is shown.
                Assert.False(LoggedInGame.Shown(Talents + "noticeTxt"));

                // The listen yields the talent id sent, 1.
                object talent = Social.Listen("ROLE_TALANT_UP_DO", () => Items.Click(Talents + "btnSubmit"));
                Assert.Equal(1, talent);
                // The faked answer takes talent 1 to level 3, its max here, with points down from
                // 3 to 0 and copper from 100 to 70.
                TalentFromServer(1, 3, 0, 70);
                // String 138 is the notice shown for a full talent; the button is then disabled.
                LoggedInGame.Until("the full talent", () => Social.Text(Talents + "noticeTxt/label") == Social.Str(138));
                Assert.False(GameObject.Find(Talents + "btnSubmit").GetComponent<UIImageButtonWrapper>().isEnabled);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("ROLE_MEDIATOR");
            }
        }

        [Fact]
        public void A_change_of_the_roles_attributes_tells_each_changed_attribute_with_the_power()
        {
            // The change pushes the current value plus 5, and the list told with ROLE_ATTR_CHANGE
            // must hold the difference, not the new value: 40 pushed as 45 yields key 2 with value
            // 5. A power entry must come along with it.
            int attack = AppCC.instance.myPlayerController.getRoleData().getRealPkAttr((kPKAttr)2);
            MessageAttrChange change = new MessageAttrChange();
            change.pkattrs.Add(new ClientAttrChange { attrtype = 2, value = attack + 5 });
            System.Collections.Generic.List<KeyValueVO> changed = (System.Collections.Generic.List<KeyValueVO>)Social.Listen("ROLE_ATTR_CHANGE", () => Social.Push(change, 4352));
            Assert.Contains(changed, kv => kv.m_key == 2 && kv.m_value == 5);
            Assert.Contains(changed, kv => kv.m_key == UserInfoProxy.POWER_KEY);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void Without_talent_points_the_talent_leads_to_the_rank_up_which_needs_its_copper()
        {
            // Talent 2 at level 0 and talent 1 at level 3, its max, with no points and 5 copper.
            TalentFromServer(2, 0, 0, 5);
            TalentFromServer(1, 3, 0, 5);
            OpenTalents();
            try
            {
                // The second talent, its first one full: no points, so the button shows the ways to get them.
                Social.Click(GameObject.Find(Talents + "talentIcons/1"));
                Assert.Equal("Guard", Social.Text(Talents + "talantInfoTxt/label"));
                Social.Open(Talents + "btnSubmit", "ATTR_GET_MEDIATOR");
                string ways = Social.Window("AttrGetPF");
                Assert.Equal("Rank up", Social.Text(ways + "pathList/0/imageLabel"));
                Social.Open(ways + "pathList/0", "ROLE_RANKUP_MEDIATOR");
                string rankUp = Social.Window("RoleRankUpPF");
                Assert.Equal("Novice I", Social.Text(rankUp + "titleTxt/label"));
                Assert.Equal("Novice II", Social.Text(rankUp + "titleTxt/content"));
                // With 5 copper the rank-up button is disabled and with 10 it is enabled, so the
                // cost is above 5 and at most 10.
                Assert.False(GameObject.Find(rankUp + "btnNormal").GetComponent<UIButtonWrapper>().isEnabled);

                Items.Values((kValueType.enmValueType_Coin, 10));
                Assert.True(GameObject.Find(rankUp + "btnNormal").GetComponent<UIButtonWrapper>().isEnabled);
                Social.Listen("ROLE_RANK_UP_DO", () => Items.Click(rankUp + "btnNormal"));
                // The faked answer to the click: rank 2 and copper spent down to 0.
                Items.Values((kValueType.enmValueType_Rank, 2), (kValueType.enmValueType_Coin, 0));
                // The last rank: nothing more to pay for.
                LoggedInGame.Until("the new rank", () => Social.Text(rankUp + "titleTxt/label") == "Novice II");
                Assert.False(LoggedInGame.Shown(rankUp + "upNeedContainer"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Rank 1 is put back before the windows close.
                Items.Values((kValueType.enmValueType_Rank, 1));
                Social.Close("ROLE_RANKUP_MEDIATOR");
                Social.Close("ATTR_GET_MEDIATOR");
                Social.Close("ROLE_MEDIATOR");
            }
        }

        [Fact]
        public void Without_copper_the_talent_leads_to_buying_copper_none_left_today_and_to_becoming_stronger()
        {
            // Talent 1 at level 0 with 3 points but no copper, so the way shown is for copper.
            TalentFromServer(1, 0, 3, 0);
            OpenTalents();
            try
            {
                Assert.Equal("Might", Social.Text(Talents + "talantInfoTxt/label"));
                Social.Open(Talents + "btnSubmit", "ATTR_GET_MEDIATOR");
                string ways = Social.Window("AttrGetPF");
                Assert.Equal(Social.Str(679, "Copper"), Social.Text(ways + "infoTxt/content2"));
                Assert.Equal("Buy copper", Social.Text(ways + "pathList/0/imageLabel"));

                // A way followed closes the ways. VIP 0 buys no copper: nothing to buy.
                Social.Open(ways + "pathList/0", "BUY_ATTR_MEDIATOR");
                // Following a way closes the ways window, which is why the test opens it again
                // before trying the second way.
                Assert.False(LoggedInGame.IsWindowShown("ATTR_GET_MEDIATOR"));
                string buy = Social.Window("BuyAttrPF");
                // The buy button is hidden and the out-of-count text is shown.
                Assert.False(LoggedInGame.Shown(buy + "btnBuy"));
                Assert.True(LoggedInGame.Shown(buy + "outCountTxt"));
                Social.Close("BUY_ATTR_MEDIATOR");

                Social.Open(Talents + "btnSubmit", "ATTR_GET_MEDIATOR");
                Assert.Equal("Become stronger", Social.Text(ways + "pathList/1/imageLabel"));
                Social.Open(ways + "pathList/1", "BE_STRONG_MEDIATOR");
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Every window the test may have left open is closed, in the reverse of the
                // opening order.
                Social.Close("BE_STRONG_MEDIATOR");
                Social.Close("BUY_ATTR_MEDIATOR");
                Social.Close("ATTR_GET_MEDIATOR");
                Social.Close("ROLE_MEDIATOR");
            }
        }

        [Fact]
        public void Energy_is_bought_for_diamonds_from_the_task_panels_energy_button()
        {
            // No gold and 40 energy to start.
            Items.Values((kValueType.enmValueType_Gold, 0), (kValueType.enmValueType_Energy, 40));
            Social.Open(Social.Window("RoleHeadPF") + "TaskBtn", "TASK_PANEL_MEDIATOR");
            try
            {
                string panel = Social.Window("NewTaskPF");
                Social.Open(panel + "btnEnergy", "BUY_ATTR_MEDIATOR");
                string buy = Social.Window("BuyAttrPF");
                // The price label on the buy button reads 10.
                Assert.Equal("10", Social.Text(buy + "btnBuy/userLabel"));
                // 10 gold covers that price exactly.
                Items.Values((kValueType.enmValueType_Gold, 10));
                Social.Listen("BUY_ENERGY_DO", () => Items.Click(buy + "btnBuy"));
                // Right after the click the button is disabled; the faked answer at 60 energy,
                // with gold back at 0, enables it again.
                Assert.False(GameObject.Find(buy + "btnBuy").GetComponent<UIImageButtonWrapper>().isEnabled);
                Items.Values((kValueType.enmValueType_Gold, 0), (kValueType.enmValueType_Energy, 60));
                Assert.StartsWith("60/", Social.Text(buy + "myAttr11/label"));
                Assert.True(GameObject.Find(buy + "btnBuy").GetComponent<UIImageButtonWrapper>().isEnabled);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("BUY_ATTR_MEDIATOR");
                Social.Close("TASK_PANEL_MEDIATOR");
            }
        }

        [Fact]
        public void A_later_base_info_keeps_the_server_start_time_it_does_not_name_and_takes_one_it_names()
        {
            // Both times are kept so the finally can restore the start time.
            ClientCharBaseInfo own = AppCC.instance.myPlayerController.getRoleData().getCharBase();
            int start = own.serverstarttime, local = own.serverlocaltime;
            try
            {
                // A base info with only the local time set leaves the stored start time as it was.
                Social.Push(new MessageCharDetails { charbase = new ClientCharBaseInfo { serverlocaltime = local } }, 4614);
                Assert.Equal(start, AppCC.instance.myPlayerController.getRoleData().getServerStartTime());
                // A base info that sets the start time (here start - 86400) replaces it.
                Social.Push(new MessageCharDetails { charbase = new ClientCharBaseInfo { serverstarttime = start - 86400 } }, 4614);
                Assert.Equal(start - 86400, AppCC.instance.myPlayerController.getRoleData().getServerStartTime());
            }
            finally
            {
                Social.Push(new MessageCharDetails { charbase = new ClientCharBaseInfo { serverstarttime = start } }, 4614);
            }
        }

        [Fact]
        public void A_later_base_info_adds_a_new_gang_skill_and_changes_a_held_one()
        {
            // Skill 9001 is added at level 2 by one push and raised to 3 by the next, so a later
            // base info both adds to the list and updates an entry already held.
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            try
            {
                ClientCharBaseInfo added = new ClientCharBaseInfo();
                added.gangroleskilllist.Add(new AttrKeyValue { key = 9001, value = 2 });
                Social.Push(new MessageCharDetails { charbase = added }, 4614);
                Assert.Equal(2, role.getGangRoleSkillLv(9001));
                ClientCharBaseInfo changed = new ClientCharBaseInfo();
                changed.gangroleskilllist.Add(new AttrKeyValue { key = 9001, value = 3 });
                Social.Push(new MessageCharDetails { charbase = changed }, 4614);
                Assert.Equal(3, role.getGangRoleSkillLv(9001));
            }
            finally
            {
                // The entry is taken straight out of the held base info so later tests do not see
                // skill 9001.
                role.getCharBase().gangroleskilllist.RemoveAll(kv => kv.key == 9001);
            }
        }

        [Fact]
        public void Another_roles_details_open_from_a_chat_rows_name_and_show_what_the_server_sends()
        {
            // The name menu of chat row 5005 "Erin" is opened, and its item 208 is clicked inside
            // the listen for GET_CHAR_FIGHT_INFO_DO.
            FriendTests.NameMenu(5005, "Erin");
            Social.Listen("GET_CHAR_FIGHT_INFO_DO", () => FriendTests.MenuItem(208));
            com.bridano.v2.copy.MessageCharFightInfoNoti info = new com.bridano.v2.copy.MessageCharFightInfoNoti
            {
                publicinfo = new com.bridano.v2.character.ClientCharPublicInfo { charid = 5005, name = "Erin", career = 1 },
                weapon = new com.bridano.v2.item.ClientWeapon { uniqueid = "erin-w", weaponid = 20001 },
            };
            // The level 12 travels in vValue under the level key; the details show it as string
            // 873 filled with 12.
            info.publicinfo.vValue.Add(new AttrKeyValue { key = (int)kValueType.enmValueType_Level, value = 12 });
            Social.Push(info, 4961);
            LoggedInGame.Until("the role's details", () => LoggedInGame.IsWindowShown("ROLE_CHECK_MEDIATOR"));
            try
            {
                string check = Social.Window("CheckRolePF");
                Assert.Equal("Erin", Social.Text(check + "charWrapper/nameTxt/content"));
                Assert.Equal(Social.Str(873, 12), Social.Text(check + "charWrapper/nameTxt/label"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("ROLE_CHECK_MEDIATOR");
                // The chat window behind the name menu is closed as well.
                Social.Close("CHAT_MEDIATOR");
            }
        }

        [Fact]
        public void A_level_up_in_the_city_shows_the_level_up_window_which_closes_on_a_tap()
        {
            // The level starts at 1, so raising it to 2 counts as a level up.
            Items.Values((kValueType.enmValueType_Level, 1));
            try
            {
                Items.Values((kValueType.enmValueType_Level, 2));
                LoggedInGame.Until("the level up", () => LoggedInGame.IsWindowShown("LEVEL_UP_MEDIATOR"));
                string window = Social.Window("LevelUpPF");
                // The head shows the old level 1 through string 873, and the label is string 291
                // filled with the role's name and the new level 2.
                Assert.Equal(Social.Str(873, 1), Social.Text(window + "headInfoTxt/content"));
                Assert.Equal(Social.Str(291, LoggedInGame.RoleName, 2), Social.Text(window + "label"));
                Items.Click(window + "clickMask");
                Assert.False(LoggedInGame.IsWindowShown("LEVEL_UP_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Level 1 is put back, and the level-up window is closed in case the tap did not
                // close it.
                Items.Values((kValueType.enmValueType_Level, 1));
                Social.Close("LEVEL_UP_MEDIATOR");
            }
        }
    }
}
