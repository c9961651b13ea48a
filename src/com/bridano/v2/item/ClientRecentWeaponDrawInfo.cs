// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.ClientRecentWeaponDrawInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Record of one weapon draw: char_name and char_id name the character, time and get_item are
	/// plain ints; all four fields are required and are written on every serialize.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientRecentWeaponDrawInfo")]
	public class ClientRecentWeaponDrawInfo : IExtensible
	{

		/// <summary>
		/// Defaults to empty, so a record built without a name still writes field 1 as an empty
		/// string.
		/// </summary>
		private string _char_name = "";
		[ProtoMember(1, IsRequired = true, Name=@"char_name", DataFormat = DataFormat.Default)]
		public string char_name
		{
			get { return _char_name; }
			set { _char_name = value; }
		}

		private int _char_id;
		[ProtoMember(2, IsRequired = true, Name=@"char_id", DataFormat = DataFormat.TwosComplement)]
		public int char_id
		{
			get { return _char_id; }
			set { _char_id = value; }
		}

		/// <summary>
		/// Plain int with no unit set here; a negative value would cost ten bytes under
		/// TwosComplement varint encoding.
		/// </summary>
		private int _time;
		[ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}

		/// <summary>
		/// Required, so 0 is written like any other value.
		/// </summary>
		private int _get_item;
		[ProtoMember(4, IsRequired = true, Name=@"get_item", DataFormat = DataFormat.TwosComplement)]
		public int get_item
		{
			get { return _get_item; }
			set { _get_item = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
