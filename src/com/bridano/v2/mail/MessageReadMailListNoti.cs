/*
 * Defines a protobuf-net message with an optional id under tag 1 and a repeated list of
 * ProtoKeyValue entries under tag 10. While id is unset it reads as
 * kMail.kMessageMail_ReadMailListNoti_S but is not written. Each list entry is encoded as its own
 * nested message.
 */
namespace com.bridano.v2.mail
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageReadMailListNoti")]
	public class MessageReadMailListNoti : global::ProtoBuf.IExtensible
	{
		public MessageReadMailListNoti() {}
		
		private kMail? _id = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kMail id
		{
			// The fallback is returned only while _id is null. Assigning any value marks the field
			// as present.
			get { return _id ?? kMail.kMessageMail_ReadMailListNoti_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				// Setting true while unset stores the fallback enum value. Setting false clears
				// it. A setting that matches the current state changes nothing.
				if (value == (_id == null))
					_id = value ? this.id : (kMail?)null;
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		/// <summary>
		/// The list is readonly and starts empty, never null. Deserialization adds entries to it,
		/// and an empty list writes nothing under tag 10.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> _vkv = new global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue>();
		[global::ProtoBuf.ProtoMember(10, Name=@"vkv", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<com.bridano.v2.def.ProtoKeyValue> vkv
		{
			get { return _vkv; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
	}
	
}
