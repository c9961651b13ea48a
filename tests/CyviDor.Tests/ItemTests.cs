/*
 * Helpers and xUnit tests drive the logged-in game client through its bag, weapon, stone,
 * decoration, avatar, magic and pet windows. The static Items class builds the server's messages
 * (item lists, role values, weapon lists) and pushes each through Social.Push with its message id;
 * it also clicks a UI path only after checking the path is shown, and turns a Transform into that
 * kind of path. Every test class is in the "loggedin" collection, so they all share one
 * LoggedInGame fixture: items, role values and buffs pushed by one test stay for the next. Most
 * tests push the server's data, open a window, click, wait with LoggedInGame.Until for the
 * client's reaction, then assert that EngineHost.Exceptions is empty. Windows are closed in
 * finally blocks, and several tests write back the gold, VIP level or buffs they changed, so the
 * next test starts from a known state.
 */
using System.Collections.Generic;
using com.bridano.v2.buff;
using com.bridano.v2.enm;
using com.bridano.v2.host;
using com.bridano.v2.item;
using com.bridano.v2.shop;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>What the item, equipment, pet, skill and role tests share: the items a real server would send, the
    /// role's values it would change, and reading the windows.</summary>
    internal static class Items
    {
        /// <summary>
        /// Path prefix of the main screen's button container; the weapon, stone, decorate and pet
        /// buttons are reached as Items.Main plus the button's name.
        /// </summary>
        public const string Main = Social.Main + "btnContainer/";

        /// <summary>The server's item list (5378): each item at its package, with the count given.</summary>
        public static void Send(int pack, params (string uid, int id, int count)[] items)
        {
            // All items go into one message, so one push delivers the whole list; e.g. Send(1,
            // ("bag-1", 1001, 3)) gives one ClientItem with item_id "bag-1", base_id 1001, count 3
            // and pack_type 1.
            MessageSendItems message = new MessageSendItems();
            foreach ((string uid, int id, int count) in items)
                message.items.Add(new ClientItem { item_id = uid, base_id = id, count = count, positon = new ItemPos { pack_type = pack } });
            // The item list is pushed as message 5378; the pet helper and the stone and decoration
            // tests use the same id with other pack types.
            Social.Push(message, 5378);
        }

        /// <summary>The server's change of the role's values (4352).</summary>
        public static void Values(params (kValueType type, int value)[] values)
        {
            // Each (type, value) pair becomes one ClientAttrChange, with the enum cast to the int
            // attrtype the message carries.
            MessageAttrChange message = new MessageAttrChange();
            foreach ((kValueType type, int value) in values)
                message.values.Add(new ClientAttrChange { attrtype = (int)type, value = value });
            Social.Push(message, 4352);
        }

        /// <summary>The server's weapon list (5457): each weapon with its state (1: equipped) and one buff.</summary>
        public static void Weapons(params (string uid, int id, int status)[] weapons)
        {
            MessageWeaponInfoNoti message = new MessageWeaponInfoNoti();
            foreach ((string uid, int id, int status) in weapons)
            {
                // Every weapon built here carries buff id 1, whatever its id or status.
                ClientWeapon weapon = new ClientWeapon { uniqueid = uid, weaponid = id, status = status };
                weapon.buffs.Add(1);
                message.weapons.Add(weapon);
            }
            Social.Push(message, 5457);
        }

        /// <summary>
        /// Fails with the path as its message when the element is not shown, so a missing button is
        /// named rather than the click going nowhere.
        /// </summary>
        public static void Click(string path)
        {
            Assert.True(LoggedInGame.Shown(path), path);
            // The click goes through the game's input command, as "click " followed by the path.
            LoggedInGame.Input("click " + path);
        }

        public static string PathOf(Transform t)
        {
            // Recursive walk up the parents, joining names with "/"; the root adds no leading
            // slash, so UIRoot > Camera > slot gives "UIRoot/Camera/slot", the form Click and
            // Social.Text take.
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        /// <summary>The guide prompt's text once it shows the text, then the prompt closed as a tap on its mask closes it.</summary>
        public static void Prompted(string text)
        {
            // The text is checked first and the mask tapped after, so the prompt is read while it
            // still shows and is gone before the next step.
            Social.Prompted(text);
            LoggedInGame.Input("click " + LoggedInGame.Prompt + "/clickableMask");
        }
    }

    /// <summary>The bag: its list from the server's items, an item's details, using an item, the package sizes.</summary>
    [Collection("loggedin")]
    public class BagTests
    {
        /// <summary>
        /// Root path of the opened bag window under the center layer; slot, name and button paths
        /// below are built on it.
        /// </summary>
        private const string Bag = Social.Center + "bagPF(Clone)/";

        /// <summary>
        /// The parameter only makes xUnit hand over the collection's shared fixture; nothing is
        /// kept from it.
        /// </summary>
        public BagTests(LoggedInGame game) { }

        /// <summary>The path of the bag's slot that shows the item.</summary>
        private static string Slot(int item)
        {
            // Asks the live BagView for the slot of the item's base id, then turns its transform
            // into a path; e.g. Slot(1001) + "/labelTxt" reads that slot's count.
            return Items.PathOf(Object.FindObjectOfType<BagView>().getBagItemByItemID(item).transform);
        }

        [Fact]
        public void The_bag_lists_the_servers_items_shows_the_first_and_uses_it()
        {
            // The two items are pushed before the bag opens, so the bag builds its list from them:
            // 1001 with count 3 and 1003 with count 5, both in package 1.
            Items.Send(1, ("bag-1", 1001, 3), ("bag-2", 1003, 5));
            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            try
            {
                // Slots follow the item ids; the first (the lowest id) is selected and its details shown.
                Assert.Equal("3", Social.Text(Slot(1001) + "/labelTxt"));
                Assert.Equal("5", Social.Text(Slot(1003) + "/labelTxt"));
                Assert.Equal("Healing Potion", Social.Text(Bag + "nameTxt/labelTxt"));
                Assert.Equal("3", Social.Text(Bag + "myItemTxt/content"));
                // Before any use, the ui controller still reports a new can-use item.
                Assert.True(AppCC.instance.uiController.hasNewCanUseItem());

                // Used: the server takes it (its new can-use mark goes) and sends the new count.
                Items.Click(Bag + "btnUse");
                // The use button hides at once on the click, before any answer from the server.
                Assert.False(LoggedInGame.Shown(Bag + "btnUse"));
                // The can-use mark clears only once the server has taken the use, so the loop
                // waits for that before sending the new count.
                LoggedInGame.Until("the server's acknowledgement", () => !AppCC.instance.uiController.hasNewCanUseItem());
                // The server's new count for the same uid "bag-1": 3 less the one used gives 2.
                Items.Send(1, ("bag-1", 1001, 2));
                // The slot refreshes from the pushed list, so this waits until its label reads "2"
                // before the details are checked.
                LoggedInGame.Until("the used potion", () => Social.Text(Slot(1001) + "/labelTxt") == "2");
                Assert.Equal("2", Social.Text(Bag + "myItemTxt/content"));

                // A ticket cannot be used: no use button.
                Items.Click(Slot(1003));
                Assert.Equal("Draw Ticket", Social.Text(Bag + "nameTxt/labelTxt"));
                Assert.False(LoggedInGame.Shown(Bag + "btnUse"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Closed in finally so a failed assertion does not leave the bag open for the next
                // test in the shared collection.
                Social.Close("BAG_MEDIATOR");
            }
        }

        [Fact]
        public void A_buff_item_is_used_while_the_vip_level_has_room_and_asks_before_replacing_a_buff_of_its_kind()
        {
            // One Strength Elixir (1002), count 3, in package 1.
            Items.Send(1, ("bag-3", 1002, 3));
            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            try
            {
                Items.Click(Slot(1002));
                Assert.Equal("Strength Elixir", Social.Text(Bag + "nameTxt/labelTxt"));

                // No buff yet (VIP 0 holds one): the item is used and, once the server took it, its buff is named.
                Items.Click(Bag + "btnUse");
                // With no buff held, the use goes straight through and only the prompt with the
                // buff's name shows.
                Items.Prompted(Social.Str(631, "Sea breeze"));

                // The server's buff of the same kind is on: the client asks first and uses the item on OK.
                MessageBuffInfoNoti buffs = new MessageBuffInfoNoti();
                // Buff id 1 is the one the elixir gives, so the next use asks before replacing it.
                buffs.vbuffinfo.Add(new ClientBuffInfo { buffid = 1, cdendtime = 0 });
                // Message 8449 is the server's buff list; the message object is kept and changed
                // further down.
                Social.Push(buffs, 8449);
                Items.Click(Bag + "btnUse");
                // The confirm dialog of the prompt layer; its content names the buff being
                // replaced.
                const string Confirm = "UIRoot/Camera/staticLayer/Prompt/PromptPF(Clone)/confirm/container/";
                Assert.Contains(Social.Str(611, "Attack up for a while", "Attack up for a while"), Social.Text(Confirm + "content"));
                // OK on the confirm goes on with the use, and the same named prompt as the first
                // use follows.
                Items.Click(Confirm + "ok");
                Items.Prompted(Social.Str(631, "Sea breeze"));

                // Another kind of buff fills the one place: the item is not used.
                Social.Push(new MessageBuffDelNoti { buffid = 1 }, 8451);
                // The same message object is pushed again with its one entry changed to buff id 2.
                buffs.vbuffinfo[0].buffid = 2;
                Social.Push(buffs, 8449);
                Items.Click(Bag + "btnUse");
                // A different kind of buff fills the place, so the use is refused with prompt
                // string 630 instead of a confirm.
                Items.Prompted(Social.Str(630));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Buff 2 is removed even when the test fails, so later tests begin with no buff on
                // the role.
                Social.Push(new MessageBuffDelNoti { buffid = 2 }, 8451);
                Social.Close("BAG_MEDIATOR");
            }
        }

        [Fact]
        public void A_chests_drops_show_and_a_drop_opens_its_item_details_and_the_server_sets_the_package_sizes()
        {
            // One Small Chest (1006) in package 1, the item whose drops are checked.
            Items.Send(1, ("bag-4", 1006, 1));
            MessagePackageBase sizes = new MessagePackageBase();
            // Package type 1 with capacity 60, pushed as message 5387.
            sizes.packs.Add(new PackageBaseInfo { packtype = 1, capacity = 60 });
            Social.Push(sizes, 5387);
            PackageVolomeVO main = AppCC.instance.itemController.getPackBagVolome(kPackageType.kPackageType_MainPack);
            // The pushed capacity becomes the main pack's open count: 60.
            Assert.Equal(60, main.openCount);
            // The used count matches however many items the main pack holds at this point, which
            // depends on what earlier tests in the collection pushed.
            Assert.Equal(AppCC.instance.itemController.getPackageItemList(kPackageType.kPackageType_MainPack).Count, main.useCount);

            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            try
            {
                Items.Click(Slot(1006));
                Assert.Equal("Small Chest", Social.Text(Bag + "nameTxt/labelTxt"));
                // The first drop cell of the chest shows the count 2.
                Assert.Equal("2", Social.Text(Bag + "awardList/0/labelTxt"));

                Items.Click(Bag + "awardList/0");
                // Clicking a drop opens the details popup, which appears later, so its window path
                // is looked up only once it exists.
                LoggedInGame.Until("the item details", () => Social.Window("ItemDetailsPF") != null);
                string details = Social.Window("ItemDetailsPF");
                // The drop at index 0 is the Healing Potion, with its description below.
                Assert.Contains("Healing Potion", Social.Text(details + "ItemHookWrapper/labelTxt"));
                Assert.Equal("Restores health.", Social.Text(details + "ItemHookWrapper/Txt"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // The details popup is hidden before the bag closes, so it is not left over for
                // later tests.
                AppCC.instance.popUpController.hidePopInfo();
                Social.Close("BAG_MEDIATOR");
            }
        }
    }

    /// <summary>Weapons: equipping one from the weapon bag, strengthening it, the weapon draw and the gamble.</summary>
    [Collection("loggedin")]
    public class WeaponTests
    {
        /// <summary>
        /// Root path of the opened weapon window under the center layer.
        /// </summary>
        private const string Weapon = Social.Center + "WeaponPF(Clone)/";

        public WeaponTests(LoggedInGame game) { }

        [Fact]
        public void A_weapon_from_the_bag_is_equipped_from_its_tips_and_shown_once_the_server_equips_it()
        {
            // wp-1 (20001, Iron Bow) is pushed equipped (status 1) and wp-2 (20002, Steel Bow)
            // unequipped.
            Items.Weapons(("wp-1", 20001, 1), ("wp-2", 20002, 0));
            Social.Open(Items.Main + "weapon", "WEAPON_MEDIATOR");
            try
            {
                // The details panel shows the equipped weapon, so it names the Iron Bow.
                Assert.Contains("Iron Bow", Social.Text(Weapon + "detailsWrapper/weaponHookTxt/content"));
                Items.Click(Weapon + "btnBag");
                // The first bag cell is the unequipped Steel Bow; its tips compare it with the
                // equipped Iron Bow.
                Social.Open(Weapon + "MyGrid/line(Clone)/bagList/0", "WEAPON_TIPS_MEDIATOR");
                string tips = Social.Window("WeaponTipsPF") + "weaponWrapper/";
                Assert.Contains("Steel Bow", Social.Text(tips + "compareTips/hookWrapper/labelTxt"));
                Assert.Contains("Iron Bow", Social.Text(tips + "equipTips/hookWrapper/labelTxt"));

                // Equip closes the tips but does not change the shown weapon until the server's
                // new list arrives.
                Items.Click(tips + "compareTips/btnEquip");
                LoggedInGame.Until("the tips closing", () => !LoggedInGame.IsWindowShown("WEAPON_TIPS_MEDIATOR"));
                // The server's answer swaps the two statuses: wp-1 off, wp-2 on.
                Items.Weapons(("wp-1", 20001, 0), ("wp-2", 20002, 1));
                LoggedInGame.Until("the equipped weapon", () => Social.Text(Weapon + "detailsWrapper/weaponHookTxt/content").Contains("Steel Bow"));
                // The role's weapon id follows the server's list: 20002 once wp-2 is equipped.
                Assert.Equal(20002, AppCC.instance.myPlayerController.getRoleData().weaponid);
                // The first unequipped weapon's button now carries wp-1's uid as its parameter.
                Assert.Equal("wp-1", Object.FindObjectOfType<WeaponView>().getFirstUnEquipWeapon().GetComponent<ButtonHookWrapper>().getParam());
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("WEAPON_MEDIATOR");
            }
        }

        /// <summary>Closing the window from the enhance panel plays the scene's enhance leave trigger (here a point of the
        /// test's own, as the level has none), not the refine panel's.</summary>
        [Fact]
        public void Closing_the_window_from_the_enhance_panel_plays_the_enhance_leave_trigger()
        {
            Items.Weapons(("wp-1", 20001, 1), ("wp-2", 20002, 0));
            Social.Open(Items.Main + "weapon", "WEAPON_MEDIATOR");
            WeaponScene scene = Object.FindObjectOfType<WeaponScene>();
            // Two trigger points on fresh GameObjects are set into the scene so their counts can
            // be read after the close.
            SceneTriggerPoint enhance = new GameObject("enhanceLeave").AddComponent<SceneTriggerPoint>();
            SceneTriggerPoint advance = new GameObject("advanceLeave").AddComponent<SceneTriggerPoint>();
            scene.enhanceLeaveTrigger = enhance;
            scene.advanceLeaveTrigger = advance;
            try
            {
                // The enhance panel has to be up before the close, since the leave trigger played
                // depends on the panel the window is closed from.
                Items.Click(Weapon + "btnEnhance");
                LoggedInGame.Until("the enhance panel", () => LoggedInGame.Shown(Weapon + "enhanceWrapper/btnSubmit"));
                Items.Click(Weapon + "btnClose");
                LoggedInGame.Until("closing the window", () => !LoggedInGame.IsWindowShown("WEAPON_MEDIATOR"));
                // Compared as one tuple: the enhance point played once and the advance point
                // never.
                Assert.Equal((1, 0), (enhance.getTriggerCount(), advance.getTriggerCount()));
            }
            finally
            {
                // The scene's fields are cleared and both objects destroyed, so the weapon scene
                // holds no point of this test afterwards.
                scene.enhanceLeaveTrigger = null;
                scene.advanceLeaveTrigger = null;
                Object.Destroy(enhance.gameObject);
                Object.Destroy(advance.gameObject);
                Social.Close("WEAPON_MEDIATOR");
            }
        }

        /// <summary>The become-stronger window's weapon section (what its weapon toggle fills) lists the career's weapons by
        /// quality, the best first: the Steel Bow (quality 3) before the Iron Bow (quality 2).</summary>
        [Fact]
        public void The_become_stronger_weapon_list_puts_the_best_quality_first()
        {
            // Opens the become-stronger window directly through Play, with no button clicked.
            Play.Show(WindowMediatorNameDefine.BE_STRONG_MEDIATOR);
            try
            {
                WeaponStrongWrapper weapons = Object.FindObjectOfType<BeStrongView>().m_weaponWrapper;
                // Reset then setList fill the weapon section as its toggle would, so the grid
                // holds the career's weapons.
                weapons.reset();
                weapons.setList();
                // Only the first line of the grid is read; its first two cells give the order.
                Transform line = weapons.m_MyGrid.transform.Find("line(Clone)");
                ButtonHookWrapper first = line.Find("bagList/0").GetComponent<ButtonHookWrapper>();
                ButtonHookWrapper second = line.Find("bagList/1").GetComponent<ButtonHookWrapper>();
                // Each cell's label parameter is the weapon id: 20002 (quality 3) must come before
                // 20001 (quality 2).
                Assert.Equal((20002, 20001), ((int)first.m_labelTxt.getParam(), (int)second.m_labelTxt.getParam()));
            }
            finally
            {
                Social.Close("BE_STRONG_MEDIATOR");
            }
        }

        /// <summary>The server's worn weapon at its enhance level, with the refine attributes given (key, value).</summary>
        private static void Enhanced(int level, params (int key, int value)[] refine)
        {
            MessageWeaponInfoNoti message = new MessageWeaponInfoNoti();
            // Always wp-1 as weapon 20001, equipped (status 1), at the given enhance level, with
            // buff 1 as in Items.Weapons.
            ClientWeapon weapon = new ClientWeapon { uniqueid = "wp-1", weaponid = 20001, status = 1, enhance = level };
            weapon.buffs.Add(1);
            foreach ((int key, int value) in refine)
                weapon.refine_attr.Add(new com.bridano.v2.character.AttrKeyValue { key = key, value = value });
            message.weapons.Add(weapon);
            Social.Push(message, 5457);
        }

        /// <summary>Strengthening the equipped weapon: its panel shows the weapon's level and the next, and the level's cost (its
        /// enhance row: consume row 2 a hundred times); the role has it, so the submit sends ENHANCE_WEAPON_DO. Each of the
        /// server's answers plays the level-up effect and then shows the new level, its next and its cost.</summary>
        [Fact]
        public void The_enhance_panel_shows_the_next_level_and_its_cost_and_strengthens_the_weapon()
        {
            // This count is written back as the gold value in finally, after the test has set gold
            // to 100000.
            int had = ConsumeUtility.getMyCountBy(8);
            Items.Weapons(("wp-1", 20001, 1), ("wp-2", 20002, 0));
            // Gold is set high enough that the cost of both enhance steps is covered.
            Items.Values((kValueType.enmValueType_Gold, 100000));
            Social.Open(Items.Main + "weapon", "WEAPON_MEDIATOR");
            try
            {
                string enhance = Weapon + "enhanceWrapper/";
                Items.Click(Weapon + "btnEnhance");
                LoggedInGame.Until("the enhance panel", () => LoggedInGame.Shown(enhance + "btnSubmit"));
                // At level 0 the panel shows "+0" and the next "+1", with a cost of 10000.
                Assert.Equal("+0", Social.Text(enhance + "NameTxt/content"));
                Assert.Equal("+1", Social.Text(enhance + "NameTxt/content2"));
                Assert.Contains("10000/", Social.Text(enhance + "HeadList/0/Txt"));
                // Two enhance rounds; each one sends the request, pushes the server's weapon at
                // the new level and waits for the panel.
                for (int level = 1; level <= 2; level++)
                {
                    // The ENHANCE_WEAPON_DO event caught around the submit click must carry 0 as
                    // its payload.
                    Assert.Equal(0, Social.Listen("ENHANCE_WEAPON_DO", () => Items.Click(enhance + "btnSubmit")));
                    Enhanced(level);
                    // The wait needs both the new level and the submit enabled again, since the
                    // level-up effect plays before the panel refreshes.
                    LoggedInGame.Until("the weapon at +" + level, () => Social.Text(enhance + "NameTxt/content") == "+" + level
                        && GameObject.Find(enhance + "btnSubmit").GetComponent<UIImageButtonWrapper>().isEnabled);
                    Assert.Equal("+" + (level + 1), Social.Text(enhance + "NameTxt/content2"));
                    // The cost grows with the level: after level 1 it reads "20000/", after level
                    // 2 "30000/".
                    Assert.Contains((level + 1) * 10000 + "/", Social.Text(enhance + "HeadList/0/Txt"));
                }
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("WEAPON_MEDIATOR");
                // Runs after the window closes, so the changed gold does not stay for later tests.
                Items.Values((kValueType.enmValueType_Gold, had));
            }
        }

        /// <summary>Refining the worn weapon: the panel lists its refine attributes (its refine template's level 0 rows); an
        /// attribute with no stone of its own in the bag has nothing to refine with, and its submit stays off; with one,
        /// the submit sends the refine, and the server's answer (the weapon at its new value, the stone gone: sent ahead of
        /// the stand-in's acknowledgement) shows once the acknowledgement's effect has played.</summary>
        [Fact]
        public void The_refine_panel_lists_the_worn_weapons_refine_attributes_and_refines_one_with_its_stone()
        {
            // The worn weapon at level 0 with refine attributes 1 and 2 both at 0, pushed before
            // the window opens.
            Enhanced(0, (1, 0), (2, 0));
            Social.Open(Items.Main + "weapon", "WEAPON_MEDIATOR");
            string foster = Weapon + "fosterWrapper/";
            try
            {
                Items.Click(Weapon + "btnRank");
                LoggedInGame.Until("the refine panel", () => LoggedInGame.Shown(foster + "attriList/1/btnFoster"));
                // The two attribute rows must read Attack 0 and Defence 0, checked as one array.
                Assert.Equal(new[] { "Attack", "0", "Defence", "0" }, new[] { Social.Text(foster + "attriList/0/attrTxt/label"),
                    Social.Text(foster + "attriList/0/attrTxt/content"), Social.Text(foster + "attriList/1/attrTxt/label"), Social.Text(foster + "attriList/1/attrTxt/content") });

                // The Defence row has no stone of its own in the bag, so its notice is string 1952
                // and submit stays disabled.
                Items.Click(foster + "attriList/1/btnFoster");
                Assert.Equal(Social.Str(1952), Social.Text(foster + "noticeTxt/label"));
                Assert.False(GameObject.Find(foster + "btnSubmit").GetComponent<UIImageButtonWrapper>().isEnabled);

                // Stone 1501 (uid rs-1) is pushed into package 1 before the Attack row is picked,
                // so that row has something to refine with.
                Items.Send(1, ("rs-1", 1501, 1));
                Items.Click(foster + "attriList/0/btnFoster");
                // The stone's cell shows the refine range "10-20".
                Assert.Equal("10-20", Social.Text(foster + "grid/item(Clone)/userLabel"));
                // The server's answer comes ahead of its acknowledgement, which the stand-in sends at once.
                Enhanced(0, (1, 15), (2, 0));
                // The stone's removal (message 5379) is pushed before the submit, together with
                // the weapon at Attack 15.
                MessageDeleteItem gone = new MessageDeleteItem();
                gone.item_ids.Add("rs-1");
                Social.Push(gone, 5379);
                // The caught REFINE_WEAPON_DO payload is the request itself, cast to read its
                // fields.
                MessageWeaponRefineReq sent = (MessageWeaponRefineReq)Social.Listen("REFINE_WEAPON_DO", () => Items.Click(foster + "btnSubmit"));
                // The panel's one request, which its refresh after the answer clears of the spent stone's id.
                Assert.Equal(("wp-1", 0, RefineShitVO.SHIT_ITEM), (sent.uniqueid, sent.attr_index, sent.refine_type));
                // The new value shows only after the acknowledgement's effect, so the test waits
                // for "15" and then reads the gain "+15".
                LoggedInGame.Until("the refined attack", () => Social.Text(foster + "attriList/0/attrTxt/content") == "15");
                Assert.Equal("+15", Social.Text(foster + "attrPB/label1"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("WEAPON_MEDIATOR");
            }
        }

        /// <summary>The draw, as the game reaches it: the bag's draw ticket, its first way to get more.</summary>
        private static string OpenDraw()
        {
            // OpenDraw pushes the draw ticket (1003, count 5), opens the bag, selects the ticket
            // and follows its first way, "Weapon draw"; callers close both the draw and the bag
            // windows.
            Items.Send(1, ("bag-2", 1003, 5));
            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            Items.Click(Items.PathOf(Object.FindObjectOfType<BagView>().getBagItemByItemID(1003).transform));
            Assert.Equal("Weapon draw", Social.Text(Bag + "pathList/0/imageLabel"));
            Social.Open(Bag + "pathList/0", "WEAPON_DRAW_MEDIATOR");
            MessageWeaponDrawInfoNoti info = new MessageWeaponDrawInfoNoti();
            // Draw info for types 3 and 4, each with cdlong -1, pushed as message 5473 once the
            // draw window is open.
            info.infos.Add(new ClientWeaponDrawInfo { type = 3, cdlong = -1 });
            info.infos.Add(new ClientWeaponDrawInfo { type = 4, cdlong = -1 });
            Social.Push(info, 5473);
            return Social.Window("WeaponDrawPF");
        }

        /// <summary>
        /// A const can be declared after the methods that use it; OpenDraw and the gamble test both
        /// read it.
        /// </summary>
        private const string Bag = Social.Center + "bagPF(Clone)/";

        [Fact]
        public void The_weapon_draw_opens_from_the_draw_ticket_spends_one_and_shows_the_servers_weapons()
        {
            string draw = OpenDraw();
            try
            {
                Assert.True(LoggedInGame.Shown(draw + "btnStart"));
                Items.Click(draw + "btnStart");
                // Drop award of system 128 listing weapons 20001, 20002, 20001, one each.
                MessageAwardDropNoti award = new MessageAwardDropNoti { system = 128 };
                foreach (int weapon in new[] { 20001, 20002, 20001 })
                    award.awards.Add(new com.bridano.v2.character.AttrKeyValue { key = weapon, value = 1 });
                Social.Push(award, 5393);
                // The server's ticket count after the draw: 5 less the one spent gives 4.
                Items.Send(1, ("bag-2", 1003, 4));
                // The count label updates once the reels stop, so the test waits for "4".
                LoggedInGame.Until("the reels stopping", () => Social.Text(draw + "itemCountTxt/content2") == "4");
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("WEAPON_DRAW_MEDIATOR");
                Social.Close("BAG_MEDIATOR");
            }
        }

        [Fact]
        public void A_full_weapon_bag_draws_nothing()
        {
            string draw = OpenDraw();
            // Filler weapons bring the weapon count up to the first value of const config 34, so
            // the bag has no room; a negative room adds none.
            int room = ConfigDataManagerCenter.getConstConfig(34).getFirstIntValue() - AppCC.instance.itemController.getALLWeaponList().Count;
            List<(string, int, int)> weapons = new List<(string, int, int)>();
            for (int i = 0; i < room; i++)
                weapons.Add(("full-" + i, 20001, 0));
            Items.Weapons(weapons.ToArray());
            try
            {
                Items.Click(draw + "btnStart");
                Items.Prompted(Social.Str(817));
                // Nothing was drawn, so the ticket count stays at 5.
                Assert.Equal("5", Social.Text(draw + "itemCountTxt/content2"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // The fillers are deleted by uid (5458) even if the test fails, so later tests see
                // the earlier weapon count.
                MessageWeaponDelNoti gone = new MessageWeaponDelNoti();
                foreach ((string uid, int, int) weapon in weapons)
                    gone.uniqueid.Add(weapon.uid);
                Social.Push(gone, 5458);
                Social.Close("WEAPON_DRAW_MEDIATOR");
                Social.Close("BAG_MEDIATOR");
            }
        }

        [Fact]
        public void The_weapon_gamble_opens_from_the_draw_tickets_second_way_with_its_costs_and_a_direct_draw_needs_its_price()
        {
            int had = ConsumeUtility.getMyCountBy(8);
            Items.Send(1, ("bag-2", 1003, 5));
            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            try
            {
                Items.Click(Items.PathOf(Object.FindObjectOfType<BagView>().getBagItemByItemID(1003).transform));
                // The ticket's second way to get more is the weapon gamble.
                Assert.Equal("Weapon gamble", Social.Text(Bag + "pathList/1/imageLabel"));
                Social.Open(Bag + "pathList/1", "WEAPON_GAMBLE_MEDIATOR");
                string gamble = Social.Window("WeaponGamblePF");
                // Each tier costs ten secret-art points; the role has none.
                Assert.Equal("10", Social.Text(gamble + "gambleNeedTxtList/0/label"));
                Assert.Equal("0", Social.Text(gamble + "attr13Txt/label"));
                // With no points the direct draw is refused with prompt string 243.
                Items.Click(gamble + "btnDirect4");
                Items.Prompted(Social.Str(243));
                // VIP 1 buys skill points once a day: the buy window tells how many a buy gives and its price, 10 diamonds,
                // and its buy goes to the server.
                Play.Value(kValueType.enmValueType_VipLevel, 1);
                Items.Values((kValueType.enmValueType_Gold, 10));
                Social.Open(gamble + "btnBuyAttr13", "BUY_ATTR_MEDIATOR");
                string buy = Social.Window("BuyAttrPF");
                // The buy window's text is string 658 with 10 filled in, and its button shows the
                // price "10".
                Assert.Equal(Social.Str(658, 10), Social.Text(buy + "attrnameTxt"));
                Assert.Equal("10", Social.Text(buy + "btnBuy/userLabel"));
                // The caught BUY_ATTRI_END payload is the value type bought: the secret-art
                // points.
                Assert.Equal(kValueType.enmValueType_Aoyi, Social.Listen("BUY_ATTRI_END", () => Items.Click(buy + "btnBuy")));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // VIP back to 0, gold written back and the day limit refreshed, so the one buy a
                // day is not spent for later tests.
                Play.Value(kValueType.enmValueType_VipLevel, 0);
                Items.Values((kValueType.enmValueType_Gold, had));
                AppCC.instance.myPlayerController.refreshDayLimit();
                Social.Close("BUY_ATTR_MEDIATOR");
                Social.Close("WEAPON_GAMBLE_MEDIATOR");
                Social.Close("BAG_MEDIATOR");
            }
        }
    }

    /// <summary>Stones: composing a better stone from the stone bag.</summary>
    [Collection("loggedin")]
    public class StoneTests
    {
        public StoneTests(LoggedInGame game) { }

        [Fact]
        public void Three_stones_and_copper_compose_a_better_stone_and_without_copper_the_tips_only_set_the_stone()
        {
            // Four stones 1101 (uid st-1) in package 10, and copper set to 0 so the compose is out
            // of reach at first.
            Items.Send(10, ("st-1", 1101, 4));
            Items.Values((kValueType.enmValueType_Coin, 0));
            Social.Open(Items.Main + "stone", "STONE_MEDIATOR");
            try
            {
                // Without the copper the tips offer only to set the stone.
                string stones = Social.Window("StonePF");
                Social.Open(stones + "myGrid/line(Clone)/bagList/0", "STONE_WINDOW_MEDIATOR");
                string window = Social.Window("StoneWindowPF");
                // Only the set button shows; the compose button (btnList/1) is hidden without
                // copper.
                Assert.True(LoggedInGame.Shown(window + "stoneWrapper/compareTips/btnOne"));
                Assert.False(LoggedInGame.Shown(window + "stoneWrapper/compareTips/btnList/1"));
                Social.Close("STONE_WINDOW_MEDIATOR");

                // 150 copper covers the compose price of 100 read below.
                Items.Values((kValueType.enmValueType_Coin, 150));
                Social.Open(stones + "myGrid/line(Clone)/bagList/0", "STONE_WINDOW_MEDIATOR");
                Items.Click(window + "stoneWrapper/compareTips/btnList/1");
                Assert.Equal("100", Social.Text(window + "composeWrapper/btnCompose/userLabel"));
                // The compose target shows one resulting stone.
                Assert.Equal("1", Social.Text(window + "composeWrapper/hookRight/labelTxt"));
                Items.Click(window + "composeWrapper/btnCompose");
                LoggedInGame.Until("the window closing", () => !LoggedInGame.IsWindowShown("STONE_WINDOW_MEDIATOR"));
                // The server's new bag: st-1 down to 1 (4 less 3) and a new st-2 of 1102 with
                // count 1.
                Items.Send(10, ("st-1", 1101, 1), ("st-2", 1102, 1));
                // The stone list refreshes from the push, so the test waits for the second cell's
                // count before reading the first.
                LoggedInGame.Until("the new stone", () => Social.Text(stones + "myGrid/line(Clone)/bagList/1/countTxt") == "1");
                Assert.Equal("1", Social.Text(stones + "myGrid/line(Clone)/bagList/0/countTxt"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("STONE_MEDIATOR");
            }
        }

        [Fact]
        public void The_compose_window_opens_from_the_small_maps_compose_button()
        {
            // Only checks the window opens and closes from the small map with no engine exception.
            Social.Open(Social.Map + "compose", "COMPOSE_MEDIATOR");
            Social.Close("COMPOSE_MEDIATOR");
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    /// <summary>Decorations and avatars: equipping a decoration from the decoration bag, changing the avatar, buying one.</summary>
    [Collection("loggedin")]
    public class DecorateTests
    {
        public DecorateTests(LoggedInGame game) { }

        /// <summary>The avatar list's row of the item.</summary>
        private static GameObject AvatarRow(string avatar, int item)
        {
            // Picks the row whose AvatarVO item id matches; if none matches, Array.Find gives null
            // and reading gameObject throws, failing the test.
            return System.Array.Find(GameObject.Find(avatar + "MyGrid").GetComponentsInChildren<AvatarBuyItemWrapper>(), row => ((AvatarVO)row.getParam()).itemID == item).gameObject;
        }

        [Fact]
        public void A_decoration_is_equipped_from_its_tips_into_its_slot_and_one_whose_slot_is_locked_cannot_be()
        {
            // Ring 1201 (dc-1) and crown 1203 (dc-3) in package 9; the crown is listed first.
            Items.Send(9, ("dc-1", 1201, 1), ("dc-3", 1203, 1));
            Social.Open(Items.Main + "decorate", "DECORATE_MEDIATOR");
            string decorate = Social.Window("DecoratePF");
            try
            {
                // The crown's slot (5) opens at level 30: its tips offer no buttons, only the level it needs.
                Social.Open(decorate + "MyGrid/line(Clone)/bagList/0", "DECORATE_TIPS_MEDIATOR");
                string tips = Social.Window("DecorateTipsPF") + "compareTips/";
                Assert.Contains("Pearl Crown", Social.Text(tips + "hookWrapper/labelTxt"));
                Assert.False(LoggedInGame.Shown(tips + "btnLayout"));
                // The error text is string 1921 with the needed level 30.
                Assert.Equal(Social.Str(1921, 30), Social.Text(tips + "errorTxt"));
                Social.Close("DECORATE_TIPS_MEDIATOR");

                Social.Open(decorate + "MyGrid/line(Clone)/bagList/1", "DECORATE_TIPS_MEDIATOR");
                Assert.Contains("Jade Ring", Social.Text(tips + "hookWrapper/labelTxt"));
                // The first tips button equips the ring; the tips close and the server's state is
                // awaited.
                Items.Click(tips + "btnList/0");
                LoggedInGame.Until("the tips closing", () => !LoggedInGame.IsWindowShown("DECORATE_TIPS_MEDIATOR"));
                // The role's decoration slot 0 must hold dc-1 before the equip list is read.
                LoggedInGame.Until("the equipped ring", () => AppCC.instance.myPlayerController.getRoleData().getEquipDecorateUID(0) == "dc-1");
                Assert.Contains("Jade Ring", Social.Text(decorate + "equipList/0/labelTxt"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("DECORATE_MEDIATOR");
            }
        }

        [Fact]
        public void The_decorations_not_worn_are_sold_by_the_qualities_checked_and_none_checked_sells_nothing()
        {
            // Ring 1201 (dc-7, quality 2) and crown 1203 (dc-8, quality 3), neither worn.
            Items.Send(9, ("dc-7", 1201, 1), ("dc-8", 1203, 1));
            Social.Open(Items.Main + "decorate", "DECORATE_MEDIATOR");
            string decorate = Social.Window("DecoratePF");
            List<string> sold = new List<string>();
            try
            {
                // The one-key sell offers the worn-out qualities below 4 (the ring's 2, the crown's 3) checked.
                Social.Open(decorate + "btnOneKey", "WEAPON_TIPS_MEDIATOR");
                string sell = Social.Window("WeaponTipsPF") + "sellWrapper/";
                Assert.Equal(Social.Str(2032), Social.Text(sell + "titleTxt"));
                // Quality 3 is checked and quality 4 is not when the sell opens.
                Assert.True(LoggedInGame.Shown(sell + "btnList/3/noticeSP"));
                Assert.False(LoggedInGame.Shown(sell + "btnList/4/noticeSP"));
                // Clicking qualities 2 and 3 unchecks both, so nothing is checked and the sell
                // gives prompt 2143 with the window still open.
                Items.Click(sell + "btnList/2");
                Items.Click(sell + "btnList/3");
                Items.Click(sell + "btnSell");
                Items.Prompted(Social.Str(2143));
                Assert.True(LoggedInGame.IsWindowShown("WEAPON_TIPS_MEDIATOR"));

                // Only quality 3 is checked again, so the crown is sold and the ring kept.
                Items.Click(sell + "btnList/3");
                // The caught SELL_ITEM_DO payload is the list of sold uids.
                sold = (List<string>)Social.Listen("SELL_ITEM_DO", () => Items.Click(sell + "btnSell"));
                Assert.Contains("dc-8", sold);
                Assert.DoesNotContain("dc-7", sold);
                LoggedInGame.Until("the sell closing", () => !LoggedInGame.IsWindowShown("WEAPON_TIPS_MEDIATOR"));
                // The server takes the sold ones away (5379): the ring is left.
                MessageDeleteItem gone = new MessageDeleteItem();
                // The removal is pushed with exactly the sold uids, after which the crown's item
                // is gone and the ring fills the first cell.
                gone.item_ids.AddRange(sold);
                Social.Push(gone, 5379);
                Assert.Null(AppCC.instance.itemController.getItem("dc-8"));
                Assert.Equal("dc-7", GameObject.Find(decorate + "MyGrid/line(Clone)/bagList/0").GetComponent<ButtonHookWrapper>().getParam());
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Both uids are removed in finally, whether or not they were sold, so no
                // decoration from this test stays in the bag.
                MessageDeleteItem rest = new MessageDeleteItem();
                rest.item_ids.AddRange(new[] { "dc-7", "dc-8" });
                Social.Push(rest, 5379);
                Social.Close("WEAPON_TIPS_MEDIATOR");
                Social.Close("DECORATE_MEDIATOR");
            }
        }

        [Fact]
        public void An_owned_avatar_is_put_on_from_the_small_maps_avatar_window()
        {
            // Avatar item 1301 (uid av-1) pushed into package 1 before the avatar window opens.
            Items.Send(1, ("av-1", 1301, 1));
            Social.Open(Social.Map + "avatar", "NEW_AVATAR_MEDIATOR");
            string avatar = Social.Window("NewAvatarPF");
            try
            {
                // The second tab lists the avatars with their rows.
                Items.Click(avatar + "btnList/1");
                Social.Click(AvatarRow(avatar, 1301));
                KeyValueVO request = null;
                // The inner Listen catches the AVATAR_REQ_DO request made by the equip click; the
                // outer one waits for AVATAR_REQ_END around it.
                Social.Listen("AVATAR_REQ_END", () => request = (KeyValueVO)Social.Listen("AVATAR_REQ_DO", () => Items.Click(avatar + "btnEquiip")));
                // The request carries key 0 and the avatar's uid "av-1".
                Assert.Equal(0, request.m_key);
                Assert.Equal("av-1", request.m_param);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("NEW_AVATAR_MEDIATOR");
            }
        }

        [Fact]
        public void An_avatar_of_the_servers_avatar_shop_is_bought_for_its_gold_and_put_on_when_it_arrives()
        {
            Items.Values((kValueType.enmValueType_Gold, 0));
            // Avatar shop (shoptype 4) offering item 401 with value 0, pushed with the message's
            // own id.
            MessageShopInfoNoti goods = new MessageShopInfoNoti { shoptype = 4 };
            goods.items.Add(new com.bridano.v2.character.AttrKeyValue { key = 401, value = 0 });
            Social.Push(goods, MessageShopInfoNoti.msgIdentifity);
            Social.Open(Social.Map + "avatar", "NEW_AVATAR_MEDIATOR");
            string avatar = Social.Window("NewAvatarPF");
            try
            {
                Items.Click(avatar + "btnList/1");
                Social.Click(AvatarRow(avatar, 1302));

                // Short of the ten gold it costs: the way to pay.
                Social.Listen("ASK_OPEN_VIP", () => Items.Click(avatar + "btnBuy"));
                LoggedInGame.Input("click " + Social.Window("PromptPF") + "confirm/container/cancel");

                Items.Values((kValueType.enmValueType_Gold, 10));
                Items.Click(avatar + "btnBuy");
                // The cost prompt's ok sends the buy; the caught request must name shop item 401.
                MessageBuyShopItem buy = (MessageBuyShopItem)Social.Listen("BUY_MG_SHOP_END", () => Items.Click(Social.Window("PromptPF") + "cost/container/ok"));
                Assert.Equal(401, buy.itemid);
                // The bought avatar arriving in package 106 as av-2 makes the client ask to put it
                // on, with av-2 as the request's parameter.
                KeyValueVO request = (KeyValueVO)Social.Listen("AVATAR_REQ_DO", () => Items.Send(106, ("av-2", 1302, 1)));
                Assert.Equal("av-2", request.m_param);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Gold back to 0 in finally.
                Items.Values((kValueType.enmValueType_Gold, 0));
                Social.Close("NEW_AVATAR_MEDIATOR");
            }
        }
    }

    /// <summary>Magic: casting a magic from the role head's magic window, and the sign a magic is drawn with.</summary>
    [Collection("loggedin")]
    public class MagicTests
    {
        public MagicTests(LoggedInGame game) { }

        private static void Select(string magic, string name)
        {
            // Selects the grid row whose name label matches, then checks the details panel names
            // the same magic.
            Social.Click(Social.Row(magic + "taskWrapper/Grid", "mgNameTxt", name).gameObject);
            Assert.Equal(name, Social.Text(magic + "taskWrapper/detalsWrapperParts/NameTxt/label"));
        }

        /// <summary>A finger put down on the first of the sign's points, slid over the others and lifted: the engine's
        /// mouse button 0 and pointer position, which the draw reads (UIRootWrapper through the UI camera).</summary>
        private static void Slide(string sign, params int[] points)
        {
            Camera camera = GameObject.Find("UIRoot/Camera").GetComponent<Camera>();
            // Mouse0 is marked held and just pressed before the first move, as a finger put down.
            Input.keysHeld.Add(KeyCode.Mouse0);
            Input.keysDown.Add(KeyCode.Mouse0);
            foreach (int point in points)
            {
                // Each point's world position goes through the UI camera to screen space, with z
                // set to 0.
                Vector3 screen = camera.WorldToScreenPoint(GameObject.Find(sign + "point_" + point).transform.position);
                Input.mousePosition = new Vector3(screen.x, screen.y, 0);
                // Two frames per point let the draw read each position before the next.
                EngineHost.RunFrames(2);
            }
            Input.keysHeld.Remove(KeyCode.Mouse0);
            // The button is released and marked up, then two more frames let the draw finish.
            Input.keysUp.Add(KeyCode.Mouse0);
            EngineHost.RunFrames(2);
        }

        [Fact]
        public void A_magic_is_cast_for_its_copper_and_one_drawn_by_its_sign_is_cast_once_the_sign_is_drawn()
        {
            // Copper 0, so the first cast is refused with prompt string 673.
            Items.Values((kValueType.enmValueType_Coin, 0));
            Social.Open(Social.Window("RoleHeadPF") + "btnMagic", "MAGIC_MEDIATOR");
            string magic = Social.Window("MagicPF");
            try
            {
                // Without the ten copper a cast costs, nothing is cast.
                Select(magic, "Treasure Hunt");
                Items.Click(magic + "taskWrapper/detalsWrapperParts/btnFun");
                Items.Prompted(Social.Str(673));

                Items.Values((kValueType.enmValueType_Coin, 100));
                Items.Click(magic + "taskWrapper/detalsWrapperParts/btnFun");
                // A paid cast closes the magic window, and prompt string 307 follows.
                LoggedInGame.Until("the cast", () => !LoggedInGame.IsWindowShown("MAGIC_MEDIATOR"));
                Items.Prompted(Social.Str(307));

                Social.Open(Social.Window("RoleHeadPF") + "btnMagic", "MAGIC_MEDIATOR");
                Select(magic, "Summon Coins");
                Social.Open(magic + "taskWrapper/detalsWrapperParts/btnFun", "MAGIC_DRAW_MEDIATOR");

                // A slide lifted before the sign's end draws nothing; one across the whole sign casts its magic.
                string sign = Social.Window("DrawMagicPF") + "imageList/MagicImage13/lineWrapperList/0/";
                // Points 0 and 1 only: the line stays incomplete and the draw window stays open.
                Slide(sign, 0, 1);
                Assert.False(GameObject.Find(sign).GetComponent<UIDrawingLineWrapper>().isComplete());
                Assert.True(LoggedInGame.IsWindowShown("MAGIC_DRAW_MEDIATOR"));
                // Points 0, 1 and 2 complete the sign; the caught USE_MAGIC_END payload is the
                // conjure request for magic 13.
                object cast = Social.Listen("USE_MAGIC_END", () => Slide(sign, 0, 1, 2));
                Assert.Equal(13, ((com.bridano.v2.character.MessageConjureRequest)cast).magicId);
                LoggedInGame.Until("the windows closing", () => !LoggedInGame.IsWindowShown("MAGIC_DRAW_MEDIATOR") && !LoggedInGame.IsWindowShown("MAGIC_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                // Closing in finally is harmless when the cast already closed the window.
                Social.Close("MAGIC_MEDIATOR");
            }
        }
    }

    /// <summary>Pets: the pet list, equipping and feeding a pet, the pet draw, its exchange and the pet shop.</summary>
    [Collection("loggedin")]
    public class PetTests
    {
        /// <summary>
        /// Path parts of the pet window's details and enhance panels, joined to the window path.
        /// </summary>
        private const string Details = "detailsWrapperParts/";
        private const string Enhance = "enhanceWrapperParts/";

        public PetTests(LoggedInGame game) { }

        /// <summary>The server's pets (5378, the pet package 7): level 1, rank 1.</summary>
        internal static void Pets(params (string uid, int id, int count)[] pets)
        {
            MessageSendItems message = new MessageSendItems();
            foreach ((string uid, int id, int count) in pets)
                message.items.Add(new ClientItem { item_id = uid, base_id = id, count = count, pet_lv = 1, pet_rank = 1, positon = new ItemPos { pack_type = 7 } });
            Social.Push(message, 5378);
        }

        /// <summary>The list's cell showing the pet.</summary>
        internal static GameObject Pet(int id)
        {
            // Only active cells count; the first with the base id is returned, or null when none
            // is shown.
            foreach (NPetItemSelectWrapper cell in Object.FindObjectsOfType<NPetItemSelectWrapper>())
                if (cell.m_baseid == id && cell.gameObject.activeInHierarchy)
                    return cell.gameObject;
            return null;
        }

        [Fact]
        public void A_listed_pet_is_equipped_into_its_slot_once_the_server_takes_it()
        {
            Pets(("pet-1", 1401, 1), ("pet-2", 1402, 1));
            Social.Open(Items.Main + "pet", "NPET_MEDIATOR");
            string pets = Social.Window("NPetPF");
            try
            {
                Social.Click(Pet(1401));
                Assert.Contains("Sea Otter", Social.Text(pets + Details + "nameTxt"));
                Items.Click(pets + Details + "btnEquip");
                // The equip click goes to the server, so the test waits until the role's pet slot
                // 0 holds pet-1.
                LoggedInGame.Until("the equipped otter", () => AppCC.instance.myPlayerController.getRoleData().getEquipPetUID(0) == "pet-1");
                Assert.False(LoggedInGame.Shown(pets + Details + "btnEquip"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("NPET_MEDIATOR");
            }
        }

        [Fact]
        public void A_pet_is_fed_what_is_chosen_for_it_and_nothing_chosen_feeds_nothing()
        {
            // pet-1 is the one fed; pet-3 (count 2) is food, and 500 copper pays for the feeding.
            Pets(("pet-1", 1401, 1), ("pet-3", 1403, 2));
            Items.Values((kValueType.enmValueType_Coin, 500));
            Social.Open(Items.Main + "pet", "NPET_MEDIATOR");
            string pets = Social.Window("NPetPF");
            try
            {
                Social.Click(Pet(1401));
                Items.Click(pets + Details + "btnLevelUp");
                // Feeding with nothing chosen gives prompt string 932 and sends nothing.
                Items.Click(pets + Enhance + "btnFeed");
                Items.Prompted(Social.Str(932));

                // Auto fills the food choice, so the next feed has something to send.
                Items.Click(pets + Enhance + "btnAuto");
                MessagePetEnhanceReq request = null;
                // The server's acknowledgement plays the feeding's queue, whose end refreshes the panel.
                Social.Listen("EHANCE_PET_ANI_COMPLETE", () => Social.Listen("ENHANCE_PET_END", () => request = (MessagePetEnhanceReq)Social.Listen("ENHANCE_PET_DO", () => Items.Click(pets + Enhance + "btnFeed"))));
                // The request feeds pet-1 and its food list contains pet-3.
                Assert.Equal("pet-1", request.item_id);
                Assert.Contains("pet-3", request.item_ids);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("NPET_MEDIATOR");
            }
        }

        [Fact]
        public void The_pet_draw_opens_from_the_role_heads_egg_draws_for_its_price_asks_for_more_when_short_and_leads_to_the_exchange()
        {
            // Copper and gold both 0, so neither wheel can draw at first.
            Items.Values((kValueType.enmValueType_Coin, 0), (kValueType.enmValueType_Gold, 0));
            Social.Open(Social.Window("RoleHeadPF") + "btnEgg", "NPET_GAMBLE_MEDIATOR");
            string gamble = Social.Window("NPetGamblePF");
            MessageWeaponDrawInfoNoti info = new MessageWeaponDrawInfoNoti();
            // Draw info for types 1 and 2, each with cdlong -1, pushed as message 5473.
            info.infos.Add(new ClientWeaponDrawInfo { type = 1, cdlong = -1 });
            info.infos.Add(new ClientWeaponDrawInfo { type = 2, cdlong = -1 });
            Social.Push(info, 5473);
            try
            {
                // Without the copper the first wheel cannot turn; the second, short of gold, asks for more.
                Assert.False(GameObject.Find(gamble + "gambleList/0/btnOne").GetComponent<UIImageButtonWrapper>().isEnabled);
                Social.Listen("ASK_OPEN_VIP", () => Items.Click(gamble + "gambleList/1/btnOne"));
                LoggedInGame.Input("click " + Social.Window("PromptPF") + "confirm/container/cancel");

                // The exchange offers the pets the server lists, each for its price.
                Social.Open(gamble + "btnShop", "NPET_EXCHANGE_MEDIATOR");
                string exchange = Social.Window("NPetExchangePF");
                // Exchange offers (shoptype 8) with item 801, pushed once the exchange window is
                // open.
                MessageShopInfoNoti offers = new MessageShopInfoNoti { shoptype = 8 };
                offers.items.Add(new com.bridano.v2.character.AttrKeyValue { key = 801, value = 0 });
                Social.Push(offers, MessageShopInfoNoti.msgIdentifity);
                Items.Click(exchange + "MyGrid/item(Clone)/bagList/0");
                Assert.Contains("Sea Otter", Social.Text(exchange + "nameTxt/label"));
                Assert.Equal("100", Social.Text(exchange + "needTxt/content"));
                // The price is 100 and, with copper 0, the buy button is disabled.
                Assert.False(GameObject.Find(exchange + "btnBuy").GetComponent<UIImageButtonWrapper>().isEnabled);
                Social.Close("NPET_EXCHANGE_MEDIATOR");

                // With the copper the first wheel draws once and the server takes the draw; the draw goes on to its award
                // (the pet the server gives), which closes on its button.
                Items.Values((kValueType.enmValueType_Coin, 100));
                MessageWeaponDrawReq draw = null;
                // The inner Listen catches the draw request sent by the first wheel; the outer one
                // waits for SHOW_PET_DRAW_AWARD.
                Social.Listen("SHOW_PET_DRAW_AWARD", () => draw = (MessageWeaponDrawReq)Social.Listen("WEAPON_DRAW_END", () => Items.Click(gamble + "gambleList/0/btnOne")));
                Assert.Equal(1, draw.type);
                // Award of system 191 with pet 1401 once, pushed as message 5393.
                MessageAwardDropNoti award = new MessageAwardDropNoti { system = 191 };
                award.awards.Add(new com.bridano.v2.character.AttrKeyValue { key = 1401, value = 1 });
                Social.Push(award, 5393);
                LoggedInGame.Until("the award", () => LoggedInGame.IsWindowShown("COMMON_WINDOW3_MEDIATOR"));
                Social.Listen("HIDE_PET_DRAW_AWARD", () => Items.Click(Social.Window("CommonWindowp3PF") + "petAwardWrapper/btnClose"));
                LoggedInGame.Until("the award closed", () => !LoggedInGame.IsWindowShown("COMMON_WINDOW3_MEDIATOR"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("NPET_GAMBLE_MEDIATOR");
            }
        }

        [Fact]
        public void A_ten_draw_shows_its_ten_pets_in_the_award_which_closes()
        {
            Items.Values((kValueType.enmValueType_Gold, 100));
            Social.Open(Social.Window("RoleHeadPF") + "btnEgg", "NPET_GAMBLE_MEDIATOR");
            MessageWeaponDrawInfoNoti info = new MessageWeaponDrawInfoNoti();
            info.infos.Add(new ClientWeaponDrawInfo { type = 1, cdlong = -1 });
            info.infos.Add(new ClientWeaponDrawInfo { type = 2, cdlong = -1 });
            Social.Push(info, 5473);
            try
            {
                MessageWeaponDrawReq draw = null;
                // The ten-draw button of the second wheel; its request carries times 2.
                Social.Listen("SHOW_PET_DRAW_AWARD", () => draw = (MessageWeaponDrawReq)Social.Listen("WEAPON_DRAW_END", () => Items.Click(Social.Window("NPetGamblePF") + "gambleList/1/btnTen")));
                Assert.Equal(2, draw.times);
                MessageAwardDropNoti award = new MessageAwardDropNoti { system = 191 };
                for (int i = 0; i < 10; i++)
                    award.awards.Add(new com.bridano.v2.character.AttrKeyValue { key = 1401 + i % 2, value = 1 });
                Social.Push(award, 5393);
                LoggedInGame.Until("the award", () => LoggedInGame.IsWindowShown("COMMON_WINDOW3_MEDIATOR"));
                // The award's queue shows its ten cells, each the pet drawn into it.
                string cells = Social.Window("CommonWindowp3PF") + "petAwardWrapper/tenAwardList";
                // The cells show one by one, so the test waits for the tenth before reading them
                // all.
                LoggedInGame.Until("the ten pets", () => LoggedInGame.Shown(cells + "9"));
                for (int i = 0; i < 10; i++)
                    Assert.Contains(i % 2 == 0 ? "Sea Otter" : "Fire Fox", Social.Text(cells + i + "/Txt"));
                Social.Listen("HIDE_PET_DRAW_AWARD", () => Items.Click(Social.Window("CommonWindowp3PF") + "petAwardWrapper/btnClose"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("NPET_GAMBLE_MEDIATOR");
            }
        }

        [Fact]
        public void The_pet_shop_opens_from_the_pet_shards_way_to_get_more_and_sells_the_servers_goods()
        {
            // Pet shards 1404 (count 3) in package 1 and 100 copper for the purchase.
            Items.Send(1, ("bag-5", 1404, 3));
            Items.Values((kValueType.enmValueType_Coin, 100));
            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            try
            {
                const string Bag = Social.Center + "bagPF(Clone)/";
                Items.Click(Items.PathOf(Object.FindObjectOfType<BagView>().getBagItemByItemID(1404).transform));
                Assert.Equal("Pet shop", Social.Text(Bag + "pathList/0/imageLabel"));
                Social.Open(Bag + "pathList/0", "NPET_SHOP_MEDIATOR");
                // Pet shop goods (shoptype 9) with item 901 at value 0, pushed after the shop
                // opens.
                MessageShopInfoNoti goods = new MessageShopInfoNoti { shoptype = 9 };
                goods.items.Add(new com.bridano.v2.character.AttrKeyValue { key = 901, value = 0 });
                Social.Push(goods, MessageShopInfoNoti.msgIdentifity);
                string shop = Social.Window("NPetShopPF");
                Assert.Equal("Spirit Jelly", Social.Text(shop + "nameTxt/labelTxt"));
                Assert.Equal("100", Social.Text(shop + "MyGrid/line(Clone)/bagList/0/labelTxt"));

                // Bought: the server confirms and the client counts the purchase.
                Items.Click(shop + "btnBuy");
                // The purchase is counted on the shop item: its value goes from the pushed 0 to 1.
                LoggedInGame.Until("the purchase", () => AppCC.instance.itemController.getMgShopItem(9, 901).value == 1);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("NPET_SHOP_MEDIATOR");
                Social.Close("BAG_MEDIATOR");
            }
        }
    }
}
