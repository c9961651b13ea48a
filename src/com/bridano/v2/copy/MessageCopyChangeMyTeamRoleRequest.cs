/*
 * Defines a protobuf-net message with two optional fields, id and select_roleid. Each field keeps
 * a nullable backing value, so absent and zero stay distinct, and its getter substitutes a default
 * when nothing is stored. A paired Specified flag, read by the ShouldSerialize method, lets the
 * serializer write a field only when it was set. Fields the contract does not declare are kept in
 * the extension object, so they survive a read and rewrite.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
    [Serializable, ProtoContract(Name = @"MessageCopyChangeMyTeamRoleRequest")]
    public class MessageCopyChangeMyTeamRoleRequest : IExtensible
    {
        public MessageCopyChangeMyTeamRoleRequest() {}
        
        private kCopy? _id;
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            // An unset id reads as kCopy.kMessageCopy_ChangeMyTeamRole_C, so callers need not
            // assign it. It is still not sent unless it is assigned or idSpecified is set to true.
            get { return _id ?? kCopy.kMessageCopy_ChangeMyTeamRole_C; }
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
        private int? _select_roleid;
        [ProtoMember(2, IsRequired = false, Name = @"select_roleid", DataFormat = DataFormat.TwosComplement)]
        public int select_roleid
        {
            get { return _select_roleid ?? default(int); }
            set { _select_roleid = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool select_roleidSpecified
        {
            get { return _select_roleid != null; }
            set
            {
                if (value == (_select_roleid == null))
                    _select_roleid = value ? select_roleid : (int?) null;
            }
        }
        private bool ShouldSerializeselect_roleid() { return select_roleidSpecified; }
        private void Resetselect_roleid() { select_roleidSpecified = false; }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
