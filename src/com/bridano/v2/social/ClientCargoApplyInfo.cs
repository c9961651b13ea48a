// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.ClientCargoApplyInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Defines a protobuf-net record of one applicant: playerid, level, name, power, assit_count
	/// and career. All fields are required, so every one is written even at its default.
	/// MessageApplyCargoNoti sends a list of these.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientCargoApplyInfo")]
	public class ClientCargoApplyInfo : IExtensible
	{

		private int _playerid;
		[ProtoMember(1, IsRequired = true, Name=@"playerid", DataFormat = DataFormat.TwosComplement)]
		public int playerid
		{
			get { return _playerid; }
			set { _playerid = value; }
		}

		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}

		/// <summary>
		/// Initialized to an empty string, so a new instance has a name to write; only an explicit
		/// null assignment removes it.
		/// </summary>
		private string _name = "";
		[ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Field numbers 1 to 6 follow declaration order and must stay fixed, since the wire
		/// carries only the numbers.
		/// </summary>
		private int _power;
		[ProtoMember(4, IsRequired = true, Name=@"power", DataFormat = DataFormat.TwosComplement)]
		public int power
		{
			get { return _power; }
			set { _power = value; }
		}

		/// <summary>
		/// Kept under the name assit_count, which the attribute's Name also uses. Renaming the
		/// property alone leaves the wire format unchanged.
		/// </summary>
		private int _assit_count;
		[ProtoMember(5, IsRequired = true, Name=@"assit_count", DataFormat = DataFormat.TwosComplement)]
		public int assit_count
		{
			get { return _assit_count; }
			set { _assit_count = value; }
		}

		private int _career;
		[ProtoMember(6, IsRequired = true, Name=@"career", DataFormat = DataFormat.TwosComplement)]
		public int career
		{
			get { return _career; }
			set { _career = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
