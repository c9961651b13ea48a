// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessageUseItem.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Request carrying a numeric itemID, a uniqueid string and two ints, useall and pickindex, all
	/// required, after the optional kItem tag.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageUseItem")]
	public class MessageUseItem : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// An unset id reads as kMessageItem_UseItem_C.
			get { return _id ?? kItem.kMessageItem_UseItem_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kItem?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// itemID is an int sent as a varint, while uniqueid is a string. Both are written every
		/// time, even as 0 and empty.
		/// </summary>
		private int _itemID;
		[ProtoMember(2, IsRequired = true, Name=@"itemID", DataFormat = DataFormat.TwosComplement)]
		public int itemID
		{
			get { return _itemID; }
			set { _itemID = value; }
		}

		private string _uniqueid = "";
		[ProtoMember(3, IsRequired = true, Name=@"uniqueid", DataFormat = DataFormat.Default)]
		public string uniqueid
		{
			get { return _uniqueid; }
			set { _uniqueid = value; }
		}

		/// <summary>
		/// Held as an int, not a bool, so whatever number is set is sent as is; for example, 1
		/// takes a single byte after the tag.
		/// </summary>
		private int _useall;
		[ProtoMember(4, IsRequired = true, Name=@"useall", DataFormat = DataFormat.TwosComplement)]
		public int useall
		{
			get { return _useall; }
			set { _useall = value; }
		}

		/// <summary>
		/// Starts at 0. A negative pickindex such as -1 takes ten bytes on the wire.
		/// </summary>
		private int _pickindex;
		[ProtoMember(5, IsRequired = true, Name=@"pickindex", DataFormat = DataFormat.TwosComplement)]
		public int pickindex
		{
			get { return _pickindex; }
			set { _pickindex = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
