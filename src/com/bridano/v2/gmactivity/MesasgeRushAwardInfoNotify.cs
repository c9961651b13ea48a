// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gmactivity.MesasgeRushAwardInfoNotify.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gmactivity	{
	/// <summary>
	/// Notification combining a required rushtype with a repeated list of RushAwardInfo awards. The
	/// id defaults to kMessageGmActivity_RushAwardInfoNotify_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MesasgeRushAwardInfoNotify")]
	public class MesasgeRushAwardInfoNotify : IExtensible
	{

		private kGmActivity? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGmActivity id
		{
			get { return _id ?? kGmActivity.kMessageGmActivity_RushAwardInfoNotify_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a change of state has effect: true fills in the default, and false clears the
			// stored id.
			set { if (value == (_id == null)) _id = value ? this.id : (kGmActivity?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _rushtype;
		/// <summary>
		/// Always written, 0 included, as a varint.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"rushtype", DataFormat = DataFormat.TwosComplement)]
		public int rushtype
		{
			get { return _rushtype; }
			set { _rushtype = value; }
		}

		/// <summary>
		/// Getter-only list. Deserialization appends awards to it, one length-delimited field 3 per
		/// entry, and an empty list emits no field 3 at all. Because the existing instance is
		/// reused, reading into the same object twice stacks both award sets.
		/// </summary>
		private readonly List<RushAwardInfo> _awards = new List<RushAwardInfo>();
		[ProtoMember(3, Name=@"awards", DataFormat = DataFormat.Default)]
		public List<RushAwardInfo> awards
		{
			get { return _awards; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Unknown wire fields are kept here so reserialization does not lose them.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
