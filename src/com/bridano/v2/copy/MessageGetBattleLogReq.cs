/*
 * Defines a protobuf-net request message carrying an enum id and a battlename string, each tracked
 * as present or absent, plus storage for unrecognized fields.
 */
namespace com.bridano.v2.copy {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetBattleLogReq")]
    public class MessageGetBattleLogReq : global::ProtoBuf.IExtensible
    {
        public MessageGetBattleLogReq() {}
        
        private kCopy? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kCopy id
        {
            // When unset, the getter reports kCopy.kMessageCopy_GetBattleLogReq_C instead of the
            // enum's zero value, yet nothing is written for tag 1 until the field is assigned or
            // idSpecified is turned on, which stores that same constant.
            get { return _id ?? kCopy.kMessageCopy_GetBattleLogReq_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set { if (value == (_id==null)) _id = value ? this.id : (kCopy?)null; }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private string _battlename;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battlename", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string battlename
        {
            // An unset name reads as an empty string, and the ShouldSerialize hook below keeps it
            // off the wire.
            get { return _battlename ?? string.Empty; }
            set { _battlename = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool battlenameSpecified
        {
            get { return _battlename != null; }
            set { if (value == (_battlename==null)) _battlename = value ? this.battlename : null; }
        }
        private bool ShouldSerializebattlename() { return battlenameSpecified; }
        private void Resetbattlename() { battlenameSpecified = false; }

        /// <summary>
        /// Keeps unrecognized input tags so they survive re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
