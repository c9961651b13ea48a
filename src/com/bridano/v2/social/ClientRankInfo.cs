// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.ClientRankInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Defines a protobuf-net record of one ranking row: playerid, rank, name, level, viplevel,
	/// power, param, career and zancount. All nine fields are required, so each is written on every
	/// encode, even when it holds 0 or an empty name.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientRankInfo")]
	public class ClientRankInfo : IExtensible
	{

		private int _playerid;
		[ProtoMember(1, IsRequired = true, Name=@"playerid", DataFormat = DataFormat.TwosComplement)]
		public int playerid
		{
			get { return _playerid; }
			set { _playerid = value; }
		}

		private int _rank;
		/// <summary>
		/// rank is sent exactly as assigned, not derived from the row's position in any list that
		/// holds these records.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}

		/// <summary>
		/// Starts as an empty string, so the required name has a value to write on a new instance.
		/// </summary>
		private string _name = "";
		[ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private int _level;
		[ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}

		private int _viplevel;
		[ProtoMember(5, IsRequired = true, Name=@"viplevel", DataFormat = DataFormat.TwosComplement)]
		public int viplevel
		{
			get { return _viplevel; }
			set { _viplevel = value; }
		}

		private int _power;
		[ProtoMember(6, IsRequired = true, Name=@"power", DataFormat = DataFormat.TwosComplement)]
		public int power
		{
			get { return _power; }
			set { _power = value; }
		}

		/// <summary>
		/// param has no type or unit of its own here; it is a bare required int like the other
		/// fields.
		/// </summary>
		private int _param;
		[ProtoMember(7, IsRequired = true, Name=@"param", DataFormat = DataFormat.TwosComplement)]
		public int param
		{
			get { return _param; }
			set { _param = value; }
		}

		private int _career;
		[ProtoMember(8, IsRequired = true, Name=@"career", DataFormat = DataFormat.TwosComplement)]
		public int career
		{
			get { return _career; }
			set { _career = value; }
		}

		/// <summary>
		/// Field 9 is the highest number. A new field needs a fresh number, since reusing one would
		/// make old and new readers disagree.
		/// </summary>
		private int _zancount;
		[ProtoMember(9, IsRequired = true, Name=@"zancount", DataFormat = DataFormat.TwosComplement)]
		public int zancount
		{
			get { return _zancount; }
			set { _zancount = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
