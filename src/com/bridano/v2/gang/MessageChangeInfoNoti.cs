// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageChangeInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	/// <summary>
	/// Mixes required fields (2, 3) with repeated fields (4, 5) and optional fields (1, 6); each
	/// optional field has its own Specified and ShouldSerialize pair.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageChangeInfoNoti")]
	public class MessageChangeInfoNoti : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			get { return _id ?? kGang.kMessageGang_ChangeInfo_S; }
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

		private kGangChangeType _changetype;
		/// <summary>
		/// Required, so the enum goes out as its underlying integer on every send, including the
		/// zero member.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"changetype", DataFormat = DataFormat.TwosComplement)]
		public kGangChangeType changetype
		{
			get { return _changetype; }
			set { _changetype = value; }
		}

		private ClientGangDetailInfo _own_gang_detail_info;
		/// <summary>
		/// Required sub-message, encoded as a length-delimited nested ClientGangDetailInfo; it
		/// stays null until assigned.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"own_gang_detail_info", DataFormat = DataFormat.Default)]
		public ClientGangDetailInfo own_gang_detail_info
		{
			get { return _own_gang_detail_info; }
			set { _own_gang_detail_info = value; }
		}

		/// <summary>
		/// Readonly list that decoding appends to; an empty list writes no field 4 entries.
		/// </summary>
		private readonly List<ClientGangMemberInfo> _newersInfo = new List<ClientGangMemberInfo>();
		[ProtoMember(4, Name=@"newersInfo", DataFormat = DataFormat.Default)]
		public List<ClientGangMemberInfo> newersInfo
		{
			get { return _newersInfo; }
		}

		private readonly List<int> _exitlist = new List<int>();
		/// <summary>
		/// Not marked packed, so each int goes out as a separate varint under field 5, and a
		/// negative entry costs ten bytes.
		/// </summary>
		[ProtoMember(5, Name=@"exitlist", DataFormat = DataFormat.TwosComplement)]
		public List<int> exitlist
		{
			get { return _exitlist; }
		}

		/// <summary>
		/// Optional like id: null means field 6 was neither received nor set.
		/// </summary>
		private kGangType? _gang_type;
		[ProtoMember(6, IsRequired = false, Name=@"gang_type", DataFormat = DataFormat.TwosComplement)]
		public kGangType gang_type
		{
			// When the field is absent, the getter yields default(kGangType), the enum's zero
			// value. A caller must check gang_typeSpecified to tell "not sent" from "sent as
			// zero".
			get { return _gang_type ?? default(kGangType); }
			set { _gang_type = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool gang_typeSpecified
		{
			get { return _gang_type != null; }
			// Follows the same rule as idSpecified: true on null stores the zero value explicitly,
			// and false on a set value clears it.
			set { if (value == (_gang_type == null)) _gang_type = value ? this.gang_type : (kGangType?)null; }
		}
		private bool ShouldSerializegang_type() { return gang_typeSpecified; }
		private void Resetgang_type() { gang_typeSpecified = false; }

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
