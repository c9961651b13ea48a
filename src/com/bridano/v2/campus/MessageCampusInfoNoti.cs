// Protocol class written from its callers (missing from the first commit): com.bridano.v2.campus.MessageCampusInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.campus	{
	[global::System.Serializable, ProtoContract(Name=@"MessageCampusInfoNoti")]
	public class MessageCampusInfoNoti : IExtensible
	{

		private kCampus? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCampus id
		{
			// The fallback used when the id is absent from the message or never set.
			get { return _id ?? kCampus.kMessageCampus_CampusInfoNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCampus?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Each ClientGradeInfo is nested as a length-delimited sub-message under tag 2.
		/// Deserializing into an instance that already holds entries appends to them rather than
		/// replacing them.
		/// </summary>
		private readonly List<ClientGradeInfo> _grades = new List<ClientGradeInfo>();
		[ProtoMember(2, Name=@"grades", DataFormat = DataFormat.Default)]
		public List<ClientGradeInfo> grades
		{
			get { return _grades; }
		}

		/// <summary>
		/// Optional: null means absent, and the getter then returns 0. A received 0 and a missing
		/// value therefore look the same unless lastgradeSpecified is checked.
		/// </summary>
		private int? _lastgrade;
		[ProtoMember(3, IsRequired = false, Name=@"lastgrade", DataFormat = DataFormat.TwosComplement)]
		public int lastgrade
		{
			get { return _lastgrade ?? default(int); }
			set { _lastgrade = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool lastgradeSpecified
		{
			get { return _lastgrade != null; }
			// Setting this to true on an absent value stores 0, which is then serialized on tag 3.
			// Setting it to false drops the field again.
			set { if (value == (_lastgrade == null)) _lastgrade = value ? this.lastgrade : (int?)null; }
		}
		/// <summary>
		/// protobuf-net calls this before writing tag 3, so the field goes out only while it holds
		/// a value.
		/// </summary>
		private bool ShouldSerializelastgrade() { return lastgradeSpecified; }
		private void Resetlastgrade() { lastgradeSpecified = false; }

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
