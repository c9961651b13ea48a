// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageSearchGangNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	/// <summary>
	/// Notification carrying one required nested ClientGangGeneralInfo in field 2. It also has the
	/// optional kGang tag, read as kMessageGang_Search_Gang_S when unset.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageSearchGangNoti")]
	public class MessageSearchGangNoti : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			get { return _id ?? kGang.kMessageGang_Search_Gang_S; }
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
		/// Despite the name, this holds a single ClientGangGeneralInfo, not a collection. It is
		/// null until assigned or read from the wire, and the setter stores the reference as given.
		/// </summary>
		private ClientGangGeneralInfo _gang_list;
		[ProtoMember(2, IsRequired = true, Name=@"gang_list", DataFormat = DataFormat.Default)]
		public ClientGangGeneralInfo gang_list
		{
			get { return _gang_list; }
			set { _gang_list = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
