// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.ClientAddFriendInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Defines a protobuf-net message pairing a targetstatus with a friendid;
	/// MessageAddFriendRequest carries a list of these.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientAddFriendInfo")]
	public class ClientAddFriendInfo : IExtensible
	{

		private int _targetstatus;
		/// <summary>
		/// Both fields are required, so a zero targetstatus or friendid is still written rather
		/// than skipped.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"targetstatus", DataFormat = DataFormat.TwosComplement)]
		public int targetstatus
		{
			get { return _targetstatus; }
			set { _targetstatus = value; }
		}

		private int _friendid;
		[ProtoMember(2, IsRequired = true, Name=@"friendid", DataFormat = DataFormat.TwosComplement)]
		public int friendid
		{
			get { return _friendid; }
			set { _friendid = value; }
		}

		/// <summary>
		/// Created lazily on demand, it holds fields the contract does not declare, so they survive
		/// a decode followed by a re-encode.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
