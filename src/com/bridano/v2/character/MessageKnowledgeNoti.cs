// Protocol class written from its callers (missing from the first commit): com.bridano.v2.character.MessageKnowledgeNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.character	{
	/// <summary>
	/// Notification with two required ints and three repeated int lists; the lists are not packed,
	/// so each element is written as its own tagged varint.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageKnowledgeNoti")]
	public class MessageKnowledgeNoti : IExtensible
	{

		/// <summary>
		/// Unset by default; id then reads as kMessageChar_Knowledge_S.
		/// </summary>
		private kChar? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kChar id
		{
			get { return _id ?? kChar.kMessageChar_Knowledge_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Switching on stores that default, switching off clears it; repeats of the current
			// state are ignored.
			set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _rank_level;
		/// <summary>
		/// Required, so written even at 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"rank_level", DataFormat = DataFormat.TwosComplement)]
		public int rank_level
		{
			get { return _rank_level; }
			set { _rank_level = value; }
		}

		/// <summary>
		/// Readonly and never null; decoding appends, e.g. three field-3 entries with values 1, 2,
		/// 3 give vlevel [1, 2, 3] in that order.
		/// </summary>
		private readonly List<int> _vlevel = new List<int>();
		[ProtoMember(3, Name=@"vlevel", DataFormat = DataFormat.TwosComplement)]
		public List<int> vlevel
		{
			get { return _vlevel; }
		}

		/// <summary>
		/// Same append-only handling as vlevel, for field 4 here and field 5 below; element order
		/// follows the order of entries on the wire.
		/// </summary>
		private readonly List<int> _vFosterAttr = new List<int>();
		[ProtoMember(4, Name=@"vFosterAttr", DataFormat = DataFormat.TwosComplement)]
		public List<int> vFosterAttr
		{
			get { return _vFosterAttr; }
		}

		private readonly List<int> _vFosterCanSaveAttr = new List<int>();
		[ProtoMember(5, Name=@"vFosterCanSaveAttr", DataFormat = DataFormat.TwosComplement)]
		public List<int> vFosterCanSaveAttr
		{
			get { return _vFosterCanSaveAttr; }
		}

		private int _rank_bless;
		/// <summary>
		/// Required like rank_level, so always written.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name=@"rank_bless", DataFormat = DataFormat.TwosComplement)]
		public int rank_bless
		{
			get { return _rank_bless; }
			set { _rank_bless = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
