// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessageMainCopyBagInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageMainCopyBagInfoNoti")]
	public class MessageMainCopyBagInfoNoti : IExtensible
	{

		/// <summary>
		/// Null until id is set or decoded.
		/// </summary>
		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// Defaults to kMessageCopy_MainCopyBagInfoNoti_S, matching msgIdentifity below.
			get { return _id ?? kCopy.kMessageCopy_MainCopyBagInfoNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// True on an empty _id stores that default so it is sent. False on a set _id clears it
			// so it is skipped.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _bagtype;
		/// <summary>
		/// bagtype and configid are required and always encoded, even when 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"bagtype", DataFormat = DataFormat.TwosComplement)]
		public int bagtype
		{
			get { return _bagtype; }
			set { _bagtype = value; }
		}

		private int _configid;
		[ProtoMember(3, IsRequired = true, Name=@"configid", DataFormat = DataFormat.TwosComplement)]
		public int configid
		{
			get { return _configid; }
			set { _configid = value; }
		}

		/// <summary>
		/// Readonly and created up front, so fincopylist is never null. protobuf-net fills it
		/// through Add, so decoding into an instance that already has entries appends to them.
		/// </summary>
		private readonly List<ClientCopyDetail> _fincopylist = new List<ClientCopyDetail>();
		/// <summary>
		/// Each ClientCopyDetail goes out as its own length-delimited field 4 entry in list order.
		/// An empty list writes nothing.
		/// </summary>
		[ProtoMember(4, Name=@"fincopylist", DataFormat = DataFormat.Default)]
		public List<ClientCopyDetail> fincopylist
		{
			get { return _fincopylist; }
		}

		/// <summary>
		/// The int lists for fields 5 to 8 share one rule set: order as added, duplicates kept, and
		/// no setter, so contents change only through the list itself.
		/// </summary>
		private readonly List<int> _openlist = new List<int>();
		/// <summary>
		/// Without IsPacked, each int is a separate tag plus varint. For example, openlist holding
		/// 1 and 2 encodes as four bytes: tag, 1, tag, 2.
		/// </summary>
		[ProtoMember(5, Name=@"openlist", DataFormat = DataFormat.TwosComplement)]
		public List<int> openlist
		{
			get { return _openlist; }
		}

		/// <summary>
		/// An empty finlist writes no field 6, and the receiver sees an empty list, not null.
		/// </summary>
		private readonly List<int> _finlist = new List<int>();
		[ProtoMember(6, Name=@"finlist", DataFormat = DataFormat.TwosComplement)]
		public List<int> finlist
		{
			get { return _finlist; }
		}

		/// <summary>
		/// Same handling as the other int lists: drawlist entries are written one tagged varint
		/// each.
		/// </summary>
		private readonly List<int> _drawlist = new List<int>();
		[ProtoMember(7, Name=@"drawlist", DataFormat = DataFormat.TwosComplement)]
		public List<int> drawlist
		{
			get { return _drawlist; }
		}

		/// <summary>
		/// openboxlist follows the same unpacked encoding under field 8.
		/// </summary>
		private readonly List<int> _openboxlist = new List<int>();
		[ProtoMember(8, Name=@"openboxlist", DataFormat = DataFormat.TwosComplement)]
		public List<int> openboxlist
		{
			get { return _openboxlist; }
		}

		/// <summary>
		/// Integer form of the default id, usable as a compile-time constant.
		/// </summary>
		public const int msgIdentifity = (int)kCopy.kMessageCopy_MainCopyBagInfoNoti_S;

		/// <summary>
		/// Holds fields this class does not declare, so they survive a decode and re-encode.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
