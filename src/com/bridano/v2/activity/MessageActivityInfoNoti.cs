// Protocol class written from its callers (missing from the first commit): com.bridano.v2.activity.MessageActivityInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.activity	{
	[global::System.Serializable, ProtoContract(Name=@"MessageActivityInfoNoti")]
	public class MessageActivityInfoNoti : IExtensible
	{

		/// <summary>
		/// Typed as kActivity rather than kOperating. Unset means null, and the getter then returns
		/// kMessageActivity_ActivityInfoNoti_S.
		/// </summary>
		private kActivity? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kActivity id
		{
			get { return _id ?? kActivity.kMessageActivity_ActivityInfoNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// True stores the default explicitly only when id is unset, and false nulls it only
			// when it is set, so repeating either call changes nothing.
			set { if (value == (_id == null)) _id = value ? this.id : (kActivity?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Each ClientActivityInfo is written as a separate length-delimited field 2. The list is
		/// readonly, so receivers read it in place, and deserializing into a reused instance adds
		/// to the entries already there.
		/// </summary>
		private readonly List<ClientActivityInfo> _activityinfo = new List<ClientActivityInfo>();
		[ProtoMember(2, Name=@"activityinfo", DataFormat = DataFormat.Default)]
		public List<ClientActivityInfo> activityinfo
		{
			get { return _activityinfo; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
