/*
 * Defines protobuf-net contracts for character messages, one class per message, each field bound
 * to a numbered tag through ProtoMember. Every optional scalar or string follows one pattern: a
 * nullable backing field records presence, the public getter turns an absent value into a
 * fallback, a companion Specified property exposes and toggles presence, and ShouldSerialize/Reset
 * methods let the serializer skip or clear the field. Each id getter falls back to a different
 * kChar member chosen per class, so an unset id still reads as that class's own kind. Repeated
 * fields are read-only lists that always exist. Nested message fields use plain references, where
 * null means absent.
 */
#pragma warning disable 1591

#region Designer generated code
#pragma warning disable 1591, 0612
using System;
using ProtoBuf;

namespace com.bridano.v2.character
{
    /// <summary>
    /// Carries an id plus a repeated list of ClientAttrBuff entries under tag 2; the id tag is
    /// always 1 in every class here.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MessageAttrBuffNoti")]
    public class MessageAttrBuffNoti : IExtensible
    {
        /// <summary>
        /// Null means the id was never set or was cleared; this is the only presence record,
        /// because the getter never returns null.
        /// </summary>
        private kChar? _id;
        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare, so
        /// re-serializing an instance can keep them instead of dropping them.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Created once and never replaced, so vbuff is never null; an empty list writes no
        /// elements for tag 2.
        /// </summary>
        private readonly System.Collections.Generic.List<ClientAttrBuff> _vbuff = new System.Collections.Generic.List<ClientAttrBuff>();
        /// <summary>
        /// Creates the extension store on first use only when createIfMissing is true; otherwise it
        /// can hand back the still-empty field.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// TwosComplement writes a plain varint, so a negative value takes ten bytes on the wire,
        /// unlike ZigZag encoding.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public kChar id
        {
          // Reading id on a fresh instance returns kMessageChar_AttrBuffNoti_S, but idSpecified
          // stays false, so reading the value does not make it serialize.
          get { return _id ?? kChar.kMessageChar_AttrBuffNoti_S; }
          set { _id = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          // Acts only when the requested state differs from the current one. Setting true while
          // unset stores this.id, which is the fallback, so the default becomes an explicit value
          // that will be written. Setting false while set nulls the field. Setting true while
          // already set changes nothing.
          set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
        }
        /// <summary>
        /// Found by name through the ShouldSerialize convention; returning false keeps tag 1 out of
        /// the output when no id was stored.
        /// </summary>
        private bool ShouldSerializeid() { return idSpecified; }
        /// <summary>
        /// Clears presence through the Specified setter, so the same null-or-not rule applies.
        /// </summary>
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// Repeated field with no IsRequired flag. On deserialization, elements are appended to the
        /// existing list rather than replacing it.
        /// </summary>
        [ProtoMember(2, Name=@"vbuff", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<ClientAttrBuff> vbuff
        {
          // There is no setter, so callers fill the list in place; reusing an instance to
          // deserialize adds to whatever entries are already there.
          get { return _vbuff; }
        }
    }

    /// <summary>
    /// Has only the id; with idSpecified false, an instance serializes to no bytes apart from any
    /// retained extension data.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MessageGetAddictionInfo")]
    public class MessageGetAddictionInfo : IExtensible
    {
        private kChar? _id;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public kChar id
        {
          // The fallback differs from the other classes, so the class alone decides what an unset
          // id reads as.
          get { return _id ?? kChar.kMessageChar_GetAddictionInfo_C; }
          set { _id = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

    }

    /// <summary>
    /// Three int fields follow the same presence pattern as id, at tags 2 to 4.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MessageAddictionInfoNoti")]
    public class MessageAddictionInfoNoti : IExtensible
    {
        private kChar? _id;
        private int? _addiction_level;
        private int? _online_time;
        private int? _offline_time;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public kChar id
        {
          get { return _id ?? kChar.kMessageChar_AddictionInfoNoti_S; }
          set { _id = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, IsRequired = false, Name=@"addiction_level", DataFormat = DataFormat.TwosComplement)]
        public int addiction_level
        {
          // Returns 0 both when the field is unset and when 0 was sent, so use
          // addiction_levelSpecified to tell them apart.
          get { return _addiction_level ?? default(int); }
          set { _addiction_level = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool addiction_levelSpecified
        {
          get { return _addiction_level != null; }
          // Setting true on an unset field stores 0 explicitly, so 0 is then written under tag 2.
          set { if (value == (_addiction_level == null)) _addiction_level = value ? this.addiction_level : (int?)null; }
        }
        private bool ShouldSerializeaddiction_level() { return addiction_levelSpecified; }
        private void Resetaddiction_level() { addiction_levelSpecified = false; }

        [ProtoMember(3, IsRequired = false, Name=@"online_time", DataFormat = DataFormat.TwosComplement)]
        public int online_time
        {
          // Same rule as addiction_level: 0 can mean absent or an explicit zero.
          get { return _online_time ?? default(int); }
          set { _online_time = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool online_timeSpecified
        {
          get { return _online_time != null; }
          set { if (value == (_online_time == null)) _online_time = value ? this.online_time : (int?)null; }
        }
        private bool ShouldSerializeonline_time() { return online_timeSpecified; }
        private void Resetonline_time() { online_timeSpecified = false; }

        [ProtoMember(4, IsRequired = false, Name=@"offline_time", DataFormat = DataFormat.TwosComplement)]
        public int offline_time
        {
          // Reads 0 when unset; check offline_timeSpecified for presence.
          get { return _offline_time ?? default(int); }
          set { _offline_time = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool offline_timeSpecified
        {
          get { return _offline_time != null; }
          set { if (value == (_offline_time == null)) _offline_time = value ? this.offline_time : (int?)null; }
        }
        private bool ShouldSerializeoffline_time() { return offline_timeSpecified; }
        private void Resetoffline_time() { offline_timeSpecified = false; }
    }

    /// <summary>
    /// Pairs the id with one int, cdtype, at tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MessageClearCD")]
    public class MessageClearCD : IExtensible
    {
        private kChar? _id;
        private int? _cdtype;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public kChar id
        {
          get { return _id ?? kChar.kMessageChar_ClearCD_C; }
          set { _id = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, IsRequired = false, Name=@"cdtype", DataFormat = DataFormat.TwosComplement)]
        public int cdtype
        {
          // Absent and an explicit 0 read the same here; only cdtypeSpecified separates them.
          get { return _cdtype ?? default(int); }
          set { _cdtype = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool cdtypeSpecified
        {
          get { return _cdtype != null; }
          // For example, cdtypeSpecified = true on a new instance sets _cdtype to 0, after which
          // tag 2 is emitted with value 0.
          set { if (value == (_cdtype == null)) _cdtype = value ? this.cdtype : (int?)null; }
        }
        private bool ShouldSerializecdtype() { return cdtypeSpecified; }
        private void Resetcdtype() { cdtypeSpecified = false; }

    }

    /// <summary>
    /// Carries the id and account_id as a string under tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MessageGetCharListRequest")]
    public class MessageGetCharListRequest : IExtensible
    {
        private kChar? _id;
        private string _account_id;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public kChar id
        {
          get { return _id ?? kChar.kMessageChar_GetCharList_C; }
          set { _id = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, IsRequired = false, Name=@"account_id", DataFormat = DataFormat.Default)]
        public string account_id
        {
          // The getter never returns null. An empty string that was actually sent reads the same
          // as an unset field, but account_idSpecified is true only in the first case.
          get { return _account_id ?? ""; }
          // Assigning null clears presence, so account_id = null works the same as
          // account_idSpecified = false.
          set { _account_id = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool account_idSpecified
        {
          get { return _account_id != null; }
          // Setting true on an unset field stores "" explicitly, so an empty string is written
          // under tag 2. The cast seen in the int versions is not needed, because string already
          // accepts null.
          set { if (value == (_account_id == null)) _account_id = value ? this.account_id : null; }
        }
        private bool ShouldSerializeaccount_id() { return account_idSpecified; }
        private void Resetaccount_id() { account_idSpecified = false; }

    }

    /// <summary>
    /// Response carrying a repeated CharInfo list under tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MessageGetCharListResponse")]
    public class MessageGetCharListResponse : IExtensible
    {
        private kChar? _id;
        private IExtension extensionObject;
        /// <summary>
        /// Read-only and created up front, like vbuff, so infos is never null.
        /// </summary>
        private readonly System.Collections.Generic.List<CharInfo> _infos = new System.Collections.Generic.List<CharInfo>();
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public kChar id
        {
          get { return _id ?? kChar.kMessageChar_GetCharList_S; }
          set { _id = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
          get { return _id != null; }
          set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        [ProtoMember(2, Name=@"infos", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<CharInfo> infos
        {
          // Callers add to or clear this list directly; there is no way to assign a different
          // list.
          get { return _infos; }
        }
    }

    /// <summary>
    /// Widest message here: id at tag 1, then ten optional fields at tags 2 to 11, each with its
    /// own presence tracking except pf.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MessageCreateCharRequest")]
    public class MessageCreateCharRequest : IExtensible
    {
      private kChar? _id;
      private string _account_id;
      private string _char_name;
      /// <summary>
      /// Reference-typed nested message; null is its absent state, so it needs no nullable wrapper
      /// or Specified pair.
      /// </summary>
      private PlatformInfo _pf = null;
      private int? _modelid;
      private string _code;
      private int? _isnew;
      private int? _serverid;
      private int? _ismerge;
      private string _userip;
      private int? _init_avatarindex;
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
      public kChar id
      {
        get { return _id ?? kChar.kMessageChar_CreateChar_C; }
        set { _id = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool idSpecified
      {
        get { return _id != null; }
        set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
      }
      private bool ShouldSerializeid() { return idSpecified; }
      private void Resetid() { idSpecified = false; }


      [ProtoMember(2, IsRequired = false, Name=@"account_id", DataFormat = DataFormat.Default)]
      public string account_id
      {
        // Returns "" when unset; the same null-versus-empty rule applies as in
        // MessageGetCharListRequest.
        get { return _account_id ?? ""; }
        set { _account_id = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool account_idSpecified
      {
        get { return _account_id != null; }
        set { if (value == (_account_id == null)) _account_id = value ? this.account_id : null; }
      }
      private bool ShouldSerializeaccount_id() { return account_idSpecified; }
      private void Resetaccount_id() { account_idSpecified = false; }

      [ProtoMember(3, IsRequired = false, Name=@"char_name", DataFormat = DataFormat.Default)]
      public string char_name
      {
        // Reads "" when unset; only char_nameSpecified shows whether a name was supplied.
        get { return _char_name ?? ""; }
        set { _char_name = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool char_nameSpecified
      {
        get { return _char_name != null; }
        set { if (value == (_char_name == null)) _char_name = value ? this.char_name : null; }
      }
      private bool ShouldSerializechar_name() { return char_nameSpecified; }
      private void Resetchar_name() { char_nameSpecified = false; }

      /// <summary>
      /// Has no Specified or ShouldSerialize pair; DefaultValue(null) together with the null check
      /// decides whether tag 4 is written.
      /// </summary>
      [ProtoMember(4, IsRequired = false, Name=@"pf", DataFormat = DataFormat.Default)]
      [System.ComponentModel.DefaultValue(null)]
      public PlatformInfo pf
      {
        get { return _pf; }
        set { _pf = value; }
      }
      [ProtoMember(5, IsRequired = false, Name=@"modelid", DataFormat = DataFormat.TwosComplement)]
      public int modelid
      {
        // Unset reads as 0, the same as an explicit zero.
        get { return _modelid ?? default(int); }
        set { _modelid = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool modelidSpecified
      {
        get { return _modelid != null; }
        set { if (value == (_modelid == null)) _modelid = value ? this.modelid : (int?)null; }
      }
      private bool ShouldSerializemodelid() { return modelidSpecified; }
      private void Resetmodelid() { modelidSpecified = false; }
        
      [ProtoMember(6, IsRequired = false, Name=@"code", DataFormat = DataFormat.Default)]
      public string code
      {
        // Like the other strings, it falls back to "" and is cleared by assigning null.
        get { return _code ?? ""; }
        set { _code = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool codeSpecified
      {
        get { return _code != null; }
        set { if (value == (_code == null)) _code = value ? this.code : null; }
      }
      private bool ShouldSerializecode() { return codeSpecified; }
      private void Resetcode() { codeSpecified = false; }

      [ProtoMember(7, IsRequired = false, Name=@"isnew", DataFormat = DataFormat.TwosComplement)]
      public int isnew
      {
        // An int, not a bool, so any value is stored as given; 0 also stands in for absent.
        get { return _isnew ?? default(int); }
        set { _isnew = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool isnewSpecified
      {
        get { return _isnew != null; }
        set { if (value == (_isnew == null)) _isnew = value ? this.isnew : (int?)null; }
      }
      private bool ShouldSerializeisnew() { return isnewSpecified; }
      private void Resetisnew() { isnewSpecified = false; }

      [ProtoMember(8, IsRequired = false, Name=@"serverid", DataFormat = DataFormat.TwosComplement)]
      public int serverid
      {
        // Reads 0 when unset; use serveridSpecified to tell an explicit 0 from a missing field.
        get { return _serverid ?? default(int); }
        set { _serverid = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool serveridSpecified
      {
        get { return _serverid != null; }
        set { if (value == (_serverid == null)) _serverid = value ? this.serverid : (int?)null; }
      }
      private bool ShouldSerializeserverid() { return serveridSpecified; }
      private void Resetserverid() { serveridSpecified = false; }

      [ProtoMember(9, IsRequired = false, Name=@"ismerge", DataFormat = DataFormat.TwosComplement)]
      public int ismerge
      {
        // Same int presence pattern as isnew, at tag 9.
        get { return _ismerge ?? default(int); }
        set { _ismerge = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool ismergeSpecified
      {
        get { return _ismerge != null; }
        set { if (value == (_ismerge == null)) _ismerge = value ? this.ismerge : (int?)null; }
      }
      private bool ShouldSerializeismerge() { return ismergeSpecified; }
      private void Resetismerge() { ismergeSpecified = false; }

      [ProtoMember(10, IsRequired = false, Name=@"userip", DataFormat = DataFormat.Default)]
      public string userip
      {
        // Empty when unset; useripSpecified shows whether a value was supplied.
        get { return _userip ?? ""; }
        set { _userip = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool useripSpecified
      {
        get { return _userip != null; }
        set { if (value == (_userip == null)) _userip = value ? this.userip : null; }
      }
      private bool ShouldSerializeuserip() { return useripSpecified; }
      private void Resetuserip() { useripSpecified = false; }

      [ProtoMember(11, IsRequired = false, Name=@"init_avatarindex", DataFormat = DataFormat.TwosComplement)]
      public int init_avatarindex
      {
        // Highest tag in this class; reads 0 when unset, the same as an explicit 0.
        get { return _init_avatarindex ?? default(int); }
        set { _init_avatarindex = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool init_avatarindexSpecified
      {
        get { return _init_avatarindex != null; }
        set { if (value == (_init_avatarindex == null)) _init_avatarindex = value ? this.init_avatarindex : (int?)null; }
      }
      private bool ShouldSerializeinit_avatarindex() { return init_avatarindexSpecified; }
      private void Resetinit_avatarindex() { init_avatarindexSpecified = false; }
        
    }


    /// <summary>
    /// Response with the id, an int char_id, and a nested CharInfo at tag 3.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MessageCreateCharResponse")]
    public class MessageCreateCharResponse : IExtensible
    {
      private kChar? _id;
      private int? _char_id;
      /// <summary>
      /// Null until a value is assigned or read from the wire; nothing here creates a default
      /// instance, so check for null before using it.
      /// </summary>
      private CharInfo _info = null;
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
      public kChar id
      {
        get { return _id ?? kChar.kMessageChar_CreateChar_S; }
        set { _id = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool idSpecified
      {
        get { return _id != null; }
        set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
      }
      private bool ShouldSerializeid() { return idSpecified; }
      private void Resetid() { idSpecified = false; }

      [ProtoMember(2, IsRequired = false, Name=@"char_id", DataFormat = DataFormat.TwosComplement)]
      public int char_id
      {
        // A missing char_id reads as 0; use char_idSpecified to tell it apart from an explicit 0.
        get { return _char_id ?? default(int); }
        set { _char_id = value; }
      }
      [System.Xml.Serialization.XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      public bool char_idSpecified
      {
        get { return _char_id != null; }
        set { if (value == (_char_id == null)) _char_id = value ? this.char_id : (int?)null; }
      }
      private bool ShouldSerializechar_id() { return char_idSpecified; }
      private void Resetchar_id() { char_idSpecified = false; }

      /// <summary>
      /// Written only when info is non-null, because the field has no separate presence flag.
      /// </summary>
      [ProtoMember(3, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
      [System.ComponentModel.DefaultValue(null)]
      public CharInfo info
      {
        // Returns the stored reference directly, so changes made through it change the message
        // that will be serialized.
        get { return _info; }
        set { _info = value; }
      }
    }

}

#pragma warning restore 1591, 0612
#endregion
