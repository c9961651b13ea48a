/*
 * Message contracts for chat traffic, mapped to protocol buffers by protobuf-net attributes: a
 * system message with typed parameters, a request to mask chat, a request for the latest messages
 * of a channel and the matching notification that carries a list of chat entries. Every optional
 * scalar keeps a nullable backing field, so "never set" differs from "set to the default". Each
 * such field pairs with a Specified flag and ShouldSerialize/Reset methods, and only set fields
 * are written. Each class also holds an extension object, so the serializer can keep fields it
 * does not recognise.
 */
namespace com.bridano.v2.chat
{
	
	/// <summary>
	/// System message pushed with a kChat id, a type code, text, a sender name and identifier,
	/// display hints, two integer parameters, a unique id, and two repeated lists of extra
	/// parameters. Fields 1 to 12 are fixed tag numbers on the wire, so changing one breaks
	/// exchange with peers that use the old number.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageSysMsg")]
	public class MessageSysMsg : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Null means the id was never set or read; the public getter still reports a value, so use
		/// idSpecified to tell the two apart.
		/// </summary>
		private global::System.Nullable<kChat> _id;
		/// <summary>
		/// TwosComplement encodes the value as a plain varint, so a negative enum or int takes ten
		/// bytes on the wire rather than using zigzag encoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kChat id
		{
			// An absent id reads as this message's own kind, so a receiver that dispatches on id
			// still routes a message that arrived without field 1.
			get { return _id ?? kChat.kMessageChat_SysMsg_S; }
			set { _id = value; }
		}
		/// <summary>
		/// XmlIgnore keeps this flag out of XML output as its own element, and Browsable(false)
		/// hides it in property grids; it only mirrors whether _id holds a value.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// The assignment runs only when the flag actually changes. Example: with _id null,
			// setting true compares true == true and stores this.id, which is
			// kMessageChat_SysMsg_S, so the field becomes present with its default. Setting false
			// while a value is held stores null. Setting true while already present, or false
			// while absent, does nothing.
			set { if (value == (_id== null)) _id = value ? this.id : (global::System.Nullable<kChat>)null; }
		}
		/// <summary>
		/// The ShouldSerialize naming pattern lets the serializer skip field 1 when it was never
		/// set, so an unset id is left off the wire.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		/// <summary>
		/// The Reset naming pattern clears the field back to "not present" through the Specified
		/// setter.
		/// </summary>
		private void Resetid() { idSpecified = false; }
		
		private global::System.Nullable<int> _msgtype;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"msgtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int msgtype
		{
			// A missing msgtype and an explicit 0 both read as 0; only msgtypeSpecified
			// distinguishes them, and only a set value is serialized.
			get { return _msgtype ?? default(int); }
			set { _msgtype = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool msgtypeSpecified
		{
			get { return _msgtype != null; }
			set { if (value == (_msgtype== null)) _msgtype = value ? this.msgtype : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializemsgtype() { return msgtypeSpecified; }
		private void Resetmsgtype() { msgtypeSpecified = false; }
		
		private string _msg;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string msg
		{
			// Reads never return null. Assigning "" still marks the field present and writes an
			// empty string, whereas never assigning it leaves field 3 off the wire.
			get { return _msg ?? ""; }
			set { _msg = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool msgSpecified
		{
			get { return _msg != null; }
			// Turning the flag on for an absent string stores "" via the getter; turning it off
			// discards the current text.
			set { if (value == (_msg== null)) _msg = value ? this.msg : (global::System.String)null; }
		}
		private bool ShouldSerializemsg() { return msgSpecified; }
		private void Resetmsg() { msgSpecified = false; }
		
		private string _name;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name ?? ""; }
			set { _name = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool nameSpecified
		{
			get { return _name != null; }
			set { if (value == (_name== null)) _name = value ? this.name : (global::System.String)null; }
		}
		private bool ShouldSerializename() { return nameSpecified; }
		private void Resetname() { nameSpecified = false; }
		
		private global::System.Nullable<int> _showplace;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"showplace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int showplace
		{
			// Unset showplace reads as 0, the same as an explicit zero, so check
			// showplaceSpecified when 0 has its own meaning.
			get { return _showplace ?? default(int); }
			set { _showplace = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool showplaceSpecified
		{
			get { return _showplace != null; }
			set { if (value == (_showplace== null)) _showplace = value ? this.showplace : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializeshowplace() { return showplaceSpecified; }
		private void Resetshowplace() { showplaceSpecified = false; }
		
		private global::System.Nullable<int> _charid;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid ?? default(int); }
			set { _charid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set { if (value == (_charid== null)) _charid = value ? this.charid : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }
		
		private global::System.Nullable<int> _param1;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"param1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int param1
		{
			get { return _param1 ?? default(int); }
			set { _param1 = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool param1Specified
		{
			get { return _param1 != null; }
			set { if (value == (_param1== null)) _param1 = value ? this.param1 : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializeparam1() { return param1Specified; }
		private void Resetparam1() { param1Specified = false; }
		
		private global::System.Nullable<int> _param2;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"param2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int param2
		{
			get { return _param2 ?? default(int); }
			set { _param2 = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool param2Specified
		{
			get { return _param2 != null; }
			set { if (value == (_param2== null)) _param2 = value ? this.param2 : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializeparam2() { return param2Specified; }
		private void Resetparam2() { param2Specified = false; }
		
		private global::System.Nullable<int> _uniqueid;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"uniqueid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uniqueid
		{
			// uniqueid follows the same presence rules: 0 when unset, written only when set.
			get { return _uniqueid ?? default(int); }
			set { _uniqueid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool uniqueidSpecified
		{
			get { return _uniqueid != null; }
			set { if (value == (_uniqueid== null)) _uniqueid = value ? this.uniqueid : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializeuniqueid() { return uniqueidSpecified; }
		private void Resetuniqueid() { uniqueidSpecified = false; }
		
		/// <summary>
		/// The list is created once and has no setter, so it is never null. Callers and the
		/// deserializer add to it in place, and an empty list writes nothing for field 10.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ParamInfo> _vparam = new global::System.Collections.Generic.List<ParamInfo>();
		[global::ProtoBuf.ProtoMember(10, Name=@"vparam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ParamInfo> vparam
		{
			get { return _vparam; }
		}
		
		/// <summary>
		/// Repeated field 11 reuses the key/value type from the character namespace; like vparam,
		/// it is filled in place and never replaced.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _vkv = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
		[global::ProtoBuf.ProtoMember(11, Name=@"vkv", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> vkv
		{
			get { return _vkv; }
		}
		
		/// <summary>
		/// chat_border comes after the two lists in tag order, but tag numbers, not member order,
		/// decide how it is matched on the wire.
		/// </summary>
		private global::System.Nullable<int> _chat_border;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"chat_border", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int chat_border
		{
			get { return _chat_border ?? default(int); }
			set { _chat_border = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool chat_borderSpecified
		{
			get { return _chat_border != null; }
			set { if (value == (_chat_border== null)) _chat_border = value ? this.chat_border : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializechat_border() { return chat_borderSpecified; }
		private void Resetchat_border() { chat_borderSpecified = false; }
		/// <summary>
		/// Holds fields read from the wire that have no member here, so they can be carried along
		/// when the object is written again; it is created only when GetExtensionObject is asked
		/// with createIfMissing true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Request carrying a single flag to turn chat masking on or off, tagged with its own kChat id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageMaskChatRequest")]
	public class MessageMaskChatRequest : global::ProtoBuf.IExtensible
	{
		
		private global::System.Nullable<kChat> _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kChat id
		{
			// Defaults to the mask-chat request kind, so a sender only needs to set maskchat.
			get { return _id ?? kChat.kMessageChat_MaskChat_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id== null)) _id = value ? this.id : (global::System.Nullable<kChat>)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		/// <summary>
		/// A nullable bool gives three states: absent, false and true. An absent flag reads as
		/// false, so a receiver that needs to tell "not sent" from "off" must check
		/// maskchatSpecified.
		/// </summary>
		private global::System.Nullable<bool> _maskchat;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"maskchat", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool maskchat
		{
			get { return _maskchat ?? default(bool); }
			set { _maskchat = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool maskchatSpecified
		{
			get { return _maskchat != null; }
			// Example: on a fresh object, setting maskchatSpecified to true stores false, and
			// false is then written to the wire even though maskchat was never assigned.
			set { if (value == (_maskchat== null)) _maskchat = value ? this.maskchat : (global::System.Nullable<bool>)null; }
		}
		private bool ShouldSerializemaskchat() { return maskchatSpecified; }
		private void Resetmaskchat() { maskchatSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Request for the most recent messages of one channel, identified by an integer channel
	/// number.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetLastestMsgs")]
	public class MessageGetLastestMsgs : global::ProtoBuf.IExtensible
	{
		
		private global::System.Nullable<kChat> _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kChat id
		{
			// Unset id reads as the get-latest request kind rather than the enum's zero value.
			get { return _id ?? kChat.kMessageChat_GetLastestMsgs_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id== null)) _id = value ? this.id : (global::System.Nullable<kChat>)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private global::System.Nullable<int> _channel;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int channel
		{
			// An unset channel reads as 0 and is not sent, which differs from sending channel 0
			// explicitly.
			get { return _channel ?? default(int); }
			set { _channel = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool channelSpecified
		{
			get { return _channel != null; }
			set { if (value == (_channel== null)) _channel = value ? this.channel : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializechannel() { return channelSpecified; }
		private void Resetchannel() { channelSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// One chat entry as listed in the latest-messages notification. charid and name are required
	/// and have no presence tracking, while the remaining fields are optional.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientChatMsg")]
	public class ClientChatMsg : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// IsRequired makes the serializer write this field even when it is 0, and a payload
		/// missing it does not meet the contract.
		/// </summary>
		private int _charid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		
		/// <summary>
		/// No empty-string fallback here: name returns exactly what was assigned, so it stays null
		/// until set, unlike the optional string fields below.
		/// </summary>
		private string _name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		private string _msg;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string msg
		{
			get { return _msg ?? ""; }
			set { _msg = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool msgSpecified
		{
			get { return _msg != null; }
			set { if (value == (_msg== null)) _msg = value ? this.msg : (global::System.String)null; }
		}
		private bool ShouldSerializemsg() { return msgSpecified; }
		private void Resetmsg() { msgSpecified = false; }
		
		private global::System.Nullable<int> _chat_date;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"chat_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int chat_date
		{
			// chat_date is a plain 32-bit integer; this class attaches no date format or unit to
			// it, and it reads 0 when absent.
			get { return _chat_date ?? default(int); }
			set { _chat_date = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool chat_dateSpecified
		{
			get { return _chat_date != null; }
			set { if (value == (_chat_date== null)) _chat_date = value ? this.chat_date : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializechat_date() { return chat_dateSpecified; }
		private void Resetchat_date() { chat_dateSpecified = false; }
		
		private global::System.Nullable<int> _modelid;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"modelid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int modelid
		{
			get { return _modelid ?? default(int); }
			set { _modelid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool modelidSpecified
		{
			get { return _modelid != null; }
			set { if (value == (_modelid== null)) _modelid = value ? this.modelid : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializemodelid() { return modelidSpecified; }
		private void Resetmodelid() { modelidSpecified = false; }
		
		private global::System.Nullable<int> _viplevel;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"viplevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int viplevel
		{
			// viplevel reads 0 both when absent and when sent as 0; viplevelSpecified tells them
			// apart.
			get { return _viplevel ?? default(int); }
			set { _viplevel = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool viplevelSpecified
		{
			get { return _viplevel != null; }
			set { if (value == (_viplevel== null)) _viplevel = value ? this.viplevel : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializeviplevel() { return viplevelSpecified; }
		private void Resetviplevel() { viplevelSpecified = false; }
		
		private global::System.Nullable<int> _chat_border;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"chat_border", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int chat_border
		{
			get { return _chat_border ?? default(int); }
			set { _chat_border = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool chat_borderSpecified
		{
			get { return _chat_border != null; }
			set { if (value == (_chat_border== null)) _chat_border = value ? this.chat_border : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializechat_border() { return chat_borderSpecified; }
		private void Resetchat_border() { chat_borderSpecified = false; }
		
		private global::System.Nullable<int> _gangid;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"gangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gangid
		{
			// gangid and gangname are separate optional fields; either can be present without the
			// other.
			get { return _gangid ?? default(int); }
			set { _gangid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool gangidSpecified
		{
			get { return _gangid != null; }
			set { if (value == (_gangid== null)) _gangid = value ? this.gangid : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializegangid() { return gangidSpecified; }
		private void Resetgangid() { gangidSpecified = false; }
		
		private string _gangname;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"gangname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string gangname
		{
			// Reads never return null; an unset gang name appears as "" and is not written.
			get { return _gangname ?? ""; }
			set { _gangname = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool gangnameSpecified
		{
			get { return _gangname != null; }
			set { if (value == (_gangname== null)) _gangname = value ? this.gangname : (global::System.String)null; }
		}
		private bool ShouldSerializegangname() { return gangnameSpecified; }
		private void Resetgangname() { gangnameSpecified = false; }
		/// <summary>
		/// Keeps unrecognised fields of a single chat entry, created on demand like the other
		/// classes' extension objects.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Notification answering a latest-messages request: the channel plus the list of chat entries
	/// for it.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageLastestMsgsNoti")]
	public class MessageLastestMsgsNoti : global::ProtoBuf.IExtensible
	{
		
		private global::System.Nullable<kChat> _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kChat id
		{
			// An absent id reads as the notification kind, matching how the request class defaults
			// its id.
			get { return _id ?? kChat.kMessageChat_LastestMsgsNoti_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id== null)) _id = value ? this.id : (global::System.Nullable<kChat>)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private global::System.Nullable<int> _channel;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int channel
		{
			// channel is optional here too, so a notification without it reads as channel 0.
			get { return _channel ?? default(int); }
			set { _channel = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool channelSpecified
		{
			get { return _channel != null; }
			set { if (value == (_channel== null)) _channel = value ? this.channel : (global::System.Nullable<int>)null; }
		}
		private bool ShouldSerializechannel() { return channelSpecified; }
		private void Resetchannel() { channelSpecified = false; }
		
		/// <summary>
		/// Entries are appended in the order they are read from field 3, and the list keeps that
		/// order. It is never null, and an empty list sends no entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientChatMsg> _msgs = new global::System.Collections.Generic.List<ClientChatMsg>();
		[global::ProtoBuf.ProtoMember(3, Name=@"msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientChatMsg> msgs
		{
			get { return _msgs; }
		}
		/// <summary>
		/// Same lazy extension store as in the classes above; it stays null until something asks
		/// for it with createIfMissing.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
