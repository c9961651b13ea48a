// Protocol class written from its callers (missing from the first commit): com.bridano.v2.Operating.MessageGetCreateOnlineAwardInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.Operating	{
	[global::System.Serializable, ProtoContract(Name=@"MessageGetCreateOnlineAwardInfo")]
	public class MessageGetCreateOnlineAwardInfo : IExtensible
	{

		/// <summary>
		/// Holds an explicitly assigned id, or null. Reading id while it is null gives
		/// kMessageOperating_GetCreateOnlineAwardInfo_C.
		/// </summary>
		private kOperating? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kOperating id
		{
			get { return _id ?? kOperating.kMessageOperating_GetCreateOnlineAwardInfo_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kOperating?)null; }
		}
		/// <summary>
		/// ShouldSerializeid and Resetid follow the protobuf-net naming pattern: field 1 is skipped
		/// unless set, and a reset clears it through idSpecified.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private IExtension extensionObject;
		/// <summary>
		/// Stores fields not declared here so that a read followed by a write keeps them.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
