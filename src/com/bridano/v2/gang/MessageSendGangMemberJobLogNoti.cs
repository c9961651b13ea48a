// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageSendGangMemberJobLogNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	/// <summary>
	/// Notification whose body is a repeated list of AttrKeyValue entries in logs. It also carries
	/// the optional kGang tag, whose fallback is kMessageGang_Send_GangMemberJobLog_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageSendGangMemberJobLogNoti")]
	public class MessageSendGangMemberJobLogNoti : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			get { return _id ?? kGang.kMessageGang_Send_GangMemberJobLog_S; }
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
		/// The list is readonly and has no setter. Each element is written as a nested message
		/// under field 2, deserialization appends to this list, and an empty list adds no bytes.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _logs = new List<com.bridano.v2.character.AttrKeyValue>();
		[ProtoMember(2, Name=@"logs", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> logs
		{
			get { return _logs; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
