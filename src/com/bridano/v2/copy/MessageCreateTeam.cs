/*
 * Defines a protobuf-net contract with three optional fields: a kCopy message id, a battleid and a
 * copyid. Each field is held in a nullable backing field. The public getter returns a fallback
 * value when the field is unset, while the matching Specified flag, read by ShouldSerialize,
 * decides whether the field is written at all. Unknown fields met while reading are kept in the
 * extension object, so they can survive a read-write round trip.
 */
namespace com.bridano.v2.copy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageCreateTeam")]
	public  class MessageCreateTeam : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This is the same enum member that the id getter falls back to, cast to int, so this
		/// constant and an unset id name the same message.
		/// </summary>
		public const int msgIdentifity = (int)com.bridano.v2.copy.kCopy.kMessageCopy_CreateTeam_C;
		private com.bridano.v2.copy.kCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.copy.kCopy id
		{
			get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_CreateTeam_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// The setter acts only when the flag changes. Turning it on while unset stores the
			// current getter value, kMessageCopy_CreateTeam_C, so that value is then written.
			// Turning it off clears the field. Setting true twice changes nothing.
			set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int? _battleid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="battleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int battleid
		{
			// An unset battleid reads as 0, but assigning 0 explicitly still marks it specified,
			// so a 0 is then sent on the wire.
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
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
