/*
 * Declares a three-field protobuf-net notification, tagged 1 to 3, whose id falls back to the
 * battle-state notify enum member when unset. Each field uses a nullable backing value, so an
 * absent field still reads as a default but stays off the wire. Undeclared tags are parked in an
 * extension object.
 */
namespace com.bridano.v2.fight
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGangBattleStateNoti")]
    public class MessageGangBattleStateNoti : global::ProtoBuf.IExtensible
    {
        public MessageGangBattleStateNoti() {}
        
        private com.bridano.v2.fight.kFight? _id = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.fight.kFight id
        {
            // An unset id is never written, so a receiver sees an explicit id only if something
            // assigned it or set idSpecified to true.
            get { return _id ?? com.bridano.v2.fight.kFight.kMessageFight_GangBattleStateNotify_S; }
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
        
        private int? _state = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
            // Setting true on an absent state stores 0, which makes a zero state explicit and
            // serialized. Setting false discards any held value.
            set { if (value == (_state== null)) _state = value ? this.state : (int?)null; }
        }
        private bool ShouldSerializestate() { return stateSpecified; }
        private void Resetstate() { stateSpecified = false; }
        
        private int? _remain_time = null;
        /// <summary>
        /// remain_time is tag 3 here but tag 6 in the fight-state message, so the two contracts
        /// cannot be decoded as each other without fields landing in the wrong places.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"remain_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int remain_time
        {
            get { return _remain_time ?? default(int); }
            set { _remain_time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool remain_timeSpecified
        {
            get { return _remain_time != null; }
            set { if (value == (_remain_time== null)) _remain_time = value ? this.remain_time : (int?)null; }
        }
        private bool ShouldSerializeremain_time() { return remain_timeSpecified; }
        private void Resetremain_time() { remain_timeSpecified = false; }
        /// <summary>
        /// Null until protobuf-net requests it with createIfMissing true, for example when a
        /// payload carries a tag above 3.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
    
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
