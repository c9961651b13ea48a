/*
 * Serializes a client request with an optional id and an optional multiplier through protobuf-net.
 * Each optional field sits in a nullable backing field: the getter substitutes a fallback, the
 * Specified flag reports whether a value is really stored, and ShouldSerialize and Reset let
 * protobuf-net skip or clear absent fields.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
    /// <summary>
    /// Client request that sets a team reward multiplier. The id defaults to
    /// kMessageCopy_SetSecretTeamAward_C when unset.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MessageSetSecretTeamAwardRequest")]
    public class MessageSetSecretTeamAwardRequest : IExtensible
    {
        /// <summary>
        /// The same constant the id getter falls back to, exposed as an int.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_SetSecretTeamAward_C;
        public MessageSetSecretTeamAwardRequest() {}
        
        private kCopy? _id;
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            // An unset id still reads as this constant, yet is not written because idSpecified
            // stays false.
            get { return _id ?? kCopy.kMessageCopy_SetSecretTeamAward_C; }
            set { _id = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                // Acts only when the flag disagrees with current presence. Setting true on a fresh
                // instance stores the fallback constant explicitly, so it will be written; setting
                // false clears it.
                if (value == (_id == null))
                    _id = value ? id : (kCopy?) null;
            }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        /// <summary>
        /// No range is enforced here, and absent reads as 0. With TwosComplement a negative value
        /// costs a full 10-byte varint: -1 takes 10 bytes, while 2 takes 1.
        /// </summary>
        private int? _multiple;
        [ProtoMember(2, IsRequired = false, Name = @"multiple", DataFormat = DataFormat.TwosComplement)]
        public int multiple
        {
            get { return _multiple ?? default(int); }
            set { _multiple = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool multipleSpecified
        {
            get { return _multiple != null; }
            set
            {
                // Setting multipleSpecified true while absent stores 0, which is then sent on the
                // wire.
                if (value == (_multiple == null))
                    _multiple = value ? multiple : (int?) null;
            }
        }
        private bool ShouldSerializemultiple() { return multipleSpecified; }
        private void Resetmultiple() { multipleSpecified = false; }
        /// <summary>
        /// Holds unknown fields read during decoding; it is created only when createIfMissing is
        /// true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
