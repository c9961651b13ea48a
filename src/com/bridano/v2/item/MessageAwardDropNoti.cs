// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessageAwardDropNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Notification listing award entries, with an optional system number and a required param.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageAwardDropNoti")]
	public class MessageAwardDropNoti : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// An unset id reads as kMessageItem_ItemChangeNoti_S; field 1 is written only once id
			// is set or idSpecified is true.
			get { return _id ?? kItem.kMessageItem_ItemChangeNoti_S; }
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
		/// Optional: unset reads as 0 and is left off the wire, while setting it, even to 0, makes
		/// systemSpecified true and writes field 2.
		/// </summary>
		private int? _system;
		[ProtoMember(2, IsRequired = false, Name=@"system", DataFormat = DataFormat.TwosComplement)]
		public int system
		{
			get { return _system ?? default(int); }
			set { _system = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool systemSpecified
		{
			get { return _system != null; }
			// Changes _system only when the requested presence differs from the current one, so
			// setting true again keeps an existing value.
			set { if (value == (_system == null)) _system = value ? this.system : (int?)null; }
		}
		private bool ShouldSerializesystem() { return systemSpecified; }
		private void Resetsystem() { systemSpecified = false; }

		/// <summary>
		/// Repeated AttrKeyValue entries, each written as its own length-prefixed entry; decoding
		/// appends to the existing list, which is never null.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _awards = new List<com.bridano.v2.character.AttrKeyValue>();
		[ProtoMember(3, Name=@"awards", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> awards
		{
			get { return _awards; }
		}

		/// <summary>
		/// Required, so written even when 0, unlike system, which is skipped when unset.
		/// </summary>
		private int _param;
		[ProtoMember(4, IsRequired = true, Name=@"param", DataFormat = DataFormat.TwosComplement)]
		public int param
		{
			get { return _param; }
			set { _param = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
