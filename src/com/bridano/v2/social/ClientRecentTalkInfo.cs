// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.ClientRecentTalkInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Defines a protobuf-net record for one recent-talk entry: charid, lasttalktime, rolename,
	/// level, isonline and modelid. Unlike ClientFriendInfo, where the matching fields are
	/// optional, every field here is required and has no Specified flag, so all six are always
	/// written.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientRecentTalkInfo")]
	public class ClientRecentTalkInfo : IExtensible
	{

		private int _charid;
		[ProtoMember(1, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		private int _lasttalktime;
		/// <summary>
		/// Stored as given with no range check, so a negative value is kept and written in ten
		/// bytes.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"lasttalktime", DataFormat = DataFormat.TwosComplement)]
		public int lasttalktime
		{
			get { return _lasttalktime; }
			set { _lasttalktime = value; }
		}

		/// <summary>
		/// The empty-string initializer keeps a new instance's required rolename non-null until it
		/// is assigned.
		/// </summary>
		private string _rolename = "";
		[ProtoMember(3, IsRequired = true, Name=@"rolename", DataFormat = DataFormat.Default)]
		public string rolename
		{
			get { return _rolename; }
			set { _rolename = value; }
		}

		private int _level;
		[ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}

		private int _isonline;
		/// <summary>
		/// An int rather than a bool, so values other than 0 and 1 pass through unchanged.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name=@"isonline", DataFormat = DataFormat.TwosComplement)]
		public int isonline
		{
			get { return _isonline; }
			set { _isonline = value; }
		}

		private int _modelid;
		[ProtoMember(6, IsRequired = true, Name=@"modelid", DataFormat = DataFormat.TwosComplement)]
		public int modelid
		{
			get { return _modelid; }
			set { _modelid = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
