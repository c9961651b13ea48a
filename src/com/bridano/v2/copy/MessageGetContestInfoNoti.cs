/*
 * Defines a protobuf-net notification with an id, an optional contest_id and a repeated list of
 * ClientContestInfo entries. The optional scalars use nullable fields with Specified flags, so
 * only assigned values are written. The list is always present and is serialized element by
 * element. The msgIdentifity constant holds the same enum value as the id default as a
 * compile-time int, so it can be used where a constant is required, such as a switch case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
using com.bridano.v2.copy;

namespace com.bridano.v2.copy
{
    [Serializable, ProtoContract(Name = @"MessageGetContestInfoNoti")]
    public class MessageGetContestInfoNoti : IExtensible
    {
        public const int msgIdentifity = (int)kCopy.kMessageCopy_GetContestInfoNoti_CS;
        public MessageGetContestInfoNoti() {}
        
        private kCopy? _id;
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            get { return _id ?? kCopy.kMessageCopy_GetContestInfoNoti_CS; }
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
        private int? _contest_id;
        [ProtoMember(2, IsRequired = false, Name = @"contest_id", DataFormat = DataFormat.TwosComplement)]
        public int contest_id
        {
            // Reads as 0 when absent; contest_idSpecified tells that apart from an explicit 0.
            get { return _contest_id ?? default(int); }
            set { _contest_id = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool contest_idSpecified
        {
            get { return _contest_id != null; }
            set
            {
                if (value == (_contest_id == null))
                    _contest_id = value ? contest_id : (int?) null;
            }
        }
        private bool ShouldSerializecontest_id() { return contest_idSpecified; }
        private void Resetcontest_id() { contest_idSpecified = false; }
        /// <summary>
        /// The list is readonly and has no setter, so it is never null. Deserialization adds into
        /// this same instance, and an empty list writes no field 3 entries.
        /// </summary>
        private readonly List<ClientContestInfo> _infos = new List<ClientContestInfo>();
        [ProtoMember(3, Name = @"infos", DataFormat = DataFormat.Default)]
        public List<ClientContestInfo> infos
        {
            get { return _infos; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
