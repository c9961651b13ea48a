// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageGetKickedInfoRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	/// <summary>
	/// Request carrying a required kGangType in field 2 after the optional kGang tag. The tag falls
	/// back to kMessageGang_Get_Kicked_Info_C.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageGetKickedInfoRequest")]
	public class MessageGetKickedInfoRequest : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			get { return _id ?? kGang.kMessageGang_Get_Kicked_Info_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// idSpecified = true on an unset tag stores kMessageGang_Get_Kicked_Info_C.
			// idSpecified = false drops any stored tag, and field 1 is then omitted.
			set { if (value == (_id == null)) _id = value ? this.id : (kGang?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required and encoded as a varint of the enum's underlying value. An unassigned instance
		/// sends the enum's zero value.
		/// </summary>
		private kGangType _gang_type;
		[ProtoMember(2, IsRequired = true, Name=@"gang_type", DataFormat = DataFormat.TwosComplement)]
		public kGangType gang_type
		{
			get { return _gang_type; }
			set { _gang_type = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
