// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessageDigItemTreasureNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Notification carrying the dropinfos for this message kind as a list of plain ints.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageDigItemTreasureNoti")]
	public class MessageDigItemTreasureNoti : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// An unset id reads as kMessageItem_DigItemTreasureNoti_S and is not written unless
			// set or marked specified.
			get { return _id ?? kItem.kMessageItem_DigItemTreasureNoti_S; }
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
		/// Unlike MessageDigItemDetailNoti.dropinfos, this is a list of ints; not packed, so each
		/// int carries its own tag, and an empty list writes nothing.
		/// </summary>
		private readonly List<int> _dropinfos = new List<int>();
		[ProtoMember(2, Name=@"dropinfos", DataFormat = DataFormat.TwosComplement)]
		public List<int> dropinfos
		{
			get { return _dropinfos; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
