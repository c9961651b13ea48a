using System.Collections.Generic;
using com.bridano.v2.buff;
using com.bridano.v2.enm;
using com.bridano.v2.host;
using com.bridano.v2.item;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>What the item, equipment, pet, skill and role tests share: the items a real server would send, the
    /// role's values it would change, and reading the windows.</summary>
    internal static class Items
    {
        public const string Main = Social.Main + "btnContainer/";

        /// <summary>The server's item list (5378): each item at its package, with the count given.</summary>
        public static void Send(int pack, params (string uid, int id, int count)[] items)
        {
            MessageSendItems message = new MessageSendItems();
            foreach ((string uid, int id, int count) in items)
                message.items.Add(new ClientItem { item_id = uid, base_id = id, count = count, positon = new ItemPos { pack_type = pack } });
            Social.Push(message, 5378);
        }

        /// <summary>The server's change of the role's values (4352).</summary>
        public static void Values(params (kValueType type, int value)[] values)
        {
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
                ClientWeapon weapon = new ClientWeapon { uniqueid = uid, weaponid = id, status = status };
                weapon.buffs.Add(1);
                message.weapons.Add(weapon);
            }
            Social.Push(message, 5457);
        }

        public static bool Visible(string path)
        {
            GameObject go = GameObject.Find(path);
            return go != null && go.activeInHierarchy;
        }

        public static void Click(string path)
        {
            Assert.True(Visible(path), path);
            LoggedInGame.Input("click " + path);
        }

        public static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        /// <summary>The guide prompt's text once it shows the text, then the prompt closed as a tap on its mask closes it.</summary>
        public static void Prompted(string text)
        {
            Social.Prompted(text);
            LoggedInGame.Input("click " + LoggedInGame.Prompt + "/clickableMask");
        }
    }

    /// <summary>The bag: its list from the server's items, an item's details, using an item, the package sizes.</summary>
    [Collection("loggedin")]
    public class BagTests
    {
        private const string Bag = Social.Center + "bagPF(Clone)/";

        public BagTests(LoggedInGame game) { }

        /// <summary>The path of the bag's slot that shows the item.</summary>
        private static string Slot(int item)
        {
            return Items.PathOf(Object.FindObjectOfType<BagView>().getBagItemByItemID(item).transform);
        }

        [Fact]
        public void The_bag_lists_the_servers_items_shows_the_first_and_uses_it()
        {
            Items.Send(1, ("bag-1", 1001, 3), ("bag-2", 1003, 5));
            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            try
            {
                // Slots follow the item ids; the first (the lowest id) is selected and its details shown.
                Assert.Equal("3", Social.Text(Slot(1001) + "/labelTxt"));
                Assert.Equal("5", Social.Text(Slot(1003) + "/labelTxt"));
                Assert.Equal("Healing Potion", Social.Text(Bag + "nameTxt/labelTxt"));
                Assert.Equal("3", Social.Text(Bag + "myItemTxt/content"));
                Assert.True(AppCC.instance.uiController.hasNewCanUseItem());

                // Used: the server takes it (its new can-use mark goes) and sends the new count.
                Items.Click(Bag + "btnUse");
                Assert.False(Items.Visible(Bag + "btnUse"));
                LoggedInGame.Until("the server's acknowledgement", () => !AppCC.instance.uiController.hasNewCanUseItem());
                Items.Send(1, ("bag-1", 1001, 2));
                LoggedInGame.Until("the used potion", () => Social.Text(Slot(1001) + "/labelTxt") == "2");
                Assert.Equal("2", Social.Text(Bag + "myItemTxt/content"));

                // A ticket cannot be used: no use button.
                Items.Click(Slot(1003));
                Assert.Equal("Draw Ticket", Social.Text(Bag + "nameTxt/labelTxt"));
                Assert.False(Items.Visible(Bag + "btnUse"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Close("BAG_MEDIATOR");
            }
        }

        [Fact]
        public void A_buff_item_is_used_while_the_vip_level_has_room_and_asks_before_replacing_a_buff_of_its_kind()
        {
            Items.Send(1, ("bag-3", 1002, 3));
            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            try
            {
                Items.Click(Slot(1002));
                Assert.Equal("Strength Elixir", Social.Text(Bag + "nameTxt/labelTxt"));

                // No buff yet (VIP 0 holds one): the item is used and, once the server took it, its buff is named.
                Items.Click(Bag + "btnUse");
                Items.Prompted(Social.Str(631, "Sea breeze"));

                // The server's buff of the same kind is on: the client asks first and uses the item on OK.
                MessageBuffInfoNoti buffs = new MessageBuffInfoNoti();
                buffs.vbuffinfo.Add(new ClientBuffInfo { buffid = 1, cdendtime = 0 });
                Social.Push(buffs, 8449);
                Items.Click(Bag + "btnUse");
                const string Confirm = "UIRoot/Camera/staticLayer/Prompt/PromptPF(Clone)/confirm/container/";
                Assert.Contains(Social.Str(611, "Attack up for a while", "Attack up for a while"), Social.Text(Confirm + "content"));
                Items.Click(Confirm + "ok");
                Items.Prompted(Social.Str(631, "Sea breeze"));

                // Another kind of buff fills the one place: the item is not used.
                Social.Push(new MessageBuffDelNoti { buffid = 1 }, 8451);
                buffs.vbuffinfo[0].buffid = 2;
                Social.Push(buffs, 8449);
                Items.Click(Bag + "btnUse");
                Items.Prompted(Social.Str(630));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Social.Push(new MessageBuffDelNoti { buffid = 2 }, 8451);
                Social.Close("BAG_MEDIATOR");
            }
        }

        [Fact]
        public void A_chests_drops_show_and_a_drop_opens_its_item_details_and_the_server_sets_the_package_sizes()
        {
            Items.Send(1, ("bag-4", 1006, 1));
            MessagePackageBase sizes = new MessagePackageBase();
            sizes.packs.Add(new PackageBaseInfo { packtype = 1, capacity = 60 });
            Social.Push(sizes, 5387);
            PackageVolomeVO main = AppCC.instance.itemController.getPackBagVolome(kPackageType.kPackageType_MainPack);
            Assert.Equal(60, main.openCount);
            Assert.Equal(AppCC.instance.itemController.getPackageItemList(kPackageType.kPackageType_MainPack).Count, main.useCount);

            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            try
            {
                Items.Click(Slot(1006));
                Assert.Equal("Small Chest", Social.Text(Bag + "nameTxt/labelTxt"));
                Assert.Equal("2", Social.Text(Bag + "awardList/0/labelTxt"));

                Items.Click(Bag + "awardList/0");
                LoggedInGame.Until("the item details", () => Social.Window("ItemDetailsPF") != null);
                string details = Social.Window("ItemDetailsPF");
                Assert.Contains("Healing Potion", Social.Text(details + "ItemHookWrapper/labelTxt"));
                Assert.Equal("Restores health.", Social.Text(details + "ItemHookWrapper/Txt"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                AppCC.instance.popUpController.hidePopInfo();
                Social.Close("BAG_MEDIATOR");
            }
        }
    }

    /// <summary>Weapons: equipping one from the weapon bag, the weapon draw and the gamble.</summary>
    [Collection("loggedin")]
    public class WeaponTests
    {
        private const string Weapon = Social.Center + "WeaponPF(Clone)/";

        public WeaponTests(LoggedInGame game) { }

        [Fact]
        public void A_weapon_from_the_bag_is_equipped_from_its_tips_and_shown_once_the_server_equips_it()
        {
            Items.Weapons(("wp-1", 20001, 1), ("wp-2", 20002, 0));
            Social.Open(Items.Main + "weapon", "WEAPON_MEDIATOR");
            try
            {
                Assert.Contains("Iron Bow", Social.Text(Weapon + "detailsWrapper/weaponHookTxt/content"));
                Items.Click(Weapon + "btnBag");
                Social.Open(Weapon + "MyGrid/line(Clone)/bagList/0", "WEAPON_TIPS_MEDIATOR");
                string tips = Social.Window("WeaponTipsPF") + "weaponWrapper/";
                Assert.Contains("Steel Bow", Social.Text(tips + "compareTips/hookWrapper/labelTxt"));
                Assert.Contains("Iron Bow", Social.Text(tips + "equipTips/hookWrapper/labelTxt"));

                Items.Click(tips + "compareTips/btnEquip");
                LoggedInGame.Until("the tips closing", () => !LoggedInGame.IsWindowShown("WEAPON_TIPS_MEDIATOR"));
                Items.Weapons(("wp-1", 20001, 0), ("wp-2", 20002, 1));
                LoggedInGame.Until("the equipped weapon", () => Social.Text(Weapon + "detailsWrapper/weaponHookTxt/content").Contains("Steel Bow"));
                Assert.Equal(20002, AppCC.instance.myPlayerController.getRoleData().weaponid);
                Assert.Equal("wp-1", Object.FindObjectOfType<WeaponView>().getFirstUnEquipWeapon().GetComponent<ButtonHookWrapper>().getParam());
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
            Items.Send(1, ("bag-2", 1003, 5));
            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            Items.Click(Items.PathOf(Object.FindObjectOfType<BagView>().getBagItemByItemID(1003).transform));
            Assert.Equal("Weapon draw", Social.Text(Bag + "pathList/0/imageLabel"));
            Social.Open(Bag + "pathList/0", "WEAPON_DRAW_MEDIATOR");
            MessageWeaponDrawInfoNoti info = new MessageWeaponDrawInfoNoti();
            info.infos.Add(new ClientWeaponDrawInfo { type = 3, cdlong = -1 });
            info.infos.Add(new ClientWeaponDrawInfo { type = 4, cdlong = -1 });
            Social.Push(info, 5473);
            return Social.Window("WeaponDrawPF");
        }

        private const string Bag = Social.Center + "bagPF(Clone)/";

        [Fact]
        public void The_weapon_draw_opens_from_the_draw_ticket_spends_one_and_shows_the_servers_weapons()
        {
            string draw = OpenDraw();
            try
            {
                Assert.True(Items.Visible(draw + "btnStart"));
                Items.Click(draw + "btnStart");
                MessageAwardDropNoti award = new MessageAwardDropNoti { system = 128 };
                foreach (int weapon in new[] { 20001, 20002, 20001 })
                    award.awards.Add(new com.bridano.v2.character.AttrKeyValue { key = weapon, value = 1 });
                Social.Push(award, 5393);
                Items.Send(1, ("bag-2", 1003, 4));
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
            int room = ConfigDataManagerCenter.getConstConfig(34).getFirstIntValue() - AppCC.instance.itemController.getALLWeaponList().Count;
            List<(string, int, int)> weapons = new List<(string, int, int)>();
            for (int i = 0; i < room; i++)
                weapons.Add(("full-" + i, 20001, 0));
            Items.Weapons(weapons.ToArray());
            try
            {
                Items.Click(draw + "btnStart");
                Items.Prompted(Social.Str(817));
                Assert.Equal("5", Social.Text(draw + "itemCountTxt/content2"));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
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
            Items.Send(1, ("bag-2", 1003, 5));
            Social.Open(Social.Main + "btnLeftContainer/bag", "BAG_MEDIATOR");
            try
            {
                Items.Click(Items.PathOf(Object.FindObjectOfType<BagView>().getBagItemByItemID(1003).transform));
                Assert.Equal("Weapon gamble", Social.Text(Bag + "pathList/1/imageLabel"));
                Social.Open(Bag + "pathList/1", "WEAPON_GAMBLE_MEDIATOR");
                string gamble = Social.Window("WeaponGamblePF");
                // Each tier costs ten secret-art points; the role has none.
                Assert.Equal("10", Social.Text(gamble + "gambleNeedTxtList/0/label"));
                Assert.Equal("0", Social.Text(gamble + "attr13Txt/label"));
                Items.Click(gamble + "btnDirect4");
                Items.Prompted(Social.Str(243));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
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
            Items.Send(10, ("st-1", 1101, 4));
            Items.Values((kValueType.enmValueType_Coin, 0));
            Social.Open(Items.Main + "stone", "STONE_MEDIATOR");
            try
            {
                // Without the copper the tips offer only to set the stone.
                string stones = Social.Window("StonePF");
                Social.Open(stones + "myGrid/line(Clone)/bagList/0", "STONE_WINDOW_MEDIATOR");
                string window = Social.Window("StoneWindowPF");
                Assert.True(Items.Visible(window + "stoneWrapper/compareTips/btnOne"));
                Assert.False(Items.Visible(window + "stoneWrapper/compareTips/btnList/1"));
                Social.Close("STONE_WINDOW_MEDIATOR");

                Items.Values((kValueType.enmValueType_Coin, 150));
                Social.Open(stones + "myGrid/line(Clone)/bagList/0", "STONE_WINDOW_MEDIATOR");
                Items.Click(window + "stoneWrapper/compareTips/btnList/1");
                Assert.Equal("100", Social.Text(window + "composeWrapper/btnCompose/userLabel"));
                Assert.Equal("1", Social.Text(window + "composeWrapper/hookRight/labelTxt"));
                Items.Click(window + "composeWrapper/btnCompose");
                LoggedInGame.Until("the window closing", () => !LoggedInGame.IsWindowShown("STONE_WINDOW_MEDIATOR"));
                Items.Send(10, ("st-1", 1101, 1), ("st-2", 1102, 1));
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
            Social.Open(Social.Map + "compose", "COMPOSE_MEDIATOR");
            Social.Close("COMPOSE_MEDIATOR");
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
