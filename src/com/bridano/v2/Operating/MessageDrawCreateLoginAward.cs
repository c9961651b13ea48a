// Protocol class written from its callers (missing from the first commit): com.bridano.v2.Operating.MessageDrawCreateLoginAward.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.Operating	{
	[global::System.Serializable, ProtoContract(Name=@"MessageDrawCreateLoginAward")]
	public class MessageDrawCreateLoginAward : IExtensible
	{

		/// <summary>
		/// id defaults to kMessageOperating_DrawCreateLoginAward_C without being stored, so a new
		/// instance serializes only field 2.
		/// </summary>
		private kOperating? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kOperating id
		{
			get { return _id ?? kOperating.kMessageOperating_DrawCreateLoginAward_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kOperating?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required field 2 is always written, so a caller that never assigns current_day sends 0.
		/// </summary>
		private int _current_day;
		[ProtoMember(2, IsRequired = true, Name=@"current_day", DataFormat = DataFormat.TwosComplement)]
		public int current_day
		{
			get { return _current_day; }
			set { _current_day = value; }
		}

		/// <summary>
		/// Lazily created store for fields this contract does not list. It is passed by ref, so the
		/// first call with createIfMissing true keeps the new object in this field.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
