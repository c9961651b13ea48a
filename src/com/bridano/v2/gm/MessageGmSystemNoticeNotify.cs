// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gm.MessageGmSystemNoticeNotify.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gm	{
	/// <summary>
	/// Notification holding a list of MsgSystemNotice entries, tagged with an id that defaults to
	/// kMessageGmPhp_QuerySystemNotice_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageGmSystemNoticeNotify")]
	public class MessageGmSystemNoticeNotify : IExtensible
	{

		private kGmPhp? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGmPhp id
		{
			get { return _id ?? kGmPhp.kMessageGmPhp_QuerySystemNotice_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Assigning true copies the reported default into the backing field, and false nulls
			// it. Either assignment is ignored when it matches the present state.
			set { if (value == (_id == null)) _id = value ? this.id : (kGmPhp?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Each entry is written length-delimited as a separate field 2, in list order. Reading
		/// appends to this same list instance, so reusing one object for two reads accumulates both
		/// sets of notices.
		/// </summary>
		private readonly List<com.bridano.v2.gm.MsgSystemNotice> _notices = new List<com.bridano.v2.gm.MsgSystemNotice>();
		[ProtoMember(2, Name=@"notices", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.gm.MsgSystemNotice> notices
		{
			get { return _notices; }
		}

		/// <summary>
		/// Unknown fields read from the wire are parked here and written back out on
		/// reserialization.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
