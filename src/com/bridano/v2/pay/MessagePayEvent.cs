// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pay.MessagePayEvent.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pay	{
	/// <summary>
	/// Wire contract for protobuf-net: the numbers 1 to 11 identify each value on the wire, so
	/// renumbering or reusing one breaks peers that read this message. Every member but id is
	/// required and is written on each serialize, even at 0 or an empty string.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessagePayEvent")]
	public class MessagePayEvent : IExtensible
	{

		/// <summary>
		/// Null means id was never set; the getter then reports a fixed default, and idSpecified
		/// and ShouldSerializeid both read this null check.
		/// </summary>
		private kPay? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPay id
		{
			get { return _id ?? kPay.kMessagePayEvent_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// True on an unset id stores the current default, so it becomes explicit and is
			// written; false on a set id clears it to null; the other two cases change nothing.
			set { if (value == (_id == null)) _id = value ? this.id : (kPay?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private string _account = "";
		[ProtoMember(2, IsRequired = true, Name=@"account", DataFormat = DataFormat.Default)]
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}

		private int _char_id;
		[ProtoMember(3, IsRequired = true, Name=@"char_id", DataFormat = DataFormat.TwosComplement)]
		public int char_id
		{
			get { return _char_id; }
			set { _char_id = value; }
		}

		private string _order_id = "";
		[ProtoMember(4, IsRequired = true, Name=@"order_id", DataFormat = DataFormat.Default)]
		public string order_id
		{
			get { return _order_id; }
			set { _order_id = value; }
		}

		private string _sign_md5 = "";
		[ProtoMember(5, IsRequired = true, Name=@"sign_md5", DataFormat = DataFormat.Default)]
		public string sign_md5
		{
			get { return _sign_md5; }
			set { _sign_md5 = value; }
		}

		/// <summary>
		/// TwosComplement is a plain varint: 1000 takes two bytes, while any negative value such as
		/// -1 takes ten.
		/// </summary>
		private int _timestamp;
		[ProtoMember(6, IsRequired = true, Name=@"timestamp", DataFormat = DataFormat.TwosComplement)]
		public int timestamp
		{
			get { return _timestamp; }
			set { _timestamp = value; }
		}

		private int _payid;
		[ProtoMember(7, IsRequired = true, Name=@"payid", DataFormat = DataFormat.TwosComplement)]
		public int payid
		{
			get { return _payid; }
			set { _payid = value; }
		}

		private int _rmb;
		[ProtoMember(8, IsRequired = true, Name=@"rmb", DataFormat = DataFormat.TwosComplement)]
		public int rmb
		{
			get { return _rmb; }
			set { _rmb = value; }
		}

		private int _buycount;
		[ProtoMember(9, IsRequired = true, Name=@"buycount", DataFormat = DataFormat.TwosComplement)]
		public int buycount
		{
			get { return _buycount; }
			set { _buycount = value; }
		}

		private int _payactid;
		[ProtoMember(10, IsRequired = true, Name=@"payactid", DataFormat = DataFormat.TwosComplement)]
		public int payactid
		{
			get { return _payactid; }
			set { _payactid = value; }
		}

		private int _param;
		[ProtoMember(11, IsRequired = true, Name=@"param", DataFormat = DataFormat.TwosComplement)]
		public int param
		{
			get { return _param; }
			set { _param = value; }
		}

		/// <summary>
		/// Keeps fields whose numbers this class does not declare, so they survive a read and
		/// rewrite; it is only created when GetExtensionObject is called with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
