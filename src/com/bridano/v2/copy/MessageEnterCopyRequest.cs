/*
 * Defines a protobuf-net contract whose only member is the optional kCopy id. When the id is never
 * set, or is cleared through idSpecified, nothing is written for tag 1. A reader still sees
 * kMessageCopy_EnterCopy_C from the getter's fallback.
 */
namespace com.bridano.v2.copy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageEnterCopyRequest")]
	public  class MessageEnterCopyRequest : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.copy.kCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.copy.kCopy id
		{
			get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_EnterCopy_C; }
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
		/// This field is created on demand by Extensible.GetExtensionObject when createIfMissing is
		/// true. It holds fields that this contract does not declare.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
