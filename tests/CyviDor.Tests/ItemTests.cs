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
}
