// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessageMyActivityCopyDataReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageMyActivityCopyDataReq")]
	public class MessageMyActivityCopyDataReq : IExtensible
	{

		/// <summary>
		/// Null marks an id that was never set.
		/// </summary>
		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// Defaults to the same constant as MessageGetActivityCopyMyDataReq, so the id value
			// alone does not separate the two. This class adds time and floor as fields 3 and 4.
			get { return _id ?? kCopy.kMessageCopy_ActivityCopyMyDataReq_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a flip of state changes _id: true copies the default in, and false clears it.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _activityid;
		/// <summary>
		/// Required field 2, written even when 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"activityid", DataFormat = DataFormat.TwosComplement)]
		public int activityid
		{
			get { return _activityid; }
			set { _activityid = value; }
		}

		private int _time;
		/// <summary>
		/// time is required int32, so it is sent on every encode. A negative value takes ten bytes
		/// as a varint.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}

		private int _floor;
		/// <summary>
		/// floor is required field 4, likewise always written.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"floor", DataFormat = DataFormat.TwosComplement)]
		public int floor
		{
			get { return _floor; }
			set { _floor = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
