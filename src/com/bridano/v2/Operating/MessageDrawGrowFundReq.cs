// Protocol class written from its callers (missing from the first commit): com.bridano.v2.Operating.MessageDrawGrowFundReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.Operating	{
	[global::System.Serializable, ProtoContract(Name=@"MessageDrawGrowFundReq")]
	public class MessageDrawGrowFundReq : IExtensible
	{

		/// <summary>
		/// Nullable backing store: null marks id as unset, and the getter returns
		/// kMessageOperating_DrawGrowFund_C in its place.
		/// </summary>
		private kOperating? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kOperating id
		{
			get { return _id ?? kOperating.kMessageOperating_DrawGrowFund_C; }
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
		/// protobuf-net checks this by name before writing field 1, so an unset id is skipped.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required field 2 with twos-complement encoding. It is always sent, so 0 goes on the wire
		/// when no level_id was assigned.
		/// </summary>
		private int _level_id;
		[ProtoMember(2, IsRequired = true, Name=@"level_id", DataFormat = DataFormat.TwosComplement)]
		public int level_id
		{
			get { return _level_id; }
			set { _level_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
