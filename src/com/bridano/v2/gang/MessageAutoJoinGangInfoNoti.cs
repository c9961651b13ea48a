// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageAutoJoinGangInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	[global::System.Serializable, ProtoContract(Name=@"MessageAutoJoinGangInfoNoti")]
	public class MessageAutoJoinGangInfoNoti : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			// The default id is the auto-join notification constant; whether field 1 actually
			// arrived on the wire shows only through idSpecified.
			get { return _id ?? kGang.kMessageGang_AutoJoinGangInfoNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kGang?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Initialized at construction and never replaced, so gang_list is never null.
		/// Deserialization appends each decoded ClientGangGeneralInfo in wire order.
		/// </summary>
		private readonly List<ClientGangGeneralInfo> _gang_list = new List<ClientGangGeneralInfo>();
		/// <summary>
		/// Repeated and not required: an empty list adds nothing to the output, and the receiver
		/// then sees an empty list of its own.
		/// </summary>
		[ProtoMember(2, Name=@"gang_list", DataFormat = DataFormat.Default)]
		public List<ClientGangGeneralInfo> gang_list
		{
			get { return _gang_list; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
