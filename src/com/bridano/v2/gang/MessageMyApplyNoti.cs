// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageMyApplyNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	/// <summary>
	/// Notification whose body is a repeated int field, gang_list. It also has the optional kGang
	/// tag, which falls back to kMessageGang_Get_My_Apply_Info_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageMyApplyNoti")]
	public class MessageMyApplyNoti : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			get { return _id ?? kGang.kMessageGang_Get_My_Apply_Info_S; }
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
		/// Without IsPacked, each int gets its own field-2 key and varint. For example, the entries
		/// 1, 2, 3 take six bytes, and an empty list sends nothing.
		/// </summary>
		private readonly List<int> _gang_list = new List<int>();
		[ProtoMember(2, Name=@"gang_list", DataFormat = DataFormat.TwosComplement)]
		public List<int> gang_list
		{
			get { return _gang_list; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
