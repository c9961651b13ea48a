// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gmactivity.RotateInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gmactivity	{
	/// <summary>
	/// Message pairing a list of done_slot numbers with a required rotate_id; protobuf-net maps
	/// each property to the field number given in its ProtoMember attribute.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"RotateInfo")]
	public class RotateInfo : IExtensible
	{

		/// <summary>
		/// Readonly and getter-only, so protobuf-net adds decoded numbers to this existing list; a
		/// reused instance keeps its old entries unless the caller clears them.
		/// </summary>
		private readonly List<int> _done_slot = new List<int>();
		/// <summary>
		/// Not packed, so each number is written with its own tag; an empty list writes nothing for
		/// field 1.
		/// </summary>
		[ProtoMember(1, Name=@"done_slot", DataFormat = DataFormat.TwosComplement)]
		public List<int> done_slot
		{
			get { return _done_slot; }
		}

		private int _rotate_id;
		[ProtoMember(2, IsRequired = true, Name=@"rotate_id", DataFormat = DataFormat.TwosComplement)]
		public int rotate_id
		{
			get { return _rotate_id; }
			set { _rotate_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
