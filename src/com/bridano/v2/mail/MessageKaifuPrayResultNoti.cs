/*
 * Defines a protobuf-net message with an optional id under tag 1 and a required int result under
 * tag 2. While id is unset it reads as kMail.kMessageMail_KaifuPrayResult_S but is not written.
 * The result is always encoded, even when it is 0.
 */
namespace com.bridano.v2.mail
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageKaifuPrayResultNoti")]
	public class MessageKaifuPrayResultNoti : global::ProtoBuf.IExtensible
	{
		public MessageKaifuPrayResultNoti() {}
		
		private kMail? _id = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kMail id
		{
			// The fallback is returned only while _id is null. Assigning any value marks the field
			// as present.
			get { return _id ?? kMail.kMessageMail_KaifuPrayResult_S; }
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
		/// Required. It keeps its default of 0 unless assigned, and it is written either way.
		/// </summary>
		private int _result;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
	}
	
}
