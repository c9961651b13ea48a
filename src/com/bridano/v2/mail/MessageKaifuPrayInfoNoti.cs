/*
 * Defines a protobuf-net message with an optional id under tag 1 and two required ints, pay_index
 * (tag 2) and pray_index (tag 3). While id is unset it reads as
 * kMail.kMessageMail_KaifuPrayInfoNoti_S but is not written. The two indexes are always encoded,
 * even when they are 0.
 */
namespace com.bridano.v2.mail
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageKaifuPrayInfoNoti")]
	public class MessageKaifuPrayInfoNoti : global::ProtoBuf.IExtensible
	{
		public MessageKaifuPrayInfoNoti() {}
		
		private kMail? _id = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kMail id
		{
			// The fallback is returned only while _id is null. Assigning any value marks the field
			// as present, so it will be serialized.
			get { return _id ?? kMail.kMessageMail_KaifuPrayInfoNoti_S; }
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
		/// Required. It defaults to 0 when the field is never set, and that 0 is still written.
		/// </summary>
		private int _pay_index;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pay_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pay_index
		{
			get { return _pay_index; }
			set { _pay_index = value; }
		}
		/// <summary>
		/// Required and encoded as a plain varint. A negative value takes ten bytes on the wire.
		/// </summary>
		private int _pray_index;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pray_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pray_index
		{
			get { return _pray_index; }
			set { _pray_index = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
	}
	
}
