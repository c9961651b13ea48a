// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessageRandomSerialNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageRandomSerialNoti")]
	public class MessageRandomSerialNoti : IExtensible
	{

		/// <summary>
		/// Null means field 1 is skipped when encoding.
		/// </summary>
		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// Defaults to kMessageCopy_RandomSerialNoti_S, matching msgIdentifity.
			get { return _id ?? kCopy.kMessageCopy_RandomSerialNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a change matters: true stores the default when unset, and false clears a set
			// value.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Values keep the order they were added in, and duplicates stay. The list itself cannot be
		/// swapped, only cleared or filled.
		/// </summary>
		private readonly List<int> _rands = new List<int>();
		/// <summary>
		/// Unpacked: each int is its own tag plus varint, and an empty list writes no field 2.
		/// </summary>
		[ProtoMember(2, Name=@"rands", DataFormat = DataFormat.TwosComplement)]
		public List<int> rands
		{
			get { return _rands; }
		}

		/// <summary>
		/// Integer copy of the default id.
		/// </summary>
		public const int msgIdentifity = (int)kCopy.kMessageCopy_RandomSerialNoti_S;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
