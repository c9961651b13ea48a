/*
 * Defines the request and response contracts for opening a box. The request carries two required
 * fields, copyid and boxid. The response echoes those two fields and adds a repeated drops list.
 * Both use an optional field 1 whose getter falls back to that message's own kind, and both keep
 * unknown fields in an extension object so they survive a round trip.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace com.bridano.v2.copy
{

    [global::ProtoBuf.ProtoContract(Name = @"MessageOpenBoxRequest")]
    [global::System.Serializable]
    public class MessageOpenBoxRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means field 1 was not set; the getter then reports the request's own kind, but
        /// nothing is written for it.
        /// </summary>
        private kCopy? _id;
        private int _copyid;
        private int _boxid;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kCopy id
        {
            get { return _id ?? kCopy.kMessageCopy_OpenBoxRequest_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            // Only a change of state acts: setting true on an unset id pins the default kind so it
            // is emitted, and setting false clears it.
            set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
        }
        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        /// <summary>
        /// Both copyid and boxid are required and plain ints, so they are always written, even when
        /// 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int copyid
        {
            get { return _copyid; }
            set { _copyid = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"boxid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int boxid
        {
            get { return _boxid; }
            set { _boxid = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"MessageOpenBoxResponse")]
    [global::System.Serializable]
    public class MessageOpenBoxResponse : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Integer form of the default that the response's id getter falls back to.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_OpenBoxResponse_S;
        private kCopy? _id;
        private int _copyid;
        private int _boxid;

        /// <summary>
        /// Readonly with no setter; entries are added in place, and an empty list writes nothing
        /// for field 4.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _drops = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kCopy id
        {
            // The fallback is the response kind, so a response missing field 1 still identifies
            // itself.
            get { return _id ?? kCopy.kMessageCopy_OpenBoxResponse_S; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
        }
        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int copyid
        {
            get { return _copyid; }
            set { _copyid = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"boxid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int boxid
        {
            get { return _boxid; }
            set { _boxid = value; }
        }

        [global::ProtoBuf.ProtoMember(4, Name = @"drops", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> drops
        {
            get { return _drops; }
        }

        /// <summary>
        /// Hands the library the store for unknown fields, created only when createIfMissing is
        /// true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
