// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessageDigItemOverRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Request identifying an item by its uniqueid string, tagged with a message kind id.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageDigItemOverRequest")]
	public class MessageDigItemOverRequest : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// An unset id reads as kMessageItem_DigItemOverReq_C; field 1 is written only after a
			// set or idSpecified = true.
			get { return _id ?? kItem.kMessageItem_DigItemOverReq_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a change of presence has an effect: true on a null id stores the fallback kind,
			// false on a set id clears it.
			set { if (value == (_id == null)) _id = value ? this.id : (kItem?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required string that starts empty, so an unfilled request sends an empty uniqueid rather
		/// than leaving the field out.
		/// </summary>
		private string _uniqueid = "";
		[ProtoMember(2, IsRequired = true, Name=@"uniqueid", DataFormat = DataFormat.Default)]
		public string uniqueid
		{
			get { return _uniqueid; }
			set { _uniqueid = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
