// Protocol class written from its callers (missing from the first commit): com.bridano.v2.activity.MessageLeaveActivity.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.activity	{
	/// <summary>
	/// Same layout as MessageAttendActivity: an optional id plus required ints on tags 2 and 3.
	/// Only the id fallback differs, so with id unset both messages produce identical bytes.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageLeaveActivity")]
	public class MessageLeaveActivity : IExtensible
	{

		private kActivity? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kActivity id
		{
			get { return _id ?? kActivity.kMessageActivity_LeaveActivity_C; }
			// Assigning any value, including the fallback constant itself, makes idSpecified true
			// and puts the id on the wire.
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kActivity?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _activityid;
		/// <summary>
		/// TwosComplement writes a plain varint. For example, 300 takes two bytes, while any
		/// negative number takes ten.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"activityid", DataFormat = DataFormat.TwosComplement)]
		public int activityid
		{
			get { return _activityid; }
			set { _activityid = value; }
		}

		private int _holdid;
		/// <summary>
		/// Like activityid, this is forced onto the wire by IsRequired even when it is 0.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"holdid", DataFormat = DataFormat.TwosComplement)]
		public int holdid
		{
			get { return _holdid; }
			set { _holdid = value; }
		}

		/// <summary>
		/// Unknown fields read from a peer are kept here and written back out on the next
		/// serialization.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
