// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.ClientActivityCopyPlayerInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	/// <summary>
	/// Has no id field and no msgIdentifity, unlike the messages beside it. It appears as the
	/// element type of the players list in MessageActivityCopyAllDataInfoNoti.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientActivityCopyPlayerInfo")]
	public class ClientActivityCopyPlayerInfo : IExtensible
	{

		/// <summary>
		/// Starts empty, so a fresh instance reads name as "" rather than null. A name of "ab"
		/// encodes as 0x0A 0x02 followed by its two bytes.
		/// </summary>
		private string _name = "";
		[ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Every int field here is required, so all of them are written even when 0. A zeroed
		/// instance still yields tags for fields 2 through 8.
		/// </summary>
		private int _playerid;
		[ProtoMember(2, IsRequired = true, Name=@"playerid", DataFormat = DataFormat.TwosComplement)]
		public int playerid
		{
			get { return _playerid; }
			set { _playerid = value; }
		}

		private int _floor;
		[ProtoMember(3, IsRequired = true, Name=@"floor", DataFormat = DataFormat.TwosComplement)]
		public int floor
		{
			get { return _floor; }
			set { _floor = value; }
		}

		/// <summary>
		/// TwosComplement means plain varints: a rank of 1 costs two bytes, 0x20 0x01, while a
		/// negative rank takes eleven.
		/// </summary>
		private int _rank;
		[ProtoMember(4, IsRequired = true, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}

		private int _level;
		[ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}

		private int _viplevel;
		[ProtoMember(6, IsRequired = true, Name=@"viplevel", DataFormat = DataFormat.TwosComplement)]
		public int viplevel
		{
			get { return _viplevel; }
			set { _viplevel = value; }
		}

		private int _power;
		[ProtoMember(7, IsRequired = true, Name=@"power", DataFormat = DataFormat.TwosComplement)]
		public int power
		{
			get { return _power; }
			set { _power = value; }
		}

		/// <summary>
		/// Field 8 has the tag 0x40. The field numbers are wire identifiers, so renumbering them
		/// changes what a decoder on the other side reads.
		/// </summary>
		private int _career;
		[ProtoMember(8, IsRequired = true, Name=@"career", DataFormat = DataFormat.TwosComplement)]
		public int career
		{
			get { return _career; }
			set { _career = value; }
		}

		/// <summary>
		/// Retains fields this contract does not declare, so they are written back when the
		/// instance is serialized again.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
