/*
 * Defines a protobuf-net message for one partner entry, the element type of
 * CharBattleData.partners. It uses fourteen tags: twelve scalars (eleven ints and one string) and
 * two repeated lists for attribute and skill entries. Each scalar has a nullable backing field, a
 * Specified flag and ShouldSerialize/Reset hooks. Reading a scalar never yields null. Presence
 * shows only through the Specified property, and only present scalars are written. Unrecognized
 * tags go to an extension object so they round-trip.
 */
namespace com.bridano.v2.copy {
    /// <summary>
    /// Same-named fields use different tags than in CharBattleData (init_x is 5 here and 4 there),
    /// so the two layouts cannot be swapped or read as one another.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PartnerBattleData")]
    public class PartnerBattleData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both lists are created with the instance and never replaced, so code can add to them
        /// directly without null checks.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _vkv = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
        private readonly global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> _skills = new global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo>();
        /// <summary>
        /// A new instance has every scalar unset and both lists empty.
        /// </summary>
        public PartnerBattleData() {}
        
        /// <summary>
        /// Unset reads as 0 through partnerid, so check partneridSpecified wherever 0 could be a
        /// real id.
        /// </summary>
        private int? _partnerid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"partnerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int partnerid
        {
            get { return _partnerid ?? default(int); }
            set { _partnerid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool partneridSpecified
        {
            get { return _partnerid != null; }
            // With _partnerid null, setting true stores 0, and tag 1 is then written as 0. With
            // _partnerid 7, setting true changes nothing and keeps 7. Setting false on a present
            // value nulls it.
            set { if (value == (_partnerid==null)) _partnerid = value ? this.partnerid : (int?)null; }
        }
        /// <summary>
        /// It is matched to the property by name (ShouldSerialize plus partnerid), so renaming the
        /// property without this method breaks the link and the field is then always written.
        /// </summary>
        private bool ShouldSerializepartnerid() { return partneridSpecified; }
        private void Resetpartnerid() { partneridSpecified = false; }

        /// <summary>
        /// Its own tag, independent of partnerid; both read as 0 when absent.
        /// </summary>
        private int? _uniqueid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uniqueid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int uniqueid
        {
            get { return _uniqueid ?? default(int); }
            set { _uniqueid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool uniqueidSpecified
        {
            get { return _uniqueid != null; }
            set { if (value == (_uniqueid==null)) _uniqueid = value ? this.uniqueid : (int?)null; }
        }
        private bool ShouldSerializeuniqueid() { return uniqueidSpecified; }
        private void Resetuniqueid() { uniqueidSpecified = false; }

        /// <summary>
        /// Repeated AttrKeyValue entries under tag 3. Merging another message into this one appends
        /// its entries rather than replacing them, so duplicates can build up.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"vkv", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> vkv
        {
            get { return _vkv; }
        }

        /// <summary>
        /// No range is enforced here; any int read from the wire is stored as it is.
        /// </summary>
        private int? _state;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state ?? default(int); }
            set { _state = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool stateSpecified
        {
            get { return _state != null; }
            set { if (value == (_state==null)) _state = value ? this.state : (int?)null; }
        }
        private bool ShouldSerializestate() { return stateSpecified; }
        private void Resetstate() { stateSpecified = false; }

        private int? _init_x;
        /// <summary>
        /// The position and facing fields take tags 5 to 7 here, each with the same optional-int
        /// rules as partnerid.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"init_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int init_x
        {
            get { return _init_x ?? default(int); }
            set { _init_x = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool init_xSpecified
        {
            get { return _init_x != null; }
            set { if (value == (_init_x==null)) _init_x = value ? this.init_x : (int?)null; }
        }
        private bool ShouldSerializeinit_x() { return init_xSpecified; }
        private void Resetinit_x() { init_xSpecified = false; }

        private int? _init_y;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"init_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int init_y
        {
            get { return _init_y ?? default(int); }
            set { _init_y = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool init_ySpecified
        {
            get { return _init_y != null; }
            set { if (value == (_init_y==null)) _init_y = value ? this.init_y : (int?)null; }
        }
        private bool ShouldSerializeinit_y() { return init_ySpecified; }
        private void Resetinit_y() { init_ySpecified = false; }

        private int? _init_face;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"init_face", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int init_face
        {
            get { return _init_face ?? default(int); }
            set { _init_face = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool init_faceSpecified
        {
            get { return _init_face != null; }
            set { if (value == (_init_face==null)) _init_face = value ? this.init_face : (int?)null; }
        }
        private bool ShouldSerializeinit_face() { return init_faceSpecified; }
        private void Resetinit_face() { init_faceSpecified = false; }

        private int? _whouse;
        /// <summary>
        /// The wire name comes from the Name argument of ProtoMember, while the tag number alone
        /// decides the binary encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"whouse", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int whouse
        {
            get { return _whouse ?? default(int); }
            set { _whouse = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool whouseSpecified
        {
            get { return _whouse != null; }
            set { if (value == (_whouse==null)) _whouse = value ? this.whouse : (int?)null; }
        }
        private bool ShouldSerializewhouse() { return whouseSpecified; }
        private void Resetwhouse() { whouseSpecified = false; }

        /// <summary>
        /// Reads 0 when absent, like the other ints; owneridSpecified is the only presence test.
        /// </summary>
        private int? _ownerid;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ownerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ownerid
        {
            get { return _ownerid ?? default(int); }
            set { _ownerid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool owneridSpecified
        {
            get { return _ownerid != null; }
            set { if (value == (_ownerid==null)) _ownerid = value ? this.ownerid : (int?)null; }
        }
        private bool ShouldSerializeownerid() { return owneridSpecified; }
        private void Resetownerid() { owneridSpecified = false; }

        /// <summary>
        /// Turning ownernameSpecified on while unset stores string.Empty, making a zero-length
        /// string present under tag 10.
        /// </summary>
        private string _ownername;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"ownername", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ownername
        {
            get { return _ownername ?? string.Empty; }
            set { _ownername = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ownernameSpecified
        {
            get { return _ownername != null; }
            set { if (value == (_ownername==null)) _ownername = value ? this.ownername : null; }
        }
        private bool ShouldSerializeownername() { return ownernameSpecified; }
        private void Resetownername() { ownernameSpecified = false; }

        /// <summary>
        /// Repeated skill entries under tag 11; it has no presence flag, and an empty list writes
        /// nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> skills
        {
            get { return _skills; }
        }

        /// <summary>
        /// Another optional int with the same default-0 and presence rules.
        /// </summary>
        private int? _pos;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos ?? default(int); }
            set { _pos = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool posSpecified
        {
            get { return _pos != null; }
            set { if (value == (_pos==null)) _pos = value ? this.pos : (int?)null; }
        }
        private bool ShouldSerializepos() { return posSpecified; }
        private void Resetpos() { posSpecified = false; }

        /// <summary>
        /// An ordinary int field: assigning it only stores the value and does not touch the skills
        /// list.
        /// </summary>
        private int? _setskill;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"setskill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int setskill
        {
            get { return _setskill ?? default(int); }
            set { _setskill = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool setskillSpecified
        {
            get { return _setskill != null; }
            set { if (value == (_setskill==null)) _setskill = value ? this.setskill : (int?)null; }
        }
        private bool ShouldSerializesetskill() { return setskillSpecified; }
        private void Resetsetskill() { setskillSpecified = false; }

        /// <summary>
        /// Tag 14 is the highest in use here, so a new field needs a number not yet taken.
        /// </summary>
        private int? _level;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
            set { if (value == (_level==null)) _level = value ? this.level : (int?)null; }
        }
        private bool ShouldSerializelevel() { return levelSpecified; }
        private void Resetlevel() { levelSpecified = false; }

        /// <summary>
        /// Null until the serializer first needs it; it carries unknown tags from the input so they
        /// can be written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
