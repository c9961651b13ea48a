// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.MessageThrowBottleRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Optional identifier, a repeated string list in field 2 and a required bottle_type in field
	/// 3.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageThrowBottleRequest")]
	public class MessageThrowBottleRequest : IExtensible
	{

		private kSocial? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSocial id
		{
			// Falls back to kMessageSocial_ThrowBottle_C when field 1 is absent.
			get { return _id ?? kSocial.kMessageSocial_ThrowBottle_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Example: fresh instance, true stores the default so it is written; false later
			// returns _id to null.
			set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// A list of strings, unlike the AttrKeyValue list of the same name in
		/// MessageOpenBottleNoti; it is readonly, so callers add to or clear it in place.
		/// </summary>
		private readonly List<string> _vitem = new List<string>();
		/// <summary>
		/// Each string becomes its own field 2 entry in list order; an empty list writes nothing.
		/// </summary>
		[ProtoMember(2, Name=@"vitem", DataFormat = DataFormat.Default)]
		public List<string> vitem
		{
			get { return _vitem; }
		}

		private int _bottle_type;
		/// <summary>
		/// Required here, whereas the bottle_type in MessageOpenBottleNoti is optional; always
		/// written, 0 by default.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"bottle_type", DataFormat = DataFormat.TwosComplement)]
		public int bottle_type
		{
			get { return _bottle_type; }
			set { _bottle_type = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
