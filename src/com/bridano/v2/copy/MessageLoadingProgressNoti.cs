/*
 * Defines a protobuf-net notification that reports a progress value for a charid, along with the
 * message id. All three fields are optional. Each has a nullable backing field, a getter that
 * falls back to a default, and a Specified flag that the ShouldSerialize method passes to the
 * serializer, so only assigned fields go on the wire. Unrecognized fields read from a stream are
 * held in the extension object.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
    [Serializable, ProtoContract(Name = @"MessageLoadingProgressNoti")]
    public class MessageLoadingProgressNoti : IExtensible
    {
        /// <summary>
        /// Holds the same enum value as the id getter's fallback, cast to int so it can serve as a
        /// constant.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_LoadingProgressNoti_CS;
        public MessageLoadingProgressNoti() {}
        
        private kCopy? _id;
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            get { return _id ?? kCopy.kMessageCopy_LoadingProgressNoti_CS; }
            set { _id = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                if (value == (_id == null))
                    _id = value ? id : (kCopy?) null;
            }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        private int? _charid;
        [ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement)]
        public int charid
        {
            get { return _charid ?? default(int); }
            set { _charid = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool charidSpecified
        {
            get { return _charid != null; }
            set
            {
                if (value == (_charid == null))
                    _charid = value ? charid : (int?) null;
            }
        }
        private bool ShouldSerializecharid() { return charidSpecified; }
        private void Resetcharid() { charidSpecified = false; }
        private int? _progress;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative progress takes ten bytes
        /// on the wire while small positive values stay short.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"progress", DataFormat = DataFormat.TwosComplement)]
        public int progress
        {
            get { return _progress ?? default(int); }
            set { _progress = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool progressSpecified
        {
            get { return _progress != null; }
            set
            {
                // Example: with _progress null, setting progressSpecified to true stores 0
                // explicitly, so a later write sends progress as 0. Setting the flag to false
                // afterwards drops the field again.
                if (value == (_progress == null))
                    _progress = value ? progress : (int?) null;
            }
        }
        private bool ShouldSerializeprogress() { return progressSpecified; }
        private void Resetprogress() { progressSpecified = false; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
