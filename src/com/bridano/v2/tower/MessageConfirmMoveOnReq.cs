// Protocol class written from its callers (missing from the first commit): com.bridano.v2.tower.MessageConfirmMoveOnReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.tower	{
	/// <summary>
	/// A client request that carries one move step. Its id tags the message kind and reads as
	/// kTower.kMessageTower_ConfirmMoveOn_C until it is set.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageConfirmMoveOnReq")]
	public class MessageConfirmMoveOnReq : IExtensible
	{

		/// <summary>
		/// Null means id was never set or was cleared. The getter still returns the default then,
		/// so idSpecified is the only way to tell the two cases apart.
		/// </summary>
		private kTower? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kTower id
		{
			get { return _id ?? kTower.kMessageTower_ConfirmMoveOn_C; }
			set { _id = value; }
		}
		/// <summary>
		/// Setting true on an unset id stores the default explicitly. For example, on a fresh
		/// object value true equals (_id == null) true, so _id becomes
		/// kMessageTower_ConfirmMoveOn_C. Setting false clears it, and a value that matches the
		/// current state changes nothing.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kTower?)null; }
		}
		/// <summary>
		/// protobuf-net calls this to decide whether to write field 1, so id goes on the wire only
		/// once it has been set.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _move_step;
		/// <summary>
		/// Required: the step is written every time, 0 included, and a negative step encodes as a
		/// ten-byte varint.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"move_step", DataFormat = DataFormat.TwosComplement)]
		public int move_step
		{
			get { return _move_step; }
			set { _move_step = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
