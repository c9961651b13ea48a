// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessageGetMainCopyBagInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageGetMainCopyBagInfo")]
	public class MessageGetMainCopyBagInfo : IExtensible
	{

		/// <summary>
		/// Null until id is set, which keeps field 1 off the wire.
		/// </summary>
		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// Default is kMessageCopy_GetMainCopyBagInfo_C whenever nothing was assigned.
			get { return _id ?? kCopy.kMessageCopy_GetMainCopyBagInfo_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Setting true while unset stores that default. Setting false while set clears it. Any
			// other call leaves _id as it is.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		/// <summary>
		/// Resetid returns the instance to the unset state through idSpecified.
		/// </summary>
		private void Resetid() { idSpecified = false; }

		private int _bagtype;
		/// <summary>
		/// Required fields 2 and 3, bagtype and configid, carry the same names and numbers as
		/// fields 2 and 3 of MessageMainCopyBagInfoNoti.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"bagtype", DataFormat = DataFormat.TwosComplement)]
		public int bagtype
		{
			get { return _bagtype; }
			set { _bagtype = value; }
		}

		private int _configid;
		/// <summary>
		/// Being required, configid is written even when it still holds its initial 0.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"configid", DataFormat = DataFormat.TwosComplement)]
		public int configid
		{
			get { return _configid; }
			set { _configid = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
