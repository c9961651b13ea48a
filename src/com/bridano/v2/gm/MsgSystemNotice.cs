// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gm.MsgSystemNotice.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gm	{
	/// <summary>
	/// Entry with four required fields, all of which are written on every serialization, zero
	/// values included.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MsgSystemNotice")]
	public class MsgSystemNotice : IExtensible
	{

		private int _msgType;
		/// <summary>
		/// Varint-encoded. Negative values cost ten bytes under two's-complement encoding.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"msgType", DataFormat = DataFormat.TwosComplement)]
		public int msgType
		{
			get { return _msgType; }
			set { _msgType = value; }
		}

		/// <summary>
		/// Starts as "" so that a new entry already has a non-null notice to write.
		/// </summary>
		private string _notice = "";
		[ProtoMember(2, IsRequired = true, Name=@"notice", DataFormat = DataFormat.Default)]
		public string notice
		{
			get { return _notice; }
			set { _notice = value; }
		}

		/// <summary>
		/// Like msgType, it is sent even when it is 0.
		/// </summary>
		private int _nTimes;
		[ProtoMember(3, IsRequired = true, Name=@"nTimes", DataFormat = DataFormat.TwosComplement)]
		public int nTimes
		{
			get { return _nTimes; }
			set { _nTimes = value; }
		}

		private float _nSecondPerTime;
		/// <summary>
		/// FixedSize writes the float as four raw bytes and not as a varint. For example, 2.5
		/// always occupies exactly four bytes after its tag.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"nSecondPerTime", DataFormat = DataFormat.FixedSize)]
		public float nSecondPerTime
		{
			get { return _nSecondPerTime; }
			set { _nSecondPerTime = value; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Creates the extension store on demand and returns it, or returns null when it is absent
		/// and creation is not requested.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
