/*
 * Holds the protobuf-net contracts for mail data. ClientMailInfo describes one mail,
 * MessageMailInfoNoti carries a list of them, and five more Message classes hold the fields for
 * sending, listing, reading, deleting and system mail. Each Message class starts with an optional
 * tag-1 id of type kMail whose getter falls back to that class's own kMail code. Optional values
 * sit in a nullable field paired with a Specified flag and a ShouldSerialize method, so
 * protobuf-net writes them only after assignment, while required values are plain fields written
 * every time. Repeated values are getter-only lists filled with Add, and each class keeps unknown
 * tags in its own extension object.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace com.bridano.v2.mail
{

    /// <summary>
    /// Name is the message name in the shared schema. It and the tag numbers below must match the
    /// other side.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ClientMailInfo")]
    [global::System.Serializable]
    public class ClientMailInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The Value in ProtoEnum is the number that goes on the wire, so kScopeNormalPlayer must
        /// stay 1 to match the other side.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"kScope")]
        public enum kScope
        {
            [global::ProtoBuf.ProtoEnum(Name=@"kScopeNormalPlayer", Value=1)]
            kScopeNormalPlayer = 1
        }
        /// <summary>
        /// A plain int rather than a nullable one, so a new instance reads 0 and still writes that
        /// 0 because the member is required.
        /// </summary>
        private int _mailid;
        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it holds 0. TwosComplement is a
        /// plain varint: 1 takes one byte, but any negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mailid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mailid
        {
            get { return _mailid; }
            set { _mailid = value; }
        }

        private int _mailtype;
        /// <summary>
        /// Required like the other plain int fields, so it is sent even when it holds 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mailtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mailtype
        {
            get { return _mailtype; }
            set { _mailtype = value; }
        }

        /// <summary>
        /// Required here, but optional in MessageSendMail and MessageSendSysMail, where a separate
        /// channelSpecified flag controls whether it is sent.
        /// </summary>
        private int _channel;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        /// <summary>
        /// Null means the field was never set. senderidSpecified and ShouldSerializesenderid both
        /// read presence from this null check.
        /// </summary>
        private int? _senderid;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"senderid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int senderid
        {
            // Reads 0 when the field is absent, so an explicit 0 and no value look the same here;
            // check senderidSpecified to tell them apart.
            get { return _senderid ?? default(int); }
            // Any assignment, including 0, stores a non-null value and so marks the field
            // specified.
            set { _senderid = value; }
        }
        /// <summary>
        /// Kept out of XML serialization and property grids, so only the value property shows up
        /// there.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool senderidSpecified
        {
          get { return _senderid != null; }
          // Acts only when the flag changes. Turning it on for an unset field stores the getter's
          // default 0, turning it off drops the value back to null, and repeating the current
          // state leaves the value alone.
          set { if (value == (_senderid == null)) _senderid = value ? this.senderid : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds this method by name and writes the field only when a value has been
        /// assigned, even if that value is 0. Renaming it breaks that link.
        /// </summary>
        private bool ShouldSerializesenderid() => senderidSpecified;
        /// <summary>
        /// Clears the value through the flag setter, so afterwards senderid reads 0 and is left off
        /// the wire.
        /// </summary>
        private void Resetsenderid() => senderidSpecified = false;

        private string _sendername;
        /// <summary>
        /// Required, although senderid above is optional.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"sendername", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sendername
        {
            // Unlike the optional strings in MessageSendMail, this getter has no fallback and
            // returns null until a name is assigned.
            get { return _sendername; }
            set { _sendername = value; }
        }

        /// <summary>
        /// Like sendername and content, title is stored and returned as given, with no empty-string
        /// default.
        /// </summary>
        private string _title;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _content;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Stored as a plain int with no unit conversion. Like mailid, a negative value costs ten
        /// bytes on the wire.
        /// </summary>
        private int _sendtime;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"sendtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int sendtime
        {
            get { return _sendtime; }
            set { _sendtime = value; }
        }

        /// <summary>
        /// Required here, but optional in MessageSendMail and MessageSendSysMail.
        /// </summary>
        private int _expiretime;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"expiretime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int expiretime
        {
            get { return _expiretime; }
            set { _expiretime = value; }
        }

        /// <summary>
        /// Getter-only and created with the object, so it is never null. Callers add entries
        /// instead of assigning a list, and an empty list writes nothing. Deserializing into an
        /// instance that already holds entries appends to them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> _vkv = new global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue>();
        /// <summary>
        /// No IsRequired and no Specified pair are needed, because a list's presence on the wire is
        /// simply whether it has entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name=@"vkv", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> vkv
        {
            get { return _vkv; }
        }

        /// <summary>
        /// Same element type as vkv but under tag 11, so the two lists are written and read back
        /// separately.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> _vUnit = new global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue>();
        [global::ProtoBuf.ProtoMember(11, Name=@"vUnit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> vUnit
        {
            get { return _vUnit; }
        }

        /// <summary>
        /// Null until set, so param1Specified can tell an explicit 0 from no value.
        /// </summary>
        private int? _param1;
        /// <summary>
        /// param1 and param2 are optional, and each has its own Specified flag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"param1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int param1
        {
            get { return _param1 ?? default(int); }
            // Assigning 0 makes param1Specified true and puts 0 on the wire.
            set { _param1 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool param1Specified
        {
          get { return _param1 != null; }
          // Traced: with param1 unset, setting param1Specified to true stores the getter's 0, so 0
          // is sent. Setting it to false then returns _param1 to null.
          set { if (value == (_param1 == null)) _param1 = value ? this.param1 : (int?)null; }
        }
        /// <summary>
        /// protobuf-net consults this before writing tag 12, so param1 is omitted while _param1 is
        /// null.
        /// </summary>
        private bool ShouldSerializeparam1() => param1Specified;
        private void Resetparam1() => param1Specified = false;

        /// <summary>
        /// Independent of param1. Setting one of them never marks the other specified.
        /// </summary>
        private int? _param2;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"param2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
          // Turning the flag on for an unset param2 stores 0. Turning it on again while it holds a
          // value keeps that value.
          set { if (value == (_param2 == null)) _param2 = value ? this.param2 : (int?)null; }
        }
        private bool ShouldSerializeparam2() => param2Specified;
        private void Resetparam2() => param2Specified = false;

        /// <summary>
        /// Holds fields this contract does not know, so they survive a read and re-write instead of
        /// being dropped.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Creates the holder only when createIfMissing is set; otherwise the result can be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Its id defaults to kMessageMail_SendMail_C. It carries recipient fields destid, destaccount
    /// and destname, the mail fields, and two key-value lists. Of its fields, only mailtype and
    /// title are required and always written.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageSendMail")]
    [global::System.Serializable]
    public class MessageSendMail : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds the same ProtoKeyValue element type as ClientMailInfo.vkv, so entries can be
        /// copied across one by one. The list itself cannot be replaced, only filled.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> _vkv = new global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue>();
        /// <summary>
        /// Tags, not declaration order, fix the wire layout. These lists are declared first but
        /// carry tags 10 and 11, and expiretime and sendername take 12 and 13. Changing a tag
        /// number breaks messages exchanged with the other side.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name=@"vkv", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> vkv
        {
            get { return _vkv; }
        }

        /// <summary>
        /// Written under tag 11, after vkv's tag 10, regardless of where it is declared.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> _vUnit = new global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue>();
        [global::ProtoBuf.ProtoMember(11, Name=@"vUnit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> vUnit
        {
            get { return _vUnit; }
        }

        /// <summary>
        /// Null until assigned, so tag 1 is left off the wire while this stays null.
        /// </summary>
        private kMail? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kMail id
        {
            // Falls back to this message's own kMail code when unset, so reading id always gives
            // the right code even though an unset id is never written.
            get { return _id ?? kMail.kMessageMail_SendMail_C; }
            // Assigning even the default code kMessageMail_SendMail_C marks id specified and
            // writes it.
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          // Turning the flag on for an unset id stores kMessageMail_SendMail_C from the getter,
          // which is then sent explicitly.
          set { if (value == (_id == null)) _id = value ? this.id : (kMail?)null; }
        }
        /// <summary>
        /// Leaving id unset keeps it off the wire; the receiver then takes the same default from
        /// its own schema.
        /// </summary>
        private bool ShouldSerializeid() => idSpecified;
        /// <summary>
        /// Returns id to unset, so it reads the default code again and is not written.
        /// </summary>
        private void Resetid() => idSpecified = false;

        private int? _senderid;
        /// <summary>
        /// Tag 2 here but tag 4 in ClientMailInfo. A tag number only has to match within its own
        /// message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"senderid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int senderid
        {
            get { return _senderid ?? default(int); }
            set { _senderid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool senderidSpecified
        {
          get { return _senderid != null; }
          set { if (value == (_senderid == null)) _senderid = value ? this.senderid : (int?)null; }
        }
        private bool ShouldSerializesenderid() => senderidSpecified;
        private void Resetsenderid() => senderidSpecified = false;

        private int? _channel;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int channel
        {
            get { return _channel ?? default(int); }
            // Setting 0 still marks channel specified, so 0 is sent. To leave it off, set
            // channelSpecified to false afterwards.
            set { _channel = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool channelSpecified
        {
          get { return _channel != null; }
          set { if (value == (_channel == null)) _channel = value ? this.channel : (int?)null; }
        }
        private bool ShouldSerializechannel() => channelSpecified;
        private void Resetchannel() => channelSpecified = false;

        private int? _destid;
        /// <summary>
        /// destid, destaccount and destname are each optional and written independently, so any mix
        /// of them may be present.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"destid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int destid
        {
            // Reads 0 when unset, so check destidSpecified before treating 0 as a real id.
            get { return _destid ?? default(int); }
            set { _destid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool destidSpecified
        {
          get { return _destid != null; }
          set { if (value == (_destid == null)) _destid = value ? this.destid : (int?)null; }
        }
        /// <summary>
        /// destid is written only while _destid holds a value, separately from the two string
        /// recipient fields.
        /// </summary>
        private bool ShouldSerializedestid() => destidSpecified;
        private void Resetdestid() => destidSpecified = false;

        private string _destaccount;
        /// <summary>
        /// Strings use DataFormat.Default, which protobuf writes as a length-prefixed UTF-8 field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"destaccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string destaccount
        {
            // Returns "" when unset, so assigning null reads back as "" but stays unspecified and
            // is not sent.
            get { return _destaccount ?? ""; }
            set { _destaccount = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool destaccountSpecified
        {
          get { return _destaccount != null; }
          // Turning the flag on for an unset string stores "" from the getter, and that empty
          // string is then sent.
          set { if (value == (_destaccount == null)) _destaccount = value ? this.destaccount : (string)null; }
        }
        /// <summary>
        /// Because the getter never returns null, this check, and not the getter's value, decides
        /// whether destaccount is written.
        /// </summary>
        private bool ShouldSerializedestaccount() => destaccountSpecified;
        private void Resetdestaccount() => destaccountSpecified = false;

        private string _destname;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"destname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string destname
        {
            // Same empty-string fallback as destaccount, so an unset destname reads "" and is not
            // written.
            get { return _destname ?? ""; }
            set { _destname = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool destnameSpecified
        {
          get { return _destname != null; }
          // Setting destnameSpecified to false after assigning a name discards the name. Setting
          // it back to true stores "", not the old name.
          set { if (value == (_destname == null)) _destname = value ? this.destname : (string)null; }
        }
        private bool ShouldSerializedestname() => destnameSpecified;
        private void Resetdestname() => destnameSpecified = false;

        private int _mailtype;
        /// <summary>
        /// Tag 7 here, but tag 2 in ClientMailInfo and MessageSendSysMail.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"mailtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mailtype
        {
            get { return _mailtype; }
            set { _mailtype = value; }
        }

        /// <summary>
        /// Required with no fallback, so unlike content below it reads null until assigned.
        /// </summary>
        private string _title;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _content;
        /// <summary>
        /// Optional here, but required in MessageSendSysMail and ClientMailInfo.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string content
        {
            // An unset content reads "" but is not sent.
            get { return _content ?? ""; }
            set { _content = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool contentSpecified
        {
          get { return _content != null; }
          set { if (value == (_content == null)) _content = value ? this.content : (string)null; }
        }
        /// <summary>
        /// Sent only when _content is non-null, so assigning "" does send an empty string, while
        /// leaving it unset sends nothing.
        /// </summary>
        private bool ShouldSerializecontent() => contentSpecified;
        private void Resetcontent() => contentSpecified = false;

        private int? _expiretime;
        /// <summary>
        /// Declared after content but tagged 12. Tags 10 and 11 belong to the two lists at the top.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"expiretime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int expiretime
        {
            get { return _expiretime ?? default(int); }
            set { _expiretime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool expiretimeSpecified
        {
          get { return _expiretime != null; }
          // Turning the flag on for an unset expiretime stores 0, and that 0 is then sent.
          set { if (value == (_expiretime == null)) _expiretime = value ? this.expiretime : (int?)null; }
        }
        private bool ShouldSerializeexpiretime() => expiretimeSpecified;
        private void Resetexpiretime() => expiretimeSpecified = false;

        private string _sendername;
        /// <summary>
        /// Tag 13 is the highest tag in this message. Optional here, although required in
        /// ClientMailInfo.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"sendername", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sendername
        {
            get { return _sendername ?? ""; }
            set { _sendername = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool sendernameSpecified
        {
          get { return _sendername != null; }
          // Turning the flag on stores "" when no name was assigned. An earlier non-null name is
          // kept.
          set { if (value == (_sendername == null)) _sendername = value ? this.sendername : (string)null; }
        }
        private bool ShouldSerializesendername() => sendernameSpecified;
        private void Resetsendername() => sendernameSpecified = false;

        /// <summary>
        /// Starts null and is created by GetExtensionObject only when asked with createIfMissing
        /// set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries nothing but id, which defaults to kMessageMail_GetMailList_C. Unless idSpecified is
    /// set, an instance writes no fields at all.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageGetMailList")]
    [global::System.Serializable]
    public class MessageGetMailList : global::ProtoBuf.IExtensible
    {
        private kMail? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kMail id
        {
            // Unset reads as kMessageMail_GetMailList_C, the code specific to this class.
            get { return _id ?? kMail.kMessageMail_GetMailList_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          // Turning the flag on stores kMessageMail_GetMailList_C, so that code is then written
          // under tag 1.
          set { if (value == (_id == null)) _id = value ? this.id : (kMail?)null; }
        }
        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Besides id, carries a list of mail ids under tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageReadMail")]
    [global::System.Serializable]
    public class MessageReadMail : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Never null. Duplicates are kept and sent as given, so ids 5, 7 and 5 go out as three
        /// separate tag-2 fields in that order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _mailids = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Not packed, so each id is written with its own tag. An empty list sends no ids at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"mailids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> mailids
        {
            get { return _mailids; }
        }

        /// <summary>
        /// Tag 1 even though it is declared after mailids. Tag numbers, not declaration order, set
        /// the layout.
        /// </summary>
        private kMail? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kMail id
        {
            // Unset reads as kMessageMail_ReadMail_C.
            get { return _id ?? kMail.kMessageMail_ReadMail_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          set { if (value == (_id == null)) _id = value ? this.id : (kMail?)null; }
        }
        /// <summary>
        /// Governs only id. mailids is written whenever it has entries, whatever this returns.
        /// </summary>
        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds id plus one required mailid, a single id rather than the list used by MessageReadMail.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageDeleteMail")]
    [global::System.Serializable]
    public class MessageDeleteMail : global::ProtoBuf.IExtensible
    {
        private kMail? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kMail id
        {
            // Unset reads as kMessageMail_DeleteMail_CS, the default code for this class.
            get { return _id ?? kMail.kMessageMail_DeleteMail_CS; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          // Turning the flag on stores kMessageMail_DeleteMail_CS. Turning it off clears the
          // assigned code.
          set { if (value == (_id == null)) _id = value ? this.id : (kMail?)null; }
        }
        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        private int _mailid;
        /// <summary>
        /// Required, so the mail id is written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mailid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mailid
        {
            get { return _mailid; }
            set { _mailid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Its id defaults to kMessageMail_MailInfoNoti_S, and it carries zero or more ClientMailInfo
    /// entries.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageMailInfoNoti")]
    [global::System.Serializable]
    public class MessageMailInfoNoti : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each entry carries the required fields of ClientMailInfo, so for every mail in the list
        /// mailid, mailtype, channel and the others are written even when they hold 0.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientMailInfo> _mails = new global::System.Collections.Generic.List<ClientMailInfo>();
        /// <summary>
        /// Each entry is a full ClientMailInfo written as a nested message under tag 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"mails", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientMailInfo> mails
        {
            get { return _mails; }
        }

        private kMail? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kMail id
        {
            // Unset reads as kMessageMail_MailInfoNoti_S.
            get { return _id ?? kMail.kMessageMail_MailInfoNoti_S; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          // Turning the flag on stores kMessageMail_MailInfoNoti_S, so that code is then written.
          set { if (value == (_id == null)) _id = value ? this.id : (kMail?)null; }
        }
        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Its id defaults to kMessageMail_SendSysMail_C. Compared with MessageSendMail, it has no
    /// sender or recipient fields, and here mailtype, title and content are all required.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageSendSysMail")]
    [global::System.Serializable]
    public class MessageSendSysMail : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> _vkv = new global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue>();
        /// <summary>
        /// The tags here are 5 and 6, unlike 10 and 11 in MessageSendMail. On the binary wire only
        /// the tag number matters, not the Name.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"vkv", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> vkv
        {
            get { return _vkv; }
        }

        /// <summary>
        /// Named vunit with a lowercase u, unlike vUnit in the other classes. Code that copies
        /// lists between messages must use this exact member name.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> _vunit = new global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue>();
        [global::ProtoBuf.ProtoMember(6, Name=@"vunit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> vunit
        {
            get { return _vunit; }
        }

        private kMail? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kMail id
        {
            // Unset reads as kMessageMail_SendSysMail_C.
            get { return _id ?? kMail.kMessageMail_SendSysMail_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          set { if (value == (_id == null)) _id = value ? this.id : (kMail?)null; }
        }
        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        /// <summary>
        /// Required, so mailtype is written even when it holds 0.
        /// </summary>
        private int _mailtype;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mailtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mailtype
        {
            get { return _mailtype; }
            set { _mailtype = value; }
        }

        private string _title;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Required here, so content has no empty-string fallback and reads null until assigned.
        /// </summary>
        private string _content;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Tag 7 here, after the two lists at tags 5 and 6.
        /// </summary>
        private int? _expiretime;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"expiretime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int expiretime
        {
            get { return _expiretime ?? default(int); }
            set { _expiretime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool expiretimeSpecified
        {
          get { return _expiretime != null; }
          // Turning the flag on for an unset expiretime stores 0, which is then sent.
          set { if (value == (_expiretime == null)) _expiretime = value ? this.expiretime : (int?)null; }
        }
        private bool ShouldSerializeexpiretime() => expiretimeSpecified;
        private void Resetexpiretime() => expiretimeSpecified = false;

        /// <summary>
        /// Tag 8 here, the highest tag in this message. Optional, so setting it, even to 0, is what
        /// puts it on the wire.
        /// </summary>
        private int? _channel;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int channel
        {
            get { return _channel ?? default(int); }
            set { _channel = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool channelSpecified
        {
          get { return _channel != null; }
          set { if (value == (_channel == null)) _channel = value ? this.channel : (int?)null; }
        }
        private bool ShouldSerializechannel() => channelSpecified;
        private void Resetchannel() => channelSpecified = false;

        /// <summary>
        /// Unknown tags read into this object are kept separately from the typed fields and written
        /// back when the instance is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
