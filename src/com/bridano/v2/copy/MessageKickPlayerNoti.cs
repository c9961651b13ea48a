/*
 * Defines a protobuf-net contract with an optional kCopy id, which falls back to
 * kMessageCopy_KickPlayerNoti_CS, and a required charid. The id is written only when idSpecified
 * is true, while charid is always written.
 */
namespace com.bridano.v2.copy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageKickPlayerNoti")]
	public  class MessageKickPlayerNoti : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.copy.kCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.copy.kCopy id
		{
			// An unset id still reads as the fallback value shown here, so check idSpecified to
			// see whether one was set.
			get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_KickPlayerNoti_CS; }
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
		/// There is no nullable backing field, so a charid of 0 is written as is. A reader cannot
		/// tell it apart from a message that lacked tag 2.
		/// </summary>
		private int _charid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
