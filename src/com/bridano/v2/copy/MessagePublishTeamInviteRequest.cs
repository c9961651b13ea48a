/*
 * Defines a protobuf-net contract holding only the optional kCopy id, which falls back to
 * kMessageCopy_PublishTeamInvite_C. That is the same enum member that msgIdentifity casts to int.
 */
namespace com.bridano.v2.copy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessagePublishTeamInviteRequest")]
	public  class MessagePublishTeamInviteRequest : global::ProtoBuf.IExtensible
	{
		public const int msgIdentifity = (int)com.bridano.v2.copy.kCopy.kMessageCopy_PublishTeamInvite_C;
		private com.bridano.v2.copy.kCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.copy.kCopy id
		{
			get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_PublishTeamInvite_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// The setter acts only on a change of state. Setting true on an unset id stores the
			// fallback value, so tag 1 is written. Setting false clears it, and tag 1 is skipped.
			set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
