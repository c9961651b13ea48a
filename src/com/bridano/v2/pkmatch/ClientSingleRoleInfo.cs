// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pkmatch.ClientSingleRoleInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pkmatch	{
	/// <summary>
	/// Nested element carried in the roles lists of ClientSinglePKScorePlayerInfo and
	/// ClientSinglePKScoreSingleMatchInfo; fields 1 to 6 are required, and zoneid is the only
	/// optional one.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientSingleRoleInfo")]
	public class ClientSingleRoleInfo : IExtensible
	{

		private int _pkpower;
		[ProtoMember(1, IsRequired = true, Name=@"pkpower", DataFormat = DataFormat.TwosComplement)]
		public int pkpower
		{
			get { return _pkpower; }
			set { _pkpower = value; }
		}

		private int _career;
		[ProtoMember(2, IsRequired = true, Name=@"career", DataFormat = DataFormat.TwosComplement)]
		public int career
		{
			get { return _career; }
			set { _career = value; }
		}

		private int _playertype;
		[ProtoMember(3, IsRequired = true, Name=@"playertype", DataFormat = DataFormat.TwosComplement)]
		public int playertype
		{
			get { return _playertype; }
			set { _playertype = value; }
		}

		private int _charid;
		[ProtoMember(4, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		private int _level;
		[ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}

		/// <summary>
		/// Empty string initially, so a required name is never null on a new instance and is
		/// written as a zero-length field.
		/// </summary>
		private string _name = "";
		[ProtoMember(6, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Null means no zoneid; the getter reports 0 then, so use zoneidSpecified when 0 and
		/// absent must be told apart.
		/// </summary>
		private int? _zoneid;
		[ProtoMember(7, IsRequired = false, Name=@"zoneid", DataFormat = DataFormat.TwosComplement)]
		public int zoneid
		{
			get { return _zoneid ?? default(int); }
			set { _zoneid = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool zoneidSpecified
		{
			get { return _zoneid != null; }
			// Setting true on an absent zoneid stores 0 and writes it; setting false on a present
			// one clears it; other cases do nothing.
			set { if (value == (_zoneid == null)) _zoneid = value ? this.zoneid : (int?)null; }
		}
		private bool ShouldSerializezoneid() { return zoneidSpecified; }
		private void Resetzoneid() { zoneidSpecified = false; }

		/// <summary>
		/// Unknown fields are held here so they pass through a rewrite; created only on request.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
