/*
 * Defines a protobuf-net notification with an optional id, a required contest_id and a repeated
 * list of ClientContestSingleInfo. Unlike id, contest_id has a plain int field and no Specified
 * flag, so it is always written, and a value of 0 cannot be told apart from one never assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
using com.bridano.v2.copy;

namespace com.bridano.v2.copy
{
    [Serializable, ProtoContract(Name = @"MessageGetContestSingleInfoNoti")]
    public class MessageGetContestSingleInfoNoti : IExtensible
    {
        public const int msgIdentifity = (int)kCopy.kMessageCopy_GetContestSingleInfoNoti_CS;
        public MessageGetContestSingleInfoNoti() {}
        
        private kCopy? _id;
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            get { return _id ?? kCopy.kMessageCopy_GetContestSingleInfoNoti_CS; }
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
        /// <summary>
        /// A plain int that holds 0 until assigned; any assignment, 0 included, is serialized the
        /// same way.
        /// </summary>
        private int _contest_id;
        [ProtoMember(2, IsRequired = true, Name = @"contest_id", DataFormat = DataFormat.TwosComplement)]
        public int contest_id
        {
            get { return _contest_id; }
            set { _contest_id = value; }
        }
        /// <summary>
        /// Created once with the object and never replaced, so callers fill it with Add rather than
        /// assigning a new list.
        /// </summary>
        private readonly List<ClientContestSingleInfo> _infos = new List<ClientContestSingleInfo>();
        [ProtoMember(3, Name = @"infos", DataFormat = DataFormat.Default)]
        public List<ClientContestSingleInfo> infos
        {
            get { return _infos; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
