/*
 * Protocol-buffer message contracts for protobuf-net, spread over the campus, cosmo and cross
 * namespaces, each class a data holder with no logic beyond field bookkeeping. Optional scalars
 * live in nullable backing fields: the public property hides the null behind a default, while the
 * matching Specified property, ShouldSerialize method and Reset method let protobuf-net write the
 * field only once it has been set. Required ints are plain fields that are written every time.
 * Every campus and cosmo message carries an id whose unset value falls back to a fixed enum member
 * chosen per class. Each class also keeps an extension store so that fields with undeclared tags
 * survive a read-then-write round trip.
 */
namespace com.bridano.v2.campus {
    /// <summary>
    /// Carries an id, two required ints setid and result, and an optional is_timeout flag. The
    /// numbers 1 to 4 in the ProtoMember attributes are the wire tags, so renumbering them breaks
    /// compatibility with any peer built from the same schema.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageCampusSetResult")]
    public  class MessageCampusSetResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means the id was never assigned and was not on the wire. The getter then reports
        /// kMessageCampus_CampusSetResult_C, so reading id alone cannot tell an absent id from an
        /// explicit one.
        /// </summary>
        private com.bridano.v2.campus.kCampus? _id;
        /// <summary>
        /// TwosComplement writes the enum's integer value as a plain varint; a negative member
        /// would cost ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.campus.kCampus id
        {
            get { return _id ?? com.bridano.v2.campus.kCampus.kMessageCampus_CampusSetResult_C; }
            set { _id = value; }
        }
        /// <summary>
        /// XmlIgnore and Browsable(false) keep this presence flag out of XML output and property
        /// grids, since it is bookkeeping rather than message data.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            // Acts only when the requested state differs from the current one. Setting true on an
            // unset id stores what the getter returns, the fallback member, and so makes it
            // explicit. Setting false nulls the field, and setting true on an id that is already
            // set keeps its value.
            set
            {
                bool shouldExist = value;
                bool exists = (_id != null);
                if (shouldExist != exists) _id = shouldExist ? (this.id) : (default(com.bridano.v2.campus.kCampus?));
            }
        }
        /// <summary>
        /// protobuf-net calls ShouldSerialize plus the member name before writing, so returning
        /// false here drops tag 1 entirely; Resetid clears the field back to unset through the same
        /// flag.
        /// </summary>
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        
        private int _setid;
        /// <summary>
        /// IsRequired=true makes protobuf-net write this field even when it is zero. There is no
        /// Specified companion because a plain int has no unset state, and a fresh instance holds
        /// 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"setid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int setid
        {
            get { return _setid; }
            set { _setid = value; }
        }
        
        private int _result;
        /// <summary>
        /// Same contract as setid. With TwosComplement a value of -1 goes out as a ten-byte varint,
        /// whereas a small positive value such as 5 takes one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        
        /// <summary>
        /// The getter returns false when unset, so false and missing read the same; check
        /// is_timeoutSpecified to tell them apart.
        /// </summary>
        private bool? _is_timeout;
        /// <summary>
        /// DataFormat.Default for a bool writes a varint of 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_timeout", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_timeout
        {
            get { return _is_timeout ?? default(bool); }
            // Any assignment, even of false, makes the field present, so it will be written as tag
            // 4.
            set { _is_timeout = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_timeoutSpecified
        {
            get { return _is_timeout != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_is_timeout != null);
                // Setting true on an unset flag stores false explicitly, so a value of 0 goes out
                // under tag 4.
                if (shouldExist != exists) _is_timeout = shouldExist ? (this.is_timeout) : (default(bool?));
            }
        }
        private bool ShouldSerializeis_timeout() { return is_timeoutSpecified; }
        private void Resetis_timeout() { is_timeoutSpecified = false; }
        
        /// <summary>
        /// Holds decoded fields whose tags this class does not declare; it stays null until
        /// protobuf-net first needs it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Delegates to Extensible.GetExtensionObject, which creates the store only when
        /// createIfMissing is true and otherwise hands back whatever is already held.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Carries an id defaulting to kMessageCampus_CampusGameInfoNoti_S, a required setid, two
    /// repeated AttrKeyValue lists and an optional is_over flag.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageCampusGameInfoNoti")]
    public  class MessageCampusGameInfoNoti : global::ProtoBuf.IExtensible
    {
        private com.bridano.v2.campus.kCampus? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.campus.kCampus id
        {
            // As in the other messages, an unset id reads as this class's own fallback member, not
            // as the enum's zero value.
            get { return _id ?? com.bridano.v2.campus.kCampus.kMessageCampus_CampusGameInfoNoti_S; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_id != null);
                if (shouldExist != exists) _id = shouldExist ? (this.id) : (default(com.bridano.v2.campus.kCampus?));
            }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        
        private int _setid;
        /// <summary>
        /// Written under tag 2 every time, even when zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"setid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int setid
        {
            get { return _setid; }
            set { _setid = value; }
        }
        
        /// <summary>
        /// Read-only and created with the object, so the list is never null. protobuf-net adds
        /// decoded items to this same instance, which means merging into an existing object appends
        /// to what is already there instead of replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _status = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
        /// <summary>
        /// Each element goes out as its own length-delimited tag-3 entry. An empty list writes
        /// nothing, so an empty list and an absent one look the same to the receiver.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> status
        {
            get { return _status; }
        }
        
        /// <summary>
        /// Independent of status under tag 4; nothing in the class pairs entries of the two lists
        /// or requires them to have equal lengths.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _deadlife = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(4, Name=@"deadlife", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> deadlife
        {
            get { return _deadlife; }
        }
        
        /// <summary>
        /// Reads false when unset; is_overSpecified distinguishes an explicit false from a missing
        /// flag.
        /// </summary>
        private bool? _is_over;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_over", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_over
        {
            get { return _is_over ?? default(bool); }
            set { _is_over = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_overSpecified
        {
            get { return _is_over != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_is_over != null);
                // Setting the flag true on an unset field stores false explicitly; setting it
                // false clears any value that was received.
                if (shouldExist != exists) _is_over = shouldExist ? (this.is_over) : (default(bool?));
            }
        }
        private bool ShouldSerializeis_over() { return is_overSpecified; }
        private void Resetis_over() { is_overSpecified = false; }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Holds only the id. Unless idSpecified is set or id is assigned, an instance serializes to
    /// zero bytes apart from any preserved extension data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageBuyCampusGameCountRequest")]
    public  class MessageBuyCampusGameCountRequest : global::ProtoBuf.IExtensible
    {
        private com.bridano.v2.campus.kCampus? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.campus.kCampus id
        {
            // An unset id reads as kMessageCampus_BuyCampusGameCount_C.
            get { return _id ?? com.bridano.v2.campus.kCampus.kMessageCampus_BuyCampusGameCount_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_id != null);
                // Setting true on an unset id pins that fallback member, so tag 1 is then written.
                if (shouldExist != exists) _id = shouldExist ? (this.id) : (default(com.bridano.v2.campus.kCampus?));
            }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

namespace com.bridano.v2.cosmo {
    /// <summary>
    /// Like the campus request, this carries only an id, here of the kCosmo enum, so its wire form
    /// is empty until the id is set.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageGetCosmoRequest")]
    public  class MessageGetCosmoRequest : global::ProtoBuf.IExtensible
    {
        private com.bridano.v2.cosmo.kCosmo? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.cosmo.kCosmo id
        {
            // An unset id reads as kMessageCosomo_GetCosmoInfo_C.
            get { return _id ?? com.bridano.v2.cosmo.kCosmo.kMessageCosomo_GetCosmoInfo_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_id != null);
                if (shouldExist != exists) _id = shouldExist ? (this.id) : (default(com.bridano.v2.cosmo.kCosmo?));
            }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Carries an id defaulting to kMessageCosomo_CosmoNoti_S and a required levelid.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageCosmoNoti")]
    public  class MessageCosmoNoti : global::ProtoBuf.IExtensible
    {
        private com.bridano.v2.cosmo.kCosmo? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.cosmo.kCosmo id
        {
            get { return _id ?? com.bridano.v2.cosmo.kCosmo.kMessageCosomo_CosmoNoti_S; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_id != null);
                if (shouldExist != exists) _id = shouldExist ? (this.id) : (default(com.bridano.v2.cosmo.kCosmo?));
            }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        
        private int _levelid;
        /// <summary>
        /// Required, so it is written even when zero, and a fresh instance holds 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"levelid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int levelid
        {
            get { return _levelid; }
            set { _levelid = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Carries an id defaulting to kMessageCosomo_CosmoLightenRequest_C and an optional int
    /// force_success.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageCosmoLightenRequest")]
    public  class MessageCosmoLightenRequest : global::ProtoBuf.IExtensible
    {
        private com.bridano.v2.cosmo.kCosmo? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.cosmo.kCosmo id
        {
            get { return _id ?? com.bridano.v2.cosmo.kCosmo.kMessageCosomo_CosmoLightenRequest_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_id != null);
                if (shouldExist != exists) _id = shouldExist ? (this.id) : (default(com.bridano.v2.cosmo.kCosmo?));
            }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        
        /// <summary>
        /// Null until assigned. The getter reports 0 when unset, so an explicit 0 and a missing
        /// value look the same through force_success alone.
        /// </summary>
        private int? _force_success;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"force_success", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int force_success
        {
            get { return _force_success ?? default(int); }
            // Assigning any value marks the field present; assigning 0 stores a non-null 0, which
            // goes out as tag 2 followed by the single byte 0.
            set { _force_success = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool force_successSpecified
        {
            get { return _force_success != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_force_success != null);
                // Setting true on an unset field stores 0 explicitly; setting false drops whatever
                // value was assigned.
                if (shouldExist != exists) _force_success = shouldExist ? (this.force_success) : (default(int?));
            }
        }
        private bool ShouldSerializeforce_success() { return force_successSpecified; }
        private void Resetforce_success() { force_successSpecified = false; }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
namespace com.bridano.v2.cross {
	/// <summary>
	/// Carries three optional ints, charid, zoneid and escape, plus an optional nested pub message.
	/// It has no id field, unlike the campus and cosmo messages.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientCrossCharInfo")]
	public  class ClientCrossCharInfo : global::ProtoBuf.IExtensible
	{
        /// <summary>
        /// Reads 0 when unset; charidSpecified tells whether the id was actually sent.
        /// </summary>
        private int? _charid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
            set
            {
                bool shouldExist = value;
                bool exists = (_charid != null);
                if (shouldExist != exists) _charid = shouldExist ? (this.charid) : (default(int?));
            }
        }
        private bool ShouldSerializecharid() { return charidSpecified; }
        private void Resetcharid() { charidSpecified = false; }
        
        /// <summary>
        /// Independent of charid; either can be present without the other.
        /// </summary>
        private int? _zoneid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int zoneid
		{
			get { return _zoneid ?? default(int); }
			set { _zoneid = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool zoneidSpecified
        {
            get { return _zoneid != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_zoneid != null);
                if (shouldExist != exists) _zoneid = shouldExist ? (this.zoneid) : (default(int?));
            }
        }
        private bool ShouldSerializezoneid() { return zoneidSpecified; }
        private void Resetzoneid() { zoneidSpecified = false; }
        
        /// <summary>
        /// Like the other ints it falls back to 0, so checking escapeSpecified is the only way to
        /// tell that the value was missing.
        /// </summary>
        private int? _escape;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"escape", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int escape
		{
			get { return _escape ?? default(int); }
			set { _escape = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool escapeSpecified
        {
            get { return _escape != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_escape != null);
                if (shouldExist != exists) _escape = shouldExist ? (this.escape) : (default(int?));
            }
        }
        private bool ShouldSerializeescape() { return escapeSpecified; }
        private void Resetescape() { escapeSpecified = false; }
        
        /// <summary>
        /// A reference field with no Specified companion: null means absent, and then nothing is
        /// written under tag 4.
        /// </summary>
        private global::com.bridano.v2.character.ClientCharPublicInfo _pub;
		/// <summary>
		/// When set, the nested message is written length-delimited under tag 4. On read,
		/// protobuf-net fills this field only if tag 4 appears.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pub", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public global::com.bridano.v2.character.ClientCharPublicInfo pub
		{
			get { return _pub; }
			set { _pub = value; }
		}
        
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
	/// <summary>
	/// Six optional counters, each with its own presence flag. For example, an instance with only
	/// score = 120 writes just tag 1 with a one-byte varint, since 120 is below 128; reading it
	/// back gives 0 for the other five, with each Specified flag false.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerPKScoreInfo")]
	public  class PlayerPKScoreInfo : global::ProtoBuf.IExtensible
	{
        private int? _score;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int score
		{
			get { return _score ?? default(int); }
			set { _score = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool scoreSpecified
        {
            get { return _score != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_score != null);
                if (shouldExist != exists) _score = shouldExist ? (this.score) : (default(int?));
            }
        }
        private bool ShouldSerializescore() { return scoreSpecified; }
        private void Resetscore() { scoreSpecified = false; }
        
        /// <summary>
        /// Reads 0 when unset; levelSpecified separates level 0 from a missing level.
        /// </summary>
        private int? _level;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level ?? default(int); }
			set { _level = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool levelSpecified
        {
            get { return _level != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_level != null);
                if (shouldExist != exists) _level = shouldExist ? (this.level) : (default(int?));
            }
        }
        private bool ShouldSerializelevel() { return levelSpecified; }
        private void Resetlevel() { levelSpecified = false; }
        
        /// <summary>
        /// wincount and fightcount are stored independently, and nothing in the class keeps
        /// wincount at or below fightcount.
        /// </summary>
        private int? _wincount;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wincount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int wincount
		{
			get { return _wincount ?? default(int); }
			set { _wincount = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool wincountSpecified
        {
            get { return _wincount != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_wincount != null);
                if (shouldExist != exists) _wincount = shouldExist ? (this.wincount) : (default(int?));
            }
        }
        private bool ShouldSerializewincount() { return wincountSpecified; }
        private void Resetwincount() { wincountSpecified = false; }
        
        /// <summary>
        /// A negative count would be written as a ten-byte varint under TwosComplement.
        /// </summary>
        private int? _fightcount;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fightcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int fightcount
		{
			get { return _fightcount ?? default(int); }
			set { _fightcount = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool fightcountSpecified
        {
            get { return _fightcount != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_fightcount != null);
                if (shouldExist != exists) _fightcount = shouldExist ? (this.fightcount) : (default(int?));
            }
        }
        private bool ShouldSerializefightcount() { return fightcountSpecified; }
        private void Resetfightcount() { fightcountSpecified = false; }
        
        /// <summary>
        /// continuewin and continuelose are separate fields; the class does not require one of them
        /// to be zero when the other is set.
        /// </summary>
        private int? _continuewin;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"continuewin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int continuewin
		{
			get { return _continuewin ?? default(int); }
			set { _continuewin = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool continuewinSpecified
        {
            get { return _continuewin != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_continuewin != null);
                if (shouldExist != exists) _continuewin = shouldExist ? (this.continuewin) : (default(int?));
            }
        }
        private bool ShouldSerializecontinuewin() { return continuewinSpecified; }
        private void Resetcontinuewin() { continuewinSpecified = false; }
        
        /// <summary>
        /// Reads 0 when unset, like the other counters.
        /// </summary>
        private int? _continuelose;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"continuelose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int continuelose
		{
			get { return _continuelose ?? default(int); }
			set { _continuelose = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool continueloseSpecified
        {
            get { return _continuelose != null; }
            set
            {
                bool shouldExist = value;
                bool exists = (_continuelose != null);
                if (shouldExist != exists) _continuelose = shouldExist ? (this.continuelose) : (default(int?));
            }
        }
        private bool ShouldSerializecontinuelose() { return continueloseSpecified; }
        private void Resetcontinuelose() { continueloseSpecified = false; }
        
		/// <summary>
		/// Preserves fields with undeclared tags, so decoding and then re-encoding keeps them.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
