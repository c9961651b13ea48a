/*
 * Protobuf-net contracts for shop traffic: requesting shop info, the shop info notice, refreshing
 * a shop, and buying and selling items. They reuse the optional-id pattern, where a nullable enum
 * field falls back to each class's own kShop constant and is written only while its Specified flag
 * is true. The info notice adds two more optional ints that follow the same Specified and
 * ShouldSerialize scheme. Item lists and prices use AttrKeyValue from the character namespace,
 * grouped per NPC in ClientSellItemData.
 */
using System;
using global::System.Collections.Generic;
using ProtoBuf;
using com.bridano.v2.character;
namespace com.bridano.v2.shop
{
  [Serializable, ProtoContract(Name=@"MessageShopGetShopInfos")]
  public class MessageShopGetShopInfos : IExtensible
  {
    private kShop? _id;
    private int _shoptype;
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kShop id
		{
		  get
		  {
			// Falls back to kMessageShop_GetShopInfos_C when unset. shoptype below is required, so
			// it is always written, including when it is 0.
			return this._id ?? kShop.kMessageShop_GetShopInfos_C;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kShop?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name=@"shoptype", DataFormat = DataFormat.TwosComplement)]
		public int shoptype
		{
		  get { return this._shoptype; }
		  set { this._shoptype = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  /// <summary>
  /// A nested record rather than a message with an id: it pairs one npc_id with that NPC's list of
  /// price entries and is used as an element of MessageShopInfoNoti.charsellprice.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ClientSellItemData")]
  public class ClientSellItemData : IExtensible
  {
    private int _npc_id;
    /// <summary>
    /// Readonly and getter-only, so the list is never null and callers add entries to it directly.
    /// </summary>
    private readonly List<AttrKeyValue> _itemprize = new List<AttrKeyValue>();
    private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name=@"npc_id", DataFormat = DataFormat.TwosComplement)]
		public int npc_id
		{
		  get { return this._npc_id; }
		  set { this._npc_id = value; }
		}

		[ProtoMember(2, Name=@"itemprize", DataFormat = DataFormat.Default)]
		public List<AttrKeyValue> itemprize
		{
		  get { return this._itemprize; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  [Serializable, ProtoContract(Name=@"MessageShopInfoNoti")]
  public class MessageShopInfoNoti : IExtensible
  {
    /// <summary>
    /// A compile-time int copy of the same constant the id getter falls back to, so code can
    /// compare against it without creating an instance.
    /// </summary>
    public const int msgIdentifity = (int)kShop.kMessageShop_ShowInfoNoti_S;
    private kShop? _id;
    private int _shoptype;
    /// <summary>
    /// Nullable so that absent can be told apart from a sent 0. The public getters hide this
    /// difference, and only the Specified flags expose it.
    /// </summary>
    private int? _refreshtime;
    private int? _refresh_index;
    private readonly List<AttrKeyValue> _items = new List<AttrKeyValue>();
    private readonly List<ClientSellItemData> _charsellprice = new List<ClientSellItemData>();
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kShop id
		{
		  get
		  {
			return this._id ?? kShop.kMessageShop_ShowInfoNoti_S;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kShop?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name=@"shoptype", DataFormat = DataFormat.TwosComplement)]
		public int shoptype
		{
		  get { return this._shoptype; }
		  set { this._shoptype = value; }
		}
		
		[ProtoMember(3, IsRequired = false, Name=@"refreshtime", DataFormat = DataFormat.TwosComplement)]
		public int refreshtime
		{
		  // If field 3 was not received, this returns 0 while refreshtimeSpecified reads false.
		  // Assigning 0 through the setter stores 0 and turns the flag true, so 0 is then written.
		  get { return this._refreshtime ?? default(int); }
		  set { this._refreshtime = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool refreshtimeSpecified
		{
			get { return this._refreshtime != null; }
			// Works like idSpecified. Turning the flag on for an unset field stores the getter
			// result, which is 0. Turning it off discards the stored value. Other assignments do
			// nothing.
			set { if (value == (this._refreshtime == null)) this._refreshtime = value ? this.refreshtime : (int?)null; }
		}
		private bool ShouldSerializerefreshtime() { return refreshtimeSpecified; }
		private void Resetrefreshtime() { refreshtimeSpecified = false; }

		[ProtoMember(4, Name=@"items", DataFormat = DataFormat.Default)]
		public List<AttrKeyValue> items
		{
		  get { return this._items; }
		}
  
		/// <summary>
		/// Field 5 holds one ClientSellItemData per NPC entry, each with its own price list.
		/// </summary>
		[ProtoMember(5, Name=@"charsellprice", DataFormat = DataFormat.Default)]
		public List<ClientSellItemData> charsellprice
		{
		  get { return this._charsellprice; }
		}
  
		/// <summary>
		/// Field 6 comes after the lists in numbering but uses the same nullable-int handling as
		/// refreshtime.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name=@"refresh_index", DataFormat = DataFormat.TwosComplement)]
		public int refresh_index
		{
		  get { return this._refresh_index ?? default(int); }
		  set { this._refresh_index = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool refresh_indexSpecified
		{
			get { return this._refresh_index != null; }
			// If refresh_index is unset, setting this true stores 0. Setting it false on a stored
			// value such as 3 clears it back to null.
			set { if (value == (this._refresh_index == null)) this._refresh_index = value ? this.refresh_index : (int?)null; }
		}
		private bool ShouldSerializerefresh_index() { return refresh_indexSpecified; }
		private void Resetrefresh_index() { refresh_indexSpecified = false; }
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  [Serializable, ProtoContract(Name=@"MessageRefreshShop")]
  public class MessageRefreshShop : IExtensible
  {
    private kShop? _id;
    private int _shoptype;
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kShop id
		{
		  get
		  {
			// Identical in shape to MessageShopGetShopInfos; only the fallback constant differs.
			return this._id ?? kShop.kMessageShop_RefreshShop_C;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kShop?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name=@"shoptype", DataFormat = DataFormat.TwosComplement)]
		public int shoptype
		{
		  get { return this._shoptype; }
		  set { this._shoptype = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  [Serializable, ProtoContract(Name=@"MessageBuyShopItem")]
  public class MessageBuyShopItem : IExtensible
  {
    /// <summary>
    /// Mirrors the id fallback below. The notice class and this request class declare this
    /// constant, but the other message classes shown do not.
    /// </summary>
    public const int msgIdentifity = (int)kShop.kMessageShop_BuyShopItem_C;
    private kShop? _id;
    private int _shoptype;
    private int _itemid;
    private int _buycount;
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kShop id
		{
		  get
		  {
			return this._id ?? kShop.kMessageShop_BuyShopItem_C;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kShop?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name=@"shoptype", DataFormat = DataFormat.TwosComplement)]
		public int shoptype
		{
		  get { return this._shoptype; }
		  set { this._shoptype = value; }
		}

		[ProtoMember(3, IsRequired = true, Name=@"itemid", DataFormat = DataFormat.TwosComplement)]
		public int itemid
		{
		  get { return this._itemid; }
		  set { this._itemid = value; }
		}

		/// <summary>
		/// Required like shoptype and itemid, so a count of 0 is still sent. No range check is made
		/// here.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"buycount", DataFormat = DataFormat.TwosComplement)]
		public int buycount
		{
		  get { return this._buycount; }
		  set { this._buycount = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  [Serializable, ProtoContract(Name=@"MessageSellShopItem")]
  public class MessageSellShopItem : IExtensible
  {
    private kShop? _id;
    private int _shoptype;
    /// <summary>
    /// The item is addressed by a string id here, while buying uses the int itemid.
    /// </summary>
    private string _uniqueid;
    private int _sellcount;
    private int _shop_npcid;
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kShop id
		{
		  get
		  {
			return this._id ?? kShop.kMessageShop_SellShopItem_C;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kShop?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name=@"shoptype", DataFormat = DataFormat.TwosComplement)]
		public int shoptype
		{
		  get { return this._shoptype; }
		  set { this._shoptype = value; }
		}

		[ProtoMember(3, IsRequired = true, Name=@"uniqueid", DataFormat = DataFormat.Default)]
		public string uniqueid
		{
		  get { return this._uniqueid; }
		  set { this._uniqueid = value; }
		}

		[ProtoMember(4, IsRequired = true, Name=@"sellcount", DataFormat = DataFormat.TwosComplement)]
		public int sellcount
		{
		  get { return this._sellcount; }
		  set { this._sellcount = value; }
		}

		/// <summary>
		/// A required fifth field naming the selling NPC, alongside shoptype.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name=@"shop_npcid", DataFormat = DataFormat.TwosComplement)]
		public int shop_npcid
		{
		  get { return this._shop_npcid; }
		  set { this._shop_npcid = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

}
