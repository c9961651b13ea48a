/*
 * Defines a protobuf-net contract with an optional kCopy id, which falls back to
 * kMessageCopy_DismissTeam_C when unset, and a required teamid. Tags that are read but not
 * declared here are kept in the extension object.
 */
namespace com.bridano.v2.copy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageDismissTeam")]
	public  class MessageDismissTeam : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.copy.kCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.copy.kCopy id
		{
			get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_DismissTeam_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// This required field has no nullable backing field and no Specified flag. It is always
		/// written, including 0, and a message read without tag 2 leaves it at 0.
		/// </summary>
		private int _teamid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamid
		{
			get { return _teamid; }
			set { _teamid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
