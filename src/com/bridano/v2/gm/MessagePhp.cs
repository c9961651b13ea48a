/*
 * Defines the protobuf-net contract classes for GM messages, each mapping C# properties to
 * numbered protobuf fields for binary serialization. Every class opens with an optional enum field
 * 1, id, which reads back a fixed kGmPhp constant when unset and is written only when explicitly
 * set. The paired idSpecified, ShouldSerializeid and Resetid members let protobuf-net and
 * component-model tools tell "unset" apart from "set to the default". Repeated fields are
 * read-only lists created with the object, and each class keeps an extension object so unknown
 * fields read from the wire are carried along.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.gm
{
    /// <summary>
    /// Carries a character id and a list of attribute key/value pairs; the Name string is the
    /// protobuf contract name, and it and the field numbers below must stay the same to remain
    /// wire-compatible with the other side.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageSetItemAttr")]
    public class MessageSetItemAttr : IExtensible
    {
        /// <summary>
        /// Nullable so that "never assigned" (null) is distinct from any enum value, which drives
        /// idSpecified and whether field 1 is emitted.
        /// </summary>
        private kGmPhp? _id;
        private int _char_id;
        private readonly List<com.bridano.v2.character.AttrKeyValue> _items = new List<com.bridano.v2.character.AttrKeyValue>();

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            // When unset, reads return this message's own constant, so callers always see a usable
            // id even though nothing is on the wire.
            get { return _id ?? kGmPhp.kMessageGmPhp_SetItemAttr_C; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                // Acts only on a real change: on a fresh object, setting true finds _id null, so
                // it stores the current getter value (the default constant) and id is then
                // serialized; setting true again sees a non-null _id and does nothing, so an
                // explicit value survives; setting false on a set id clears it back to null.
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        /// <summary>
        /// protobuf-net's ShouldSerialize convention: field 1 is written only when id was
        /// explicitly set, so a default id costs no bytes.
        /// </summary>
        private bool ShouldSerializeid() { return idSpecified; }
        /// <summary>
        /// Reset convention used by component-model tooling; clearing idSpecified returns id to its
        /// default-reading, unserialized state.
        /// </summary>
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// Required, so it is written even when zero; TwosComplement encodes it as a plain varint,
        /// where a negative value takes ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"char_id", DataFormat = DataFormat.TwosComplement)]
        public int char_id
        {
            get { return _char_id; }
            set { _char_id = value; }
        }

        /// <summary>
        /// Repeated field with no setter; the list exists from construction, so it is never null,
        /// an empty list writes nothing, and deserializing appends entries to it.
        /// </summary>
        [ProtoMember(3, Name = @"items", DataFormat = DataFormat.Default)]
        public List<com.bridano.v2.character.AttrKeyValue> items
        {
            get { return _items; }
        }


        private IExtension extensionObject;
        /// <summary>
        /// Creates the extension store only when createIfMissing asks for it; protobuf-net keeps
        /// unrecognized fields there so they survive a read-then-write round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same id pattern as above, followed by three required int fields that are always written,
    /// zero included.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageSetGmBan")]
    public class MessageSetGmBan : IExtensible
    {
        private kGmPhp? _id;
        private int _char_id;
        private int _ban_type;
        private int _ban_secs;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get { return _id ?? kGmPhp.kMessageGmPhp_SetGmBan_C; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, IsRequired = true, Name = @"char_id", DataFormat = DataFormat.TwosComplement)]
        public int char_id
        {
            get { return _char_id; }
            set { _char_id = value; }
        }

        /// <summary>
        /// Stays a raw int; the code here gives no fixed range, so any values accepted are decided
        /// wherever the message is handled.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"ban_type", DataFormat = DataFormat.TwosComplement)]
        public int ban_type
        {
            get { return _ban_type; }
            set { _ban_type = value; }
        }

        /// <summary>
        /// Also signed and required; a negative value is legal on the wire and costs ten bytes as a
        /// varint.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"ban_secs", DataFormat = DataFormat.TwosComplement)]
        public int ban_secs
        {
            get { return _ban_secs; }
            set { _ban_secs = value; }
        }


        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds nothing but the optional id, so with id unset it serializes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageGetServerInfo")]
    public class MessageGetServerInfo : IExtensible
    {
        private kGmPhp? _id;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get { return _id ?? kGmPhp.kMessageGmPhp_GetServerInfo_C; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The contract name is matched as spelled, so renaming the class or this string would change
    /// the schema name.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageServerInfoNoitfy")]
    public class MessageServerInfoNoitfy : IExtensible
    {
        private kGmPhp? _id;
        private int _online;
        private int _char_count;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            // The default constant for this message comes from the _S group, while the other
            // messages so far default to _C constants.
            get { return _id ?? kGmPhp.kMessageGmPhp_ServerInfoNoitfy_S; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, IsRequired = true, Name = @"online", DataFormat = DataFormat.TwosComplement)]
        public int online
        {
            get { return _online; }
            set { _online = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"char_count", DataFormat = DataFormat.TwosComplement)]
        public int char_count
        {
            get { return _char_count; }
            set { _char_count = value; }
        }


        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps one nested MsgSystemNotice as a required length-delimited field 2; notice starts out
    /// null and must be assigned by the caller.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageSendSystemNotice")]
    public class MessageSendSystemNotice : IExtensible
    {
        private kGmPhp? _id;
        private MsgSystemNotice _notice;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get { return _id ?? kGmPhp.kMessageGmPhp_SendSystemNotice_C; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, IsRequired = true, Name = @"notice", DataFormat = DataFormat.Default)]
        public MsgSystemNotice notice
        {
            get { return _notice; }
            set { _notice = value; }
        }


        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Field layout matches MessageSendSystemNotice exactly; only the default id constant differs.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageUpdateSystemNotice")]
    public class MessageUpdateSystemNotice : IExtensible
    {
        private kGmPhp? _id;
        private MsgSystemNotice _notice;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get { return _id ?? kGmPhp.kMessageGmPhp_UpdateSystemNotice_C; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, IsRequired = true, Name = @"notice", DataFormat = DataFormat.Default)]
        public MsgSystemNotice notice
        {
            get { return _notice; }
            set { _notice = value; }
        }


        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Like MessageGetServerInfo, a request holding only the optional id; field 1 is written only
    /// if it was explicitly set.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageGetSystemNotiListReq")]
    public class MessageGetSystemNotiListReq : IExtensible
    {
        private kGmPhp? _id;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get { return _id ?? kGmPhp.kMessageGmPhp_GetSystemNoticeListReq_C; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Repeated nested notices in field 2; the read-only list starts empty, so a message with no
    /// notices writes only the id, if that is set.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageSystemNoticeListNoti")]
    public class MessageSystemNoticeListNoti : IExtensible
    {
        private kGmPhp? _id;
        private readonly List<MsgSystemNotice> _notices = new List<MsgSystemNotice>();

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get { return _id ?? kGmPhp.kMessageGmPhp_SystemNoticeListNoti_S; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, Name = @"notices", DataFormat = DataFormat.Default)]
        public List<MsgSystemNotice> notices
        {
            get { return _notices; }
        }


        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The largest request here: required char_id, title and content, two repeated attribute lists
    /// and an optional channel.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageGmSendMailRequest")]
    public class MessageGmSendMailRequest : IExtensible
    {
        private kGmPhp? _id;
        private int _char_id;
        private string _title;
        private string _content;
        /// <summary>
        /// items and attr share an element type but are separate fields 5 and 6, so entries are
        /// never mixed between them on the wire.
        /// </summary>
        private readonly List<com.bridano.v2.character.AttrKeyValue> _items = new List<com.bridano.v2.character.AttrKeyValue>();
        private readonly List<com.bridano.v2.character.AttrKeyValue> _attr = new List<com.bridano.v2.character.AttrKeyValue>();
        /// <summary>
        /// Nullable for the same reason as _id: it lets channelSpecified report whether field 7 was
        /// ever assigned.
        /// </summary>
        private int? _channel;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get { return _id ?? kGmPhp.kMessageGmPhp_SendMail_C; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, IsRequired = true, Name = @"char_id", DataFormat = DataFormat.TwosComplement)]
        public int char_id
        {
            get { return _char_id; }
            set { _char_id = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        [ProtoMember(5, Name = @"items", DataFormat = DataFormat.Default)]
        public List<com.bridano.v2.character.AttrKeyValue> items
        {
            get { return _items; }
        }

        [ProtoMember(6, Name = @"attr", DataFormat = DataFormat.Default)]
        public List<com.bridano.v2.character.AttrKeyValue> attr
        {
            get { return _attr; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"channel", DataFormat = DataFormat.TwosComplement)]
        public int channel
        {
            // Unset reads as 0, so 0 read back from channel alone does not tell an explicit 0
            // apart from an absent field; check channelSpecified for that.
            get { return _channel ?? default(int); }
            set { _channel = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool channelSpecified
        {
            get { return _channel != null; }
            set
            {
                // Example: on a new object setting channelSpecified true stores 0 and field 7 is
                // then written as 0; setting it false afterwards clears _channel and the field is
                // dropped again.
                if (value == (_channel == null))
                    _channel = value ? (int?)channel : null;
            }
        }
        private bool ShouldSerializechannel() { return channelSpecified; }
        private void Resetchannel() { channelSpecified = false; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries a mail type, title, content, two repeated key/value lists and two optional ints; its
    /// id default comes from the kMessageGmPhpMail_ group of constants.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageGmSendSysMail")]
    public class MessageGmSendSysMail : IExtensible
    {
        private kGmPhp? _id;
        private int _mailtype;
        private string _title;
        private string _content;
        /// <summary>
        /// vkv and vunit are independent repeated fields 5 and 6 of ProtoKeyValue; both start as
        /// empty, never-null lists.
        /// </summary>
        private readonly List<com.bridano.v2.def.ProtoKeyValue> _vkv = new List<com.bridano.v2.def.ProtoKeyValue>();
        private readonly List<com.bridano.v2.def.ProtoKeyValue> _vunit = new List<com.bridano.v2.def.ProtoKeyValue>();
        /// <summary>
        /// Optional like _channel; it stays null and is not serialized until a value is set.
        /// </summary>
        private int? _expiretime;
        private int? _channel;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get { return _id ?? kGmPhp.kMessageGmPhpMail_SendSysMail_C; }
            set { _id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? (kGmPhp?)id : null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, IsRequired = true, Name = @"mailtype", DataFormat = DataFormat.TwosComplement)]
        public int mailtype
        {
            get { return _mailtype; }
            set { _mailtype = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        [ProtoMember(5, Name = @"vkv", DataFormat = DataFormat.Default)]
        public List<com.bridano.v2.def.ProtoKeyValue> vkv
        {
            get { return _vkv; }
        }

        [ProtoMember(6, Name = @"vunit", DataFormat = DataFormat.Default)]
        public List<com.bridano.v2.def.ProtoKeyValue> vunit
        {
            get { return _vunit; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"expiretime", DataFormat = DataFormat.TwosComplement)]
        public int expiretime
        {
            // Reads 0 when absent, so consumers needing to know whether it was supplied should
            // test expiretimeSpecified.
            get { return _expiretime ?? default(int); }
            set { _expiretime = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool expiretimeSpecified
        {
            get { return _expiretime != null; }
            set
            {
                // Same toggle rule as idSpecified: turning it on when unset stores 0, turning it
                // off when set clears it, and any other call is a no-op.
                if (value == (_expiretime == null))
                    _expiretime = value ? (int?)expiretime : null;
            }
        }
        private bool ShouldSerializeexpiretime() { return expiretimeSpecified; }
        private void Resetexpiretime() { expiretimeSpecified = false; }

        [ProtoMember(8, IsRequired = false, Name = @"channel", DataFormat = DataFormat.TwosComplement)]
        public int channel
        {
            get { return _channel ?? default(int); }
            set { _channel = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool channelSpecified
        {
            get { return _channel != null; }
            set
            {
                if (value == (_channel == null))
                    _channel = value ? (int?)channel : null;
            }
        }
        private bool ShouldSerializechannel() { return channelSpecified; }
        private void Resetchannel() { channelSpecified = false; }

        /// <summary>
        /// Backing store for IExtensible, empty until unknown fields arrive or createIfMissing
        /// requests it.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
