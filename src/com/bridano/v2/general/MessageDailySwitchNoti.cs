// Protocol class written from its callers (missing from the first commit): com.bridano.v2.general.MessageDailySwitchNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.general	{
	/// <summary>
	/// Message consisting of the id alone, which defaults to kMessageGeneral_DailySwitch_S. An
	/// instance whose id was never set serializes to an empty payload.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageDailySwitchNoti")]
	public class MessageDailySwitchNoti : IExtensible
	{

		private kGeneral? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGeneral id
		{
			get { return _id ?? kGeneral.kMessageGeneral_DailySwitch_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Example: on a fresh message, idSpecified = true fixes _id at
			// kMessageGeneral_DailySwitch_S, and a second true does nothing. false then resets it
			// to null.
			set { if (value == (_id == null)) _id = value ? this.id : (kGeneral?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private IExtension extensionObject;
		/// <summary>
		/// Lazily creates the unknown-field store through Extensible, and only when asked to.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
