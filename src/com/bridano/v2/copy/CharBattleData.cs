/*
 * Defines a protobuf-net message holding one character's battle data: optional scalar fields and
 * four repeated lists of attribute entries, partner records and skill entries. Each scalar lives
 * in a nullable backing field, so "unset" is different from zero or empty. The public property
 * reads through to a default value. The matching Specified property reports and toggles presence.
 * The private ShouldSerialize and Reset hooks let the serializer write only the fields that are
 * present. Tags the class does not declare are kept in a lazily created extension object.
 */
namespace com.bridano.v2.copy {
    /// <summary>
    /// The contract name and the ProtoMember tag numbers below fix the wire layout, so renumbering
    /// or reusing a tag breaks reading data written with the current layout.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CharBattleData")]
    public class CharBattleData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list fields are readonly and created here, so their getters never return null; a new
        /// instance starts with four empty lists, and an empty list writes no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _vkv = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
        private readonly global::System.Collections.Generic.List<PartnerBattleData> _partners = new global::System.Collections.Generic.List<PartnerBattleData>();
        private readonly global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> _skills = new global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo>();
        private readonly global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> _killskills = new global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo>();

        /// <summary>
        /// Leaves every scalar unset; only the lists exist, through their field initializers.
        /// </summary>
        public CharBattleData() {}
        
        /// <summary>
        /// Null means the field was never assigned or was absent from the input, which is what
        /// separates an explicit 0 from a missing value.
        /// </summary>
        private int? _charid;
        /// <summary>
        /// TwosComplement writes a plain varint, so any negative value takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int charid
        {
            // Reads 0 when unset, so this getter cannot tell absence from zero; charidSpecified
            // can.
            get { return _charid ?? default(int); }
            set { _charid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool charidSpecified
        {
            get { return _charid != null; }
            // Acts only when the requested state differs from the current one. For example, with
            // _charid null, setting true stores this.charid, which is 0, making the field present
            // with value 0. Setting false on a present field nulls it. Requesting the state it
            // already has does nothing, so an existing value is never overwritten.
            set { if (value == (_charid==null)) _charid = value ? this.charid : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds this private method through its name, ShouldSerialize followed by the
        /// property name, and skips tag 1 when it returns false.
        /// </summary>
        private bool ShouldSerializecharid() { return charidSpecified; }
        /// <summary>
        /// Returns the field to unset through the Specified setter, which nulls the backing field.
        /// </summary>
        private void Resetcharid() { charidSpecified = false; }

        private string _charname;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string charname
        {
            // An unset name reads as an empty string, never null, so an explicit "" and a missing
            // name look the same here.
            get { return _charname ?? string.Empty; }
            set { _charname = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool charnameSpecified
        {
            get { return _charname != null; }
            // Turning presence on while unset stores string.Empty through the getter, so a
            // zero-length string is then written for tag 2.
            set { if (value == (_charname==null)) _charname = value ? this.charname : null; }
        }
        private bool ShouldSerializecharname() { return charnameSpecified; }
        private void Resetcharname() { charnameSpecified = false; }

        /// <summary>
        /// A repeated field has no presence flag: absent and empty are the same. Merging data into
        /// an existing instance appends to the entries already held.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"vkv", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> vkv
        {
            get { return _vkv; }
        }

        private int? _init_x;
        /// <summary>
        /// Presence, not value, decides whether this is written, so an explicitly set coordinate of
        /// 0 still goes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"init_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"init_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"init_face", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        /// <summary>
        /// Each element is a nested PartnerBattleData message, written as its own length-delimited
        /// record under tag 7.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name=@"partners", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PartnerBattleData> partners
        {
            get { return _partners; }
        }

        private int? _level;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        private int? _char_configid;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"char_configid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int char_configid
        {
            get { return _char_configid ?? default(int); }
            set { _char_configid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool char_configidSpecified
        {
            get { return _char_configid != null; }
            set { if (value == (_char_configid==null)) _char_configid = value ? this.char_configid : (int?)null; }
        }
        private bool ShouldSerializechar_configid() { return char_configidSpecified; }
        private void Resetchar_configid() { char_configidSpecified = false; }

        private int? _gangid;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"gangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gangid
        {
            get { return _gangid ?? default(int); }
            set { _gangid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gangidSpecified
        {
            get { return _gangid != null; }
            set { if (value == (_gangid==null)) _gangid = value ? this.gangid : (int?)null; }
        }
        private bool ShouldSerializegangid() { return gangidSpecified; }
        private void Resetgangid() { gangidSpecified = false; }

        /// <summary>
        /// Follows the same pattern as charname: it reads as empty when unset, and it is written
        /// only when specified.
        /// </summary>
        private string _gangname;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"gangname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string gangname
        {
            get { return _gangname ?? string.Empty; }
            set { _gangname = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gangnameSpecified
        {
            get { return _gangname != null; }
            set { if (value == (_gangname==null)) _gangname = value ? this.gangname : null; }
        }
        private bool ShouldSerializegangname() { return gangnameSpecified; }
        private void Resetgangname() { gangnameSpecified = false; }

        /// <summary>
        /// skills and killskills share an element type but use separate tags 12 and 13, so entries
        /// never move between the two lists on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> skills
        {
            get { return _skills; }
        }

        [global::ProtoBuf.ProtoMember(13, Name=@"killskills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> killskills
        {
            get { return _killskills; }
        }

        /// <summary>
        /// Null until first needed; it holds input fields whose tags this class does not declare,
        /// so they can be written back out instead of lost.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// With createIfMissing false, it returns the current object, which may be null; with true,
        /// it creates the object in place through the ref argument.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
