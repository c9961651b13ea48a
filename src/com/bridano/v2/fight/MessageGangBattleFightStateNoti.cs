/*
 * Defines a protobuf-net message with six optional fields, tagged 1 to 6, that is read or written
 * as one notification. Each field keeps a nullable backing value, and null means the field is
 * absent. The public getter substitutes a fallback for an absent value, and the Specified property
 * reports or toggles presence. The private ShouldSerialize and Reset methods expose that presence
 * to protobuf-net, so absent fields are left off the wire. Unrecognised tags met while reading are
 * kept in a lazily created extension object instead of being dropped.
 */
namespace com.bridano.v2.fight
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGangBattleFightStateNoti")]
    public class MessageGangBattleFightStateNoti : global::ProtoBuf.IExtensible
    {
        public MessageGangBattleFightStateNoti() {}
        
        /// <summary>
        /// Null means id was never set or received. The getter then reports the fight-state notify
        /// enum member, but the field is only written once something assigns it.
        /// </summary>
        private com.bridano.v2.fight.kFight? _id = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public com.bridano.v2.fight.kFight id
        {
            get { return _id ?? com.bridano.v2.fight.kFight.kMessageFight_GangBattleFightStateNotify_S; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            // Acts only on a real change of presence. Setting true while null stores the current
            // getter result, so the fallback id becomes explicit, and setting false while set
            // clears it. Any other call does nothing.
            set { if (value == (_id== null)) _id = value ? this.id : (com.bridano.v2.fight.kFight?)null; }
        }
        /// <summary>
        /// Serializers find ShouldSerialize and Reset methods by matching the property name, so
        /// renaming a property without renaming these breaks the link to its presence check.
        /// </summary>
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        
        /// <summary>
        /// An absent state reads as 0, so callers must check stateSpecified to tell an unset state
        /// from an explicit 0.
        /// </summary>
        private int? _state = null;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative state takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state ?? default(int); }
            // Any assignment, including 0, marks the field present, so it will be serialized.
            set { _state = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool stateSpecified
        {
            get { return _state != null; }
            set { if (value == (_state== null)) _state = value ? this.state : (int?)null; }
        }
        private bool ShouldSerializestate() { return stateSpecified; }
        private void Resetstate() { stateSpecified = false; }
        
        private int? _friend_place = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"friend_place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int friend_place
        {
            get { return _friend_place ?? default(int); }
            set { _friend_place = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool friend_placeSpecified
        {
            get { return _friend_place != null; }
            // Example: with friend_place unset, setting friend_placeSpecified to true stores 0,
            // and the field is then sent as 0. Setting it back to false restores absence.
            set { if (value == (_friend_place== null)) _friend_place = value ? this.friend_place : (int?)null; }
        }
        private bool ShouldSerializefriend_place() { return friend_placeSpecified; }
        private void Resetfriend_place() { friend_placeSpecified = false; }
        
        private int? _enemy_place = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"enemy_place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int enemy_place
        {
            get { return _enemy_place ?? default(int); }
            set { _enemy_place = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool enemy_placeSpecified
        {
            get { return _enemy_place != null; }
            set { if (value == (_enemy_place== null)) _enemy_place = value ? this.enemy_place : (int?)null; }
        }
        private bool ShouldSerializeenemy_place() { return enemy_placeSpecified; }
        private void Resetenemy_place() { enemy_placeSpecified = false; }
        
        private int? _winside = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"winside", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int winside
        {
            get { return _winside ?? default(int); }
            set { _winside = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool winsideSpecified
        {
            get { return _winside != null; }
            set { if (value == (_winside== null)) _winside = value ? this.winside : (int?)null; }
        }
        private bool ShouldSerializewinside() { return winsideSpecified; }
        private void Resetwinside() { winsideSpecified = false; }
        
        /// <summary>
        /// Tag 6 is the highest in use. A new field needs an unused tag, because reusing one would
        /// make existing payloads decode into the wrong field.
        /// </summary>
        private int? _remain_time = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"remain_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Stays null until protobuf-net asks for it with createIfMissing true, which happens when
        /// reading meets a tag this class does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
