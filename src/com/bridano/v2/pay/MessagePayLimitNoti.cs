// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pay.MessagePayLimitNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pay	{
	[global::System.Serializable, ProtoContract(Name=@"MessagePayLimitNoti")]
	public class MessagePayLimitNoti : IExtensible
	{

		private kPay? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPay id
		{
			// An unset id reads as kMessagePayLimitNoti_S but is not written, because
			// ShouldSerializeid returns false until a value is stored.
			get { return _id ?? kPay.kMessagePayLimitNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Setting false drops an explicit id back to the default-only state; setting true pins
			// the default as an explicit value.
			set { if (value == (_id == null)) _id = value ? this.id : (kPay?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Readonly and created up front, so vlimit is never null and has no setter; deserializing
		/// appends each incoming ClientPayLimitInfo, and an empty list writes nothing for field 2.
		/// </summary>
		private readonly List<ClientPayLimitInfo> _vlimit = new List<ClientPayLimitInfo>();
		[ProtoMember(2, Name=@"vlimit", DataFormat = DataFormat.Default)]
		public List<ClientPayLimitInfo> vlimit
		{
			get { return _vlimit; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
