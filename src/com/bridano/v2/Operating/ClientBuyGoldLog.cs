// Protocol class written from its callers (missing from the first commit): com.bridano.v2.Operating.ClientBuyGoldLog.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.Operating	{
	/// <summary>
	/// Five required fields, numbered 1 to 5, make up one row of the logs list in
	/// MessageBuyGoldNoti. Because each field is required, all five are written on every serialize,
	/// even when a value is zero.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientBuyGoldLog")]
	public class ClientBuyGoldLog : IExtensible
	{

		/// <summary>
		/// Starts as an empty string rather than null, so a fresh instance already holds a value
		/// for this required field.
		/// </summary>
		private string _role_name = "";
		[ProtoMember(1, IsRequired = true, Name=@"role_name", DataFormat = DataFormat.Default)]
		public string role_name
		{
			get { return _role_name; }
			set { _role_name = value; }
		}

		private int _role_id;
		[ProtoMember(2, IsRequired = true, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
		public int role_id
		{
			get { return _role_id; }
			set { _role_id = value; }
		}

		private int _time;
		[ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}

		private int _use_gold;
		[ProtoMember(4, IsRequired = true, Name=@"use_gold", DataFormat = DataFormat.TwosComplement)]
		public int use_gold
		{
			get { return _use_gold; }
			set { _use_gold = value; }
		}

		private int _get_gold;
		[ProtoMember(5, IsRequired = true, Name=@"get_gold", DataFormat = DataFormat.TwosComplement)]
		public int get_gold
		{
			get { return _get_gold; }
			set { _get_gold = value; }
		}

		/// <summary>
		/// Holds fields whose numbers this class does not declare, so they can be carried through a
		/// read and a later write. GetExtensionObject creates it lazily, only when createIfMissing
		/// is true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
