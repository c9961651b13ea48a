// Protocol class written from its callers (missing from the first commit): com.bridano.v2.campus.MessageEndGameNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.campus	{
	/// <summary>
	/// A required result on tag 2 plus an optional winset_count on tag 3, which is left out unless
	/// it was set.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageEndGameNoti")]
	public class MessageEndGameNoti : IExtensible
	{

		private kCampus? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCampus id
		{
			// Returned whenever the id was never set or received.
			get { return _id ?? kCampus.kMessageCampus_EndGameNoti_S; }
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
		/// Written even when it is 0, because IsRequired bypasses protobuf-net's skipping of
		/// default values.
		/// </summary>
		private int _result;
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Null until a value is assigned or received, and the getter then reports 0.
		/// </summary>
		private int? _winset_count;
		[ProtoMember(3, IsRequired = false, Name=@"winset_count", DataFormat = DataFormat.TwosComplement)]
		public int winset_count
		{
			get { return _winset_count ?? default(int); }
			set { _winset_count = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool winset_countSpecified
		{
			get { return _winset_count != null; }
			// Only a change of state has an effect: true on an absent field stores 0, and false on
			// a present field clears it.
			set { if (value == (_winset_count == null)) _winset_count = value ? this.winset_count : (int?)null; }
		}
		/// <summary>
		/// protobuf-net finds this method by name before writing tag 3. Renaming it makes the field
		/// always or never go out.
		/// </summary>
		private bool ShouldSerializewinset_count() { return winset_countSpecified; }
		private void Resetwinset_count() { winset_countSpecified = false; }

		/// <summary>
		/// Keeps unrecognized fields from a peer so they are written back out unchanged.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
