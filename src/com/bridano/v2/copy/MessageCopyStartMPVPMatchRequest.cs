/*
 * Defines a protobuf-net message with an optional id and an optional boolean doit. Each field
 * stores null until it is assigned, so the serializer, through the Specified flags and
 * ShouldSerialize methods, leaves out fields that were never set.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
    [Serializable, ProtoContract(Name = @"MessageCopyStartMPVPMatchRequest")]
    public class MessageCopyStartMPVPMatchRequest : IExtensible
    {
        public MessageCopyStartMPVPMatchRequest() {}
        
        private kCopy? _id;
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            get { return _id ?? kCopy.kMessageCopy_StartMPVPMatch_C; }
            set { _id = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set
            {
                // Only a real change acts: turning the flag on while the field is null stores the
                // getter's default (here the enum constant) as an explicit value. Turning it off
                // while the field is set clears it back to null, and any other call leaves the
                // field alone.
                if (value == (_id == null))
                    _id = value ? id : (kCopy?) null;
            }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }
        private bool? _doit;
        [ProtoMember(2, IsRequired = false, Name = @"doit", DataFormat = DataFormat.Default)]
        public bool doit
        {
            // An absent doit reads as false, so check doitSpecified to tell an unset value from an
            // explicit false.
            get { return _doit ?? default(bool); }
            set { _doit = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool doitSpecified
        {
            get { return _doit != null; }
            set
            {
                if (value == (_doit == null))
                    _doit = value ? doit : (bool?) null;
            }
        }
        private bool ShouldSerializedoit() { return doitSpecified; }
        private void Resetdoit() { doitSpecified = false; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
