// Protocol class written from its callers (missing from the first commit): com.bridano.v2.relay.FrameData.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.relay	{
	/// <summary>
	/// One numbered frame together with the inputs collected for it. frame is always written, even
	/// when it is zero.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"FrameData")]
	public class FrameData : IExtensible
	{

		private int _frame;
		[ProtoMember(1, IsRequired = true, Name=@"frame", DataFormat = DataFormat.TwosComplement)]
		public int frame
		{
			get { return _frame; }
			set { _frame = value; }
		}

		/// <summary>
		/// Each PlayerInput goes out as a separate length-prefixed sub-message under field 2, in
		/// list order. An empty list writes nothing for this field.
		/// </summary>
		private readonly List<PlayerInput> _inputs = new List<PlayerInput>();
		[ProtoMember(2, Name=@"inputs", DataFormat = DataFormat.Default)]
		public List<PlayerInput> inputs
		{
			get { return _inputs; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
