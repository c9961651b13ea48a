/*
 * Defines the protobuf-net wire contract for one weapon record, read and written through its
 * public properties. Tags 1–4, 6 and 12 are required scalars. Tags 7 and 8 are optional ints kept
 * as nullable fields, so an absent value can be told apart from an explicit zero. Tags 5, 9, 10,
 * 11 and 13 are repeated fields backed by lists. The serializer checks the ShouldSerialize methods
 * to decide whether to write the optional fields. Fields whose tags are not in this contract are
 * kept in an extension object, so they survive a read-then-write round trip.
 */
namespace com.bridano.v2.item
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientWeapon")]
	public class ClientWeapon : global::ProtoBuf.IExtensible
	{
		public ClientWeapon() {}
		
		private string _uniqueid;
		private int _status;
		private int _weaponid;
		private int _enhance;
		/// <summary>
		/// List fields are readonly and exposed only through getters. Deserialization therefore
		/// adds items to the existing list instead of replacing it. A freshly constructed instance
		/// always has empty lists, never null ones.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _buffs = new global::System.Collections.Generic.List<int>();
		private int _advanced;
		/// <summary>
		/// Null means tag 7 was absent on the wire or was cleared. A stored value means it is
		/// present, even when that value is 0.
		/// </summary>
		private int? _enhance_level = null;
		private int? _bless = null;
		private readonly global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> _init_attr = new global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue>();
		private readonly global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> _refine_attr = new global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue>();
		private readonly global::System.Collections.Generic.List<int> _vStone = new global::System.Collections.Generic.List<int>();
		private int _his_enhance;
		private readonly global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> _refine_attr_lv = new global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue>();
		/// <summary>
		/// Stores wire fields whose tags this contract does not declare. Storage is only created
		/// when GetExtensionObject asks for it with createIfMissing set.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// IsRequired = true makes the field part of every encoding, even when it holds its default
		/// value. DataFormat.Default writes the string as length-prefixed UTF-8.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uniqueid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string uniqueid
		{
			get { return _uniqueid; }
			set { _uniqueid = value; }
		}
		/// <summary>
		/// TwosComplement writes the int as a plain varint. A small positive value such as 3 takes
		/// one byte, but any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"weaponid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int weaponid
		{
			get { return _weaponid; }
			set { _weaponid = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"enhance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int enhance
		{
			get { return _enhance; }
			set { _enhance = value; }
		}
		/// <summary>
		/// A repeated field has no presence flag. An empty list writes nothing, and each int in the
		/// list is written under tag 5.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> buffs
		{
			get { return _buffs; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"advanced", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int advanced
		{
			get { return _advanced; }
			set { _advanced = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"enhance_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int enhance_level
		{
			// An unset field reads as 0 here. A caller cannot tell "absent" from "0" through this
			// getter and must check enhance_levelSpecified instead.
			get { return _enhance_level ?? default(int); }
			set { _enhance_level = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool enhance_levelSpecified
		{
			get { return _enhance_level != null; }
			set
			{
				// The state changes only when the requested value differs from the current one.
				// Setting true while null stores this.enhance_level, which reads 0 at that moment,
				// so the field becomes present with value 0. Setting false while present clears it
				// back to null. Setting true again while present leaves the existing value
				// untouched.
				if (value == (_enhance_level == null))
					_enhance_level = value ? this.enhance_level : (int?)null;
			}
		}
		/// <summary>
		/// protobuf-net finds these two methods by name. It calls ShouldSerialize to skip tag 7
		/// when it is unset, and Reset to clear it.
		/// </summary>
		private bool ShouldSerializeenhance_level() { return enhance_levelSpecified; }
		private void Resetenhance_level() { enhance_levelSpecified = false; }
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"bless", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bless
		{
			// Works the same way as enhance_level: null reads as 0, and blessSpecified reports
			// whether tag 8 is present.
			get { return _bless ?? default(int); }
			set { _bless = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool blessSpecified
		{
			get { return _bless != null; }
			set
			{
				if (value == (_bless == null))
					_bless = value ? this.bless : (int?)null;
			}
		}
		private bool ShouldSerializebless() { return blessSpecified; }
		private void Resetbless() { blessSpecified = false; }
		/// <summary>
		/// With DataFormat.Default, each AttrKeyValue is written as its own length-delimited nested
		/// message under tag 9.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, Name=@"init_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> init_attr
		{
			get { return _init_attr; }
		}
		[global::ProtoBuf.ProtoMember(10, Name=@"refine_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> refine_attr
		{
			get { return _refine_attr; }
		}
		[global::ProtoBuf.ProtoMember(11, Name=@"vStone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> vStone
		{
			get { return _vStone; }
		}
		/// <summary>
		/// Required like tags 1–4 and 6. It is always encoded, even though it is declared after the
		/// repeated tag 11.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"his_enhance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int his_enhance
		{
			get { return _his_enhance; }
			set { _his_enhance = value; }
		}
		[global::ProtoBuf.ProtoMember(13, Name=@"refine_attr_lv", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> refine_attr_lv
		{
			get { return _refine_attr_lv; }
		}
		/// <summary>
		/// Lets the serializer reach the extension storage for unknown fields. The storage is
		/// created lazily, only when createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
	}
	
}
