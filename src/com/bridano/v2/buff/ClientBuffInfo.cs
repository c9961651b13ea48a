/*
 * Defines ClientBuffInfo, a protobuf-net element that holds a buffid and a cdendtime, both marked
 * required and stored as plain ints with no presence tracking.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.buff
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ClientBuffInfo")]
	public class ClientBuffInfo : global::ProtoBuf.IExtensible
	{
		
		public ClientBuffInfo()
		{
		}
		
		private int _buffid = default(int);
		/// <summary>
		/// IsRequired=true makes protobuf-net write this field even when it holds 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="buffid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		
		public int buffid
		{
			get { return this._buffid; }
			set { this._buffid = value; }
		}
		/// <summary>
		/// Defaults to 0 on a new instance, and this code attaches no unit to it.
		/// </summary>
		private int _cdendtime = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired=true, Name="cdendtime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		
		public int cdendtime
		{
			get { return this._cdendtime; }
			set { this._cdendtime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
