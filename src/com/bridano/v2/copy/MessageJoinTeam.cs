/*
 * Defines a protobuf-net contract whose four members are all optional: a kCopy id, teamid,
 * is_cross and copyid. Each keeps a nullable backing field, so its getter returns a fallback
 * (kMessageCopy_JoinTeam_C, 0 or false). The Specified flag, read by ShouldSerialize and cleared
 * by Reset, controls whether the tag is written. Unknown tags are held in the extension object.
 */
namespace com.bridano.v2.copy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageJoinTeam")]
	public  class MessageJoinTeam : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.copy.kCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.copy.kCopy id
		{
			get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_JoinTeam_C; }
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

		private int? _teamid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamid
		{
			// teamid reads 0 both when unset and when set to 0, and only teamidSpecified separates
			// the two cases.
			get { return _teamid ?? default(int); }
			set { _teamid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool teamidSpecified
		{
			get { return _teamid != null; }
			set { if (value == (_teamid == null)) _teamid = value ? this.teamid : (int?)null; }
		}
		private bool ShouldSerializeteamid() { return teamidSpecified; }
		private void Resetteamid() { teamidSpecified = false; }

		private bool? _is_cross;
		/// <summary>
		/// DataFormat.Default on a bool writes a varint of 0 or 1 under tag 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="is_cross", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_cross
		{
			// The getter returns false when the field is unset, so is_crossSpecified is needed to
			// tell an explicit false from an absent field.
			get { return _is_cross ?? default(bool); }
			set { _is_cross = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool is_crossSpecified
		{
			get { return _is_cross != null; }
			// Like the other Specified setters, this one acts only on a change of state. Setting
			// true on an unset field stores false and marks it specified. Setting false drops the
			// value.
			set { if (value == (_is_cross == null)) _is_cross = value ? this.is_cross : (bool?)null; }
		}
		private bool ShouldSerializeis_cross() { return is_crossSpecified; }
		private void Resetis_cross() { is_crossSpecified = false; }

		private int? _copyid;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
