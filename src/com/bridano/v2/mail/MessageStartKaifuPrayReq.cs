/*
 * Defines a protobuf-net message whose only field is an optional id under tag 1. While id is
 * unset, reading it returns kMail.kMessageMail_StartKaifuPrayRequest_C, but idSpecified stays
 * false and no id bytes are written. Setting id, or setting idSpecified to true, makes the field
 * explicit so that it is encoded.
 */
namespace com.bridano.v2.mail
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageStartKaifuPrayReq")]
	public class MessageStartKaifuPrayReq : global::ProtoBuf.IExtensible
	{
		public MessageStartKaifuPrayReq() {}
		
		private kMail? _id = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kMail id
		{
			// The fallback is returned only while _id is null. Assigning any value, including this
			// same one, marks the field as present.
			get { return _id ?? kMail.kMessageMail_StartKaifuPrayRequest_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				// Setting true while unset stores the fallback enum value, making it explicit.
				// Setting false clears it. A setting that matches the current state changes
				// nothing.
				if (value == (_id == null))
					_id = value ? this.id : (kMail?)null;
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
	}
	
}
