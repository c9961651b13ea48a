/*
 * Holds one item's state as a protobuf-net message: a required lingshou_id and status, optional
 * level, rank, gain_time and active_exp, and two repeated lists. Each optional value is kept in a
 * nullable field so that "absent" can be told apart from 0. Its Specified property and its
 * ShouldSerialize/Reset pair let protobuf-net write only the values that were set.
 * MessageGetLingShouInfoNoti nests instances of this class as entries in its infos list.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientLingShouInfo")]
public partial class ClientLingShouInfo : global::ProtoBuf.IExtensible
{
	
	/// <summary>
	/// Backs required field 1. It is a plain int with no absent state, so it is written on every
	/// serialize, including when it is 0.
	/// </summary>
	private int _lingshou_id;
  /// <summary>
  /// Readonly, and exposed only through a getter. protobuf-net deserializes by appending decoded
  /// entries to this existing list, so reading a second payload into the same object adds to the
  /// list instead of replacing it.
  /// </summary>
  private readonly global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> _equip_infos = new global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue>();
	private readonly global::System.Collections.Generic.List<int> _stones = new global::System.Collections.Generic.List<int>();
	/// <summary>
	/// Holds fields read from the wire under tags this class doesn't declare, so they survive a
	/// read-then-write round trip. It is created lazily through GetExtensionObject.
	/// </summary>
	private global::ProtoBuf.IExtension extensionObject;
	[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lingshou_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int lingshou_id
	{
		get { return _lingshou_id; }
		set { _lingshou_id = value; }
	}

	/// <summary>
	/// Null means field 2 is absent. The getter folds null to 0, so callers read 0 for both "unset"
	/// and "set to 0", and only levelSpecified tells them apart. Any assignment through the setter,
	/// even of 0, marks the field present.
	/// </summary>
	private int? _level;
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int level
	{
		get { return _level ?? default(int); }
		set { _level = value; }
	}

	[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
	public bool levelSpecified
	{
		get { return _level != null; }
		set
		{
			// Setting true while absent stores the current read value, 0, so a fresh object with
			// levelSpecified = true serializes level as 0. Setting false drops the value: after
			// level = 5 and then levelSpecified = false, level reads 0. Assigning the state the
			// field is already in leaves it untouched.
			bool hasValue = (_level != null);
			if (value == hasValue) return;
			_level = value ? (int?)level : null;

		}
	}

	/// <summary>
	/// protobuf-net finds these by naming convention: the first skips field 2 while it is absent,
	/// and the second clears it.
	/// </summary>
	private bool ShouldSerializelevel() { return levelSpecified; }
	private void Resetlevel() { levelSpecified = false; }


	/// <summary>
	/// Same nullable presence pattern as _level, applied to field 3.
	/// </summary>
	private int? _rank;
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int rank
	{
		get { return _rank ?? default(int); }
		set { _rank = value; }
	}

	[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
	public bool rankSpecified
	{
		get { return _rank != null; }
		set
		{
			bool hasValue = (_rank != null);
			if (value == hasValue) return;
			_rank = value ? (int?)rank : null;

		}
	}

	private bool ShouldSerializerank() { return rankSpecified; }
	private void Resetrank() { rankSpecified = false; }

	/// <summary>
	/// DataFormat.Default writes each AttrKeyValue as a length-prefixed nested message under tag 4.
	/// </summary>
	[global::ProtoBuf.ProtoMember(4, Name=@"equip_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
	public global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> equip_infos
	{
		get { return _equip_infos; } 
	}

	/// <summary>
	/// Field 5, with the same optional pattern; an absent value reads as 0.
	/// </summary>
	private int? _gain_time;
	[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"gain_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int gain_time
	{
		get { return _gain_time ?? default(int); }
		set { _gain_time = value; }
	}

	[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
	public bool gain_timeSpecified
	{
		get { return _gain_time != null; }
		set
		{
			bool hasValue = (_gain_time != null);
			if (value == hasValue) return;
			_gain_time = value ? (int?)gain_time : null;

		}
	}

	private bool ShouldSerializegain_time() { return gain_timeSpecified; }
	private void Resetgain_time() { gain_timeSpecified = false; }

	/// <summary>
	/// Required field 6 with no nullable backing, so an object where status was never assigned
	/// carries the enum's zero value and writes it.
	/// </summary>
	private global::com.bridano.v2.item.kLingShouStatus _status;
	[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kLingShouStatus status
	{
		get { return _status; }
		set { _status = value; }
	}

	/// <summary>
	/// Field 7, with the same optional pattern as level and rank.
	/// </summary>
	private int? _active_exp;
	[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"active_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int active_exp
	{
		get { return _active_exp ?? default(int); }
		set { _active_exp = value; }
	}

	[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
	public bool active_expSpecified
	{
		get { return _active_exp != null; }
		set
		{
			bool hasValue = (_active_exp != null);
			if (value == hasValue) return;
			_active_exp = value ? (int?)active_exp : null;

		}
	}

	private bool ShouldSerializeactive_exp() { return active_expSpecified; }
	private void Resetactive_exp() { active_expSpecified = false; }

	/// <summary>
	/// Repeated field 8 without IsPacked, so each int is written with its own tag. Under
	/// TwosComplement, a negative entry takes ten bytes.
	/// </summary>
	[global::ProtoBuf.ProtoMember(8, Name=@"stones", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::System.Collections.Generic.List<int> stones
	{
		get { return _stones; } 
	}

	/// <summary>
	/// Explicit IExtensible member through which protobuf-net reaches extensionObject. When
	/// createIfMissing is true, the holder is allocated on first use.
	/// </summary>
	IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

}
