// Protocol class written from its callers (missing from the first commit): com.bridano.v2.character.CharInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.character	{
	/// <summary>
	/// Has no id field and no optional members, so every scalar is always written.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"CharInfo")]
	public class CharInfo : IExtensible
	{

		private int _char_id;
		[ProtoMember(1, IsRequired = true, Name=@"char_id", DataFormat = DataFormat.TwosComplement)]
		public int char_id
		{
			get { return _char_id; }
			set { _char_id = value; }
		}

		private int _modelid;
		[ProtoMember(2, IsRequired = true, Name=@"modelid", DataFormat = DataFormat.TwosComplement)]
		public int modelid
		{
			get { return _modelid; }
			set { _modelid = value; }
		}

		/// <summary>
		/// Getter-only and not packed: each avatar id is written under its own tag 3. Decoding
		/// appends to the existing list, and an empty list writes nothing.
		/// </summary>
		private readonly List<int> _avatarids = new List<int>();
		[ProtoMember(3, Name=@"avatarids", DataFormat = DataFormat.TwosComplement)]
		public List<int> avatarids
		{
			get { return _avatarids; }
		}

		private int _level;
		/// <summary>
		/// Required, so level 0 is sent explicitly.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}

		/// <summary>
		/// Held as a 32-bit int like the other scalars, so the field cannot carry values outside
		/// the int range.
		/// </summary>
		private int _lastlogouttime;
		[ProtoMember(5, IsRequired = true, Name=@"lastlogouttime", DataFormat = DataFormat.TwosComplement)]
		public int lastlogouttime
		{
			get { return _lastlogouttime; }
			set { _lastlogouttime = value; }
		}

		private int _weaponid;
		/// <summary>
		/// Required like the other scalars.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name=@"weaponid", DataFormat = DataFormat.TwosComplement)]
		public int weaponid
		{
			get { return _weaponid; }
			set { _weaponid = value; }
		}

		/// <summary>
		/// Defaults to an empty string, so a new instance serializes a zero-length name on tag 7
		/// instead of omitting it.
		/// </summary>
		private string _name = "";
		[ProtoMember(7, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
