// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gmactivity.ClientMonthCardInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gmactivity	{
	/// <summary>
	/// Entry with three required ints: card_id, today_accepted and left_days. Every one of them is
	/// written on each serialization, zeros included.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientMonthCardInfo")]
	public class ClientMonthCardInfo : IExtensible
	{

		private int _card_id;
		[ProtoMember(1, IsRequired = true, Name=@"card_id", DataFormat = DataFormat.TwosComplement)]
		public int card_id
		{
			get { return _card_id; }
			set { _card_id = value; }
		}

		private int _today_accepted;
		/// <summary>
		/// Plain int with no range check. Whatever is assigned is sent as a varint.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"today_accepted", DataFormat = DataFormat.TwosComplement)]
		public int today_accepted
		{
			get { return _today_accepted; }
			set { _today_accepted = value; }
		}

		private int _left_days;
		/// <summary>
		/// A negative value would be encoded in ten bytes under two's-complement encoding.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"left_days", DataFormat = DataFormat.TwosComplement)]
		public int left_days
		{
			get { return _left_days; }
			set { _left_days = value; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Extension storage for unknown fields, allocated only when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
