// Protocol class written from its callers (missing from the first commit): com.bridano.v2.relay.PlayerInput.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.relay	{
	/// <summary>
	/// One input record made of three required ints. It appears in FrameData.inputs and in
	/// MessageRelayServerPlayerInputReq.input.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"PlayerInput")]
	public class PlayerInput : IExtensible
	{

		private int _type;
		/// <summary>
		/// All three fields are always written, so an all-zero input still produces three fields on
		/// the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private int _charid;
		[ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		private int _keycode;
		/// <summary>
		/// A plain signed int with no range check here. Negative values encode in ten bytes.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"keycode", DataFormat = DataFormat.TwosComplement)]
		public int keycode
		{
			get { return _keycode; }
			set { _keycode = value; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Unknown fields read into this object are kept here and written back out, so
		/// round-tripping does not lose them.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
