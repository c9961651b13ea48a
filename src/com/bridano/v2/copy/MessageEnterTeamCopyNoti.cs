/*
 * Defines a protobuf-net contract with an optional kCopy id and an optional copyid. Both use
 * nullable backing fields, and their getters fall back to kMessageCopy_EnterTeamCopyNoti_S and 0.
 * The Specified flags, used through ShouldSerialize and Reset, decide whether tags 1 and 2 are
 * written.
 */
namespace com.bridano.v2.copy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageEnterTeamCopyNoti")]
	public  class MessageEnterTeamCopyNoti : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This constant equals the int value of the id getter's fallback, so an unset id and this
		/// constant name the same message.
		/// </summary>
		public const int msgIdentifity = (int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterTeamCopyNoti_S;
		private com.bridano.v2.copy.kCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.copy.kCopy id
		{
			get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_EnterTeamCopyNoti_S; }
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

		private int? _copyid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int copyid
		{
			// A value of 0 here may mean either unset or an explicit 0, and copyidSpecified tells
			// the two apart.
			get { return _copyid ?? default(int); }
			set { _copyid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool copyidSpecified
		{
			get { return _copyid != null; }
			set { if (value == (_copyid == null)) _copyid = value ? this.copyid : (int?)null; }
		}
		private bool ShouldSerializecopyid() { return copyidSpecified; }
		private void Resetcopyid() { copyidSpecified = false; }

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
