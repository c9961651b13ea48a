/*
 * Declares a protobuf-net message of three optional fields, tagged 1 to 3: an id that defaults to
 * the multi-copy load-finish enum member, a char_id and a copy_id. Each backing value is nullable,
 * and null marks the field absent so it is skipped on write. The Specified properties toggle
 * presence, and the private ShouldSerialize and Reset hooks report it to protobuf-net. Unknown
 * tags are kept in an extension object.
 */
namespace com.bridano.v2.fight
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageMultiCopyPlayerLoadFinishNoti")]
    public class MessageMultiCopyPlayerLoadFinishNoti : global::ProtoBuf.IExtensible
    {
        public MessageMultiCopyPlayerLoadFinishNoti() {}
        
        private com.bridano.v2.fight.kFight? _id = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.fight.kFight id
        {
            // The field layout matches the gate message tag for tag. If id is left unset and not
            // written, the same bytes decoded as the gate message would report the gate id.
            // Setting id or idSpecified avoids relying on each side's fallback.
            get { return _id ?? com.bridano.v2.fight.kFight.kMessageFight_MultiCopyPlayerLoadFinish_CS; }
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
            get { return _char_id ?? default(int); }
            set { _char_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool char_idSpecified
        {
            get { return _char_id != null; }
            // Example: with char_id never set, setting char_idSpecified to true stores 0 and sends
            // it. Setting it to false afterwards clears the value so tag 2 is omitted again.
            set { if (value == (_char_id== null)) _char_id = value ? this.char_id : (int?)null; }
        }
        private bool ShouldSerializechar_id() { return char_idSpecified; }
        private void Resetchar_id() { char_idSpecified = false; }
        
        private int? _copy_id = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"copy_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int copy_id
        {
            // An absent copy_id reads as 0, which looks the same as an explicit 0 unless
            // copy_idSpecified is checked.
            get { return _copy_id ?? default(int); }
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
        /// Stays null until protobuf-net requests it with createIfMissing true on meeting an
        /// undeclared tag, and then holds those raw fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
