// Protocol class written from its callers (missing from the first commit): com.bridano.v2.utils.MessageGetTime.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.utils	{
	/// <summary>
	/// Carries two required ulong values and a required int servertime. Its id, a kUtil, defaults
	/// to kUtil.kMessageUntils_GetTime_CS.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageGetTime")]
	public class MessageGetTime : IExtensible
	{

		/// <summary>
		/// Null until set; the getter then returns the default constant.
		/// </summary>
		private kUtil? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kUtil id
		{
			get { return _id ?? kUtil.kMessageUntils_GetTime_CS; }
			set { _id = value; }
		}
		/// <summary>
		/// Setting true on an unset id copies the default into _id; setting false nulls it.
		/// Repeating the current state is a no-op.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kUtil?)null; }
		}
		/// <summary>
		/// protobuf-net omits field 1 when this is false.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private ulong _csendtime;
		/// <summary>
		/// Required: always written. For a ulong, TwosComplement is a plain varint, so small values
		/// take few bytes and values at 2^63 or above take ten.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"csendtime", DataFormat = DataFormat.TwosComplement)]
		public ulong csendtime
		{
			get { return _csendtime; }
			set { _csendtime = value; }
		}

		private ulong _time_stamp;
		/// <summary>
		/// Required and encoded the same way as csendtime; an unassigned value goes out as 0.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"time_stamp", DataFormat = DataFormat.TwosComplement)]
		public ulong time_stamp
		{
			get { return _time_stamp; }
			set { _time_stamp = value; }
		}

		private int _servertime;
		/// <summary>
		/// A signed int, unlike the two ulong fields; it is required, so 0 is sent if unset, and a
		/// negative value takes ten bytes.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"servertime", DataFormat = DataFormat.TwosComplement)]
		public int servertime
		{
			get { return _servertime; }
			set { _servertime = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
