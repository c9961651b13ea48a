// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessageActivityCopyAllDataInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageActivityCopyAllDataInfoNoti")]
	public class MessageActivityCopyAllDataInfoNoti : IExtensible
	{

		/// <summary>
		/// Null while unset. id then reads as kMessageCopy_ActivityCopyAllDataInfo_S without being
		/// serialized.
		/// </summary>
		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			get { return _id ?? kCopy.kMessageCopy_ActivityCopyAllDataInfo_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a change of state acts: true on an unset id stores the default, and false on a
			// set one clears it.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Readonly and never null. Each ClientActivityCopyPlayerInfo is written as its own
		/// length-delimited field 2 entry in list order, and decoding appends to the existing list.
		/// </summary>
		private readonly List<ClientActivityCopyPlayerInfo> _players = new List<ClientActivityCopyPlayerInfo>();
		[ProtoMember(2, Name=@"players", DataFormat = DataFormat.Default)]
		public List<ClientActivityCopyPlayerInfo> players
		{
			get { return _players; }
		}

		private int _activityid;
		/// <summary>
		/// Required, so activityid is written even when 0.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"activityid", DataFormat = DataFormat.TwosComplement)]
		public int activityid
		{
			get { return _activityid; }
			set { _activityid = value; }
		}

		/// <summary>
		/// Compile-time integer of the enum member that id falls back to. It can serve as a case
		/// label or lookup key without an instance, whether or not id was set.
		/// </summary>
		public const int msgIdentifity = (int)kCopy.kMessageCopy_ActivityCopyAllDataInfo_S;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
