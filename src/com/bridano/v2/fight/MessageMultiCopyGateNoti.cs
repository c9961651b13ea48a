/*
 * Declares a protobuf-net message of three optional fields, tagged 1 to 3: an id that defaults to
 * the multi-copy gate enum member, a char_id and a copy_id. Null in each backing value marks the
 * field absent. The Specified properties and the name-matched ShouldSerialize and Reset hooks let
 * protobuf-net omit absent fields, and undeclared tags land in an extension object.
 */
namespace com.bridano.v2.fight
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageMultiCopyGateNoti")]
    public class MessageMultiCopyGateNoti : global::ProtoBuf.IExtensible
    {
        public MessageMultiCopyGateNoti() {}
        
        private com.bridano.v2.fight.kFight? _id = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.fight.kFight id
        {
            get { return _id ?? com.bridano.v2.fight.kFight.kMessageFight_MultiCopyGateNotify_CS; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set { if (value == (_id== null)) _id = value ? this.id : (com.bridano.v2.fight.kFight?)null; }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        
        private int? _char_id = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"char_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int char_id
        {
            // An absent char_id reads as 0, so check char_idSpecified before treating 0 as a real
            // id.
            get { return _char_id ?? default(int); }
            set { _char_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool char_idSpecified
        {
            get { return _char_id != null; }
            // Example: on a new message, setting char_idSpecified to true makes _char_id 0, which
            // is then serialized as tag 2 with value 0. A second true call changes nothing because
            // the condition no longer holds.
            set { if (value == (_char_id== null)) _char_id = value ? this.char_id : (int?)null; }
        }
        private bool ShouldSerializechar_id() { return char_idSpecified; }
        private void Resetchar_id() { char_idSpecified = false; }
        
        private int? _copy_id = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"copy_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int copy_id
        {
            get { return _copy_id ?? default(int); }
            // Assigning any copy_id, 0 included, marks it present for serialization.
            set { _copy_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool copy_idSpecified
        {
            get { return _copy_id != null; }
            set { if (value == (_copy_id== null)) _copy_id = value ? this.copy_id : (int?)null; }
        }
        private bool ShouldSerializecopy_id() { return copy_idSpecified; }
        private void Resetcopy_id() { copy_idSpecified = false; }
        /// <summary>
        /// Created lazily by protobuf-net when a payload holds tags this class does not declare, so
        /// those bytes survive a read-then-write cycle.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
