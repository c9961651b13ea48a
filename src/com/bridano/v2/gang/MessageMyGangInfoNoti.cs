// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageMyGangInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	/// <summary>
	/// Notification carrying one required nested ClientGangDetailInfo in field 2. It also has the
	/// optional kGang tag, whose fallback is kMessageGang_My_Gang_Info_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageMyGangInfoNoti")]
	public class MessageMyGangInfoNoti : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			get { return _id ?? kGang.kMessageGang_My_Gang_Info_S; }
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
		/// Starts null and is filled only by assignment or by deserialization. The setter keeps the
		/// given reference, so later changes to that object are visible here.
		/// </summary>
		private ClientGangDetailInfo _ownDetailInfo;
		[ProtoMember(2, IsRequired = true, Name=@"ownDetailInfo", DataFormat = DataFormat.Default)]
		public ClientGangDetailInfo ownDetailInfo
		{
			get { return _ownDetailInfo; }
			set { _ownDetailInfo = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
