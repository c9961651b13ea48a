// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gmactivity.MessageDrawRotateReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gmactivity	{
	/// <summary>
	/// Request carrying a required rotate_id and an id that defaults to
	/// kMessageGmActivity_DrawRotate_C.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageDrawRotateReq")]
	public class MessageDrawRotateReq : IExtensible
	{

		private kGmActivity? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGmActivity id
		{
			// Hands back the default whenever the id was not explicitly assigned.
			get { return _id ?? kGmActivity.kMessageGmActivity_DrawRotate_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Example: a new request reports false here. Setting true stores
			// kMessageGmActivity_DrawRotate_C so that field 1 is emitted, and setting false later
			// drops it.
			set { if (value == (_id == null)) _id = value ? this.id : (kGmActivity?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		/// <summary>
		/// Puts the id back to unset, so the next serialization leaves out field 1.
		/// </summary>
		private void Resetid() { idSpecified = false; }

		private int _rotate_id;
		/// <summary>
		/// Required, so the value is always written, with 0 sent as 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"rotate_id", DataFormat = DataFormat.TwosComplement)]
		public int rotate_id
		{
			get { return _rotate_id; }
			set { _rotate_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
