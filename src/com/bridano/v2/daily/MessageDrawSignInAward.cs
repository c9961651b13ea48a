// Protocol class written from its callers (missing from the first commit): com.bridano.v2.daily.MessageDrawSignInAward.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.daily	{
	[global::System.Serializable, ProtoContract(Name=@"MessageDrawSignInAward")]
	public class MessageDrawSignInAward : IExtensible
	{

		/// <summary>
		/// Null marks an id that was never given.
		/// </summary>
		private kDaily? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kDaily id
		{
			// Defaults to kMessageDaily_DrawSignInAward_C when nothing was set.
			get { return _id ?? kDaily.kMessageDaily_DrawSignInAward_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Setting true copies that default into an empty _id, and setting false clears a set
			// one. A repeated setting changes nothing.
			set { if (value == (_id == null)) _id = value ? this.id : (kDaily?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _award_day;
		/// <summary>
		/// award_day is required, so even 0 is sent. As a varint, values below 128 take one byte.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"award_day", DataFormat = DataFormat.TwosComplement)]
		public int award_day
		{
			get { return _award_day; }
			set { _award_day = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
