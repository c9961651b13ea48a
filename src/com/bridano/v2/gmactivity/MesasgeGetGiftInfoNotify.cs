// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gmactivity.MesasgeGetGiftInfoNotify.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gmactivity	{
	/// <summary>
	/// Notification carrying a required int result and a required string error along with the id.
	/// Both payload fields are always written.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MesasgeGetGiftInfoNotify")]
	public class MesasgeGetGiftInfoNotify : IExtensible
	{

		private kGmActivity? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGmActivity id
		{
			// Reports kMessageGmActivity_GetGiftInfo_S until an id is explicitly assigned.
			get { return _id ?? kGmActivity.kMessageGmActivity_GetGiftInfo_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// true copies the default into the field so it is written, and false clears it.
			// Assigning the current state is a no-op.
			set { if (value == (_id == null)) _id = value ? this.id : (kGmActivity?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _result;
		/// <summary>
		/// Sent as a varint even when it is 0, because the field is required.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Initialised to "" so that a fresh instance always has a string to write for this
		/// required field.
		/// </summary>
		private string _error = "";
		[ProtoMember(3, IsRequired = true, Name=@"error", DataFormat = DataFormat.Default)]
		public string error
		{
			get { return _error; }
			set { _error = value; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Stores fields unknown to this contract, created on first request.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
