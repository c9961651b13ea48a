// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gmactivity.ActivityInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gmactivity	{
	/// <summary>
	/// Entry carrying two required ints, lefttime and actid, both written even when they are zero.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ActivityInfo")]
	public class ActivityInfo : IExtensible
	{
		/// <summary>
		/// The Value in each ProtoEnum is the number sent on the wire. Renaming a member keeps
		/// compatibility, but changing a Value does not.
		/// </summary>
		[ProtoContract(Name=@"kActivityState")]
		public enum kActivityState
		{
			[ProtoEnum(Name=@"ACT_STATE_RUNNING", Value=1)]
			ACT_STATE_RUNNING = 1,
			[ProtoEnum(Name=@"ACT_STATE_RESULT", Value=2)]
			ACT_STATE_RESULT = 2
		}

		private int _lefttime;
		/// <summary>
		/// Varint, two's-complement. It is always emitted because it is required.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"lefttime", DataFormat = DataFormat.TwosComplement)]
		public int lefttime
		{
			get { return _lefttime; }
			set { _lefttime = value; }
		}

		private int _actid;
		[ProtoMember(2, IsRequired = true, Name=@"actid", DataFormat = DataFormat.TwosComplement)]
		public int actid
		{
			get { return _actid; }
			set { _actid = value; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Unrecognised fields encountered while reading are stored here so that writing the object
		/// again preserves them.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
