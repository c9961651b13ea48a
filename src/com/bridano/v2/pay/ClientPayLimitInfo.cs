// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pay.ClientPayLimitInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pay	{
	/// <summary>
	/// Entry pairing a pay_id with a buy_count, both required ints. Unlike the messages, it has no
	/// kItem or kPay tag.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientPayLimitInfo")]
	public class ClientPayLimitInfo : IExtensible
	{

		private int _pay_id;
		[ProtoMember(1, IsRequired = true, Name=@"pay_id", DataFormat = DataFormat.TwosComplement)]
		public int pay_id
		{
			get { return _pay_id; }
			set { _pay_id = value; }
		}

		/// <summary>
		/// Always written, so a zero count still appears. A fresh instance writes four bytes: a tag
		/// and a zero for each field.
		/// </summary>
		private int _buy_count;
		[ProtoMember(2, IsRequired = true, Name=@"buy_count", DataFormat = DataFormat.TwosComplement)]
		public int buy_count
		{
			get { return _buy_count; }
			set { _buy_count = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
