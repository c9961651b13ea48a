// Protocol class written from its callers (missing from the first commit): com.bridano.v2.band.MessageStartBandRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.band	{
	[global::System.Serializable, ProtoContract(Name=@"MessageStartBandRequest")]
	public class MessageStartBandRequest : IExtensible
	{

		private kBand? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kBand id
		{
			// When the id was never set or received, the kBand constant stands in for it, so
			// reading id never fails.
			get { return _id ?? kBand.kMessageBand_StartBand_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Changes _id only on a real switch: true on an unset field stores the fallback, and
			// false on a set field drops it.
			set { if (value == (_id == null)) _id = value ? this.id : (kBand?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Starts as an empty string, so a new message does not carry a null name. Because the
		/// field is required, an empty name is still sent as a zero-length field on tag 2.
		/// </summary>
		private string _band_name = "";
		/// <summary>
		/// DataFormat.Default on a string gives the length-prefixed UTF-8 encoding.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"band_name", DataFormat = DataFormat.Default)]
		public string band_name
		{
			get { return _band_name; }
			set { _band_name = value; }
		}

		private int _type;
		/// <summary>
		/// A required plain int, written even when it is 0.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
