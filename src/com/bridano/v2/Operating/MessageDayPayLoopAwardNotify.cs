// Protocol class written from its callers (missing from the first commit): com.bridano.v2.Operating.MessageDayPayLoopAwardNotify.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.Operating	{
	[global::System.Serializable, ProtoContract(Name=@"MessageDayPayLoopAwardNotify")]
	public class MessageDayPayLoopAwardNotify : IExtensible
	{

		/// <summary>
		/// Null until assigned. While it is null the getter answers
		/// kMessageOperating_DayPayLoopAwardNotify_S and idSpecified reports false.
		/// </summary>
		private kOperating? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kOperating id
		{
			get { return _id ?? kOperating.kMessageOperating_DayPayLoopAwardNotify_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// The test value == (_id == null) is true only when the requested state differs from
			// the current one, so setting true twice keeps the value stored the first time.
			set { if (value == (_id == null)) _id = value ? this.id : (kOperating?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// The only payload field. It is required, so it is sent even when it is zero.
		/// </summary>
		private int _totle_day;
		[ProtoMember(2, IsRequired = true, Name=@"totle_day", DataFormat = DataFormat.TwosComplement)]
		public int totle_day
		{
			get { return _totle_day; }
			set { _totle_day = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
