// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageZhuanYunInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	/// <summary>
	/// Notification made of the id, a repeated int list zy_infos, and two required scalars,
	/// flee_count and set_over. A reader fills zy_infos by appending, while the scalars are
	/// overwritten.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageZhuanYunInfoNoti")]
	public class MessageZhuanYunInfoNoti : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			// With no id assigned, the getter reports kMessageChar_ZhuanYunInfo_S, even though the
			// enum type here is kGang.
			get { return _id ?? kGang.kMessageChar_ZhuanYunInfo_S; }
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
		/// Created once and exposed without a setter, so the reference never changes.
		/// Deserialization appends into it, and callers fill it with Add. Packed encoding is not
		/// requested, so each element is its own tagged field 2. An empty list writes nothing.
		/// </summary>
		private readonly List<int> _zy_infos = new List<int>();
		[ProtoMember(2, Name=@"zy_infos", DataFormat = DataFormat.TwosComplement)]
		public List<int> zy_infos
		{
			get { return _zy_infos; }
		}

		private int _flee_count;
		[ProtoMember(3, IsRequired = true, Name=@"flee_count", DataFormat = DataFormat.TwosComplement)]
		public int flee_count
		{
			get { return _flee_count; }
			set { _flee_count = value; }
		}

		private bool _set_over;
		/// <summary>
		/// Sent as a varint holding 0 or 1. Being required, false is written too and is not
		/// skipped.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"set_over", DataFormat = DataFormat.Default)]
		public bool set_over
		{
			get { return _set_over; }
			set { _set_over = value; }
		}

		/// <summary>
		/// Keeps fields that this contract does not declare, so they survive a read-then-write
		/// round trip. The holder is created only when createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
