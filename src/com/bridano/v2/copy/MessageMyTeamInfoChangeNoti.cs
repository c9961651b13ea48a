/*
 * Defines a protobuf-net contract that combines an optional kCopy id, two required ints
 * (changeAction and teamid), a repeated TeamMemberInfo list, optional battleid and copyid, and a
 * repeated int list, vparam. The optional scalars use nullable backing fields whose Specified
 * flags decide, through ShouldSerialize, whether they are written. The required ints are always
 * written. The two lists are created with the object and exposed without setters, so callers and
 * the deserializer fill them in place rather than replacing them. Unknown tags are kept in the
 * extension object.
 */
namespace com.bridano.v2.copy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageMyTeamInfoChangeNoti")]
	public  class MessageMyTeamInfoChangeNoti : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This constant has the same int value as the id getter's fallback.
		/// </summary>
		public const int msgIdentifity = (int)com.bridano.v2.copy.kCopy.kMessageCopy_MyTeamInfoChangeNoti_S;
		private com.bridano.v2.copy.kCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.copy.kCopy id
		{
			get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_MyTeamInfoChangeNoti_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _changeAction;
		/// <summary>
		/// This field is always written, including 0. It has no Specified flag, so a missing tag 2
		/// leaves it at 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="changeAction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int changeAction
		{
			get { return _changeAction; }
			set { _changeAction = value; }
		}
		private int _teamid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamid
		{
			get { return _teamid; }
			set { _teamid = value; }
		}
		/// <summary>
		/// The list is readonly and never null. An empty list writes nothing for tag 4, and each
		/// entry is written as its own tag-4 item, in list order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::com.bridano.v2.copy.TeamMemberInfo> _mems = new global::System.Collections.Generic.List<global::com.bridano.v2.copy.TeamMemberInfo>();
		[global::ProtoBuf.ProtoMember(4, Name="mems", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::com.bridano.v2.copy.TeamMemberInfo> mems
		{
			get { return _mems; }
		}
	  
		private int? _battleid;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="battleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int battleid
		{
			// The getter returns 0 when unset, so check battleidSpecified before trusting a 0.
			get { return _battleid ?? default(int); }
			set { _battleid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool battleidSpecified
		{
			get { return _battleid != null; }
			set { if (value == (_battleid == null)) _battleid = value ? this.battleid : (int?)null; }
		}
		private bool ShouldSerializebattleid() { return battleidSpecified; }
		private void Resetbattleid() { battleidSpecified = false; }

		private int? _copyid;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int copyid
		{
			get { return _copyid ?? default(int); }
			set { _copyid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool copyidSpecified
		{
			get { return _copyid != null; }
			set { if (value == (_copyid == null)) _copyid = value ? this.copyid : (int?)null; }
		}
		private bool ShouldSerializecopyid() { return copyidSpecified; }
		private void Resetcopyid() { copyidSpecified = false; }

		/// <summary>
		/// Each int is varint-encoded under tag 7. Because of TwosComplement, a negative entry
		/// takes ten bytes, while small positive ones take one or two.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _vparam = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(7, Name="vparam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> vparam
		{
			get { return _vparam; }
		}
  
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
