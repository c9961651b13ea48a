/*
 * Defines a protobuf-net contract with an optional kCopy id, two required ints (teamid and charid)
 * and two optional ints (newCaptainid and exitReason). The required fields are plain ints that are
 * always written. The optional ones sit in nullable fields whose Specified flags decide, through
 * ShouldSerialize, whether they are written, and whose getters report 0 when unset. Unknown tags
 * read from the stream are kept in the extension object.
 */
namespace com.bridano.v2.copy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageExitTeam")]
	public  class MessageExitTeam : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This is a cast of the same enum member that the id getter falls back to.
		/// </summary>
		public const int msgIdentifity = (int)com.bridano.v2.copy.kCopy.kMessageCopy_ExitTeam_CS;
		private com.bridano.v2.copy.kCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.copy.kCopy id
		{
			get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_ExitTeam_CS; }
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

		private int _teamid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamid
		{
			get { return _teamid; }
			set { _teamid = value; }
		}
		/// <summary>
		/// Tag 3 is required like teamid. It is always written, even when 0, and it has no
		/// Specified flag to mark it as absent.
		/// </summary>
		private int _charid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		private int? _newCaptainid;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="newCaptainid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int newCaptainid
		{
			// Reading 0 does not show that a captain id of 0 was sent, so check
			// newCaptainidSpecified first.
			get { return _newCaptainid ?? default(int); }
			set { _newCaptainid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool newCaptainidSpecified
		{
			get { return _newCaptainid != null; }
			set { if (value == (_newCaptainid == null)) _newCaptainid = value ? this.newCaptainid : (int?)null; }
		}
		private bool ShouldSerializenewCaptainid() { return newCaptainidSpecified; }
		private void ResetnewCaptainid() { newCaptainidSpecified = false; }

		private int? _exitReason;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="exitReason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int exitReason
		{
			get { return _exitReason ?? default(int); }
			set { _exitReason = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool exitReasonSpecified
		{
			get { return _exitReason != null; }
			// Setting true on an unset field stores 0 and marks it specified, so tag 5 is then
			// written as 0. Setting false clears whatever value was held.
			set { if (value == (_exitReason == null)) _exitReason = value ? this.exitReason : (int?)null; }
		}
		private bool ShouldSerializeexitReason() { return exitReasonSpecified; }
		private void ResetexitReason() { exitReasonSpecified = false; }

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
