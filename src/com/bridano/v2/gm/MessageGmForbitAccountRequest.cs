/*
 * Defines the GM request against an account, carrying a kGmPhp id, an account string, a to_time
 * integer and a reason string as optional protobuf-net fields 1 to 4. Each field sits in a
 * nullable backing field whose getter supplies a default, and the Specified, ShouldSerialize and
 * Reset members decide whether that field is written.
 */
namespace com.bridano.v2.gm
{
	[System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGmForbitAccountRequest")]
	public class MessageGmForbitAccountRequest : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.gm.kGmPhp? _id;
		private string _account;
		private int? _to_time;
		private string _reason;
		private global::ProtoBuf.IExtension extensionObject;

		public MessageGmForbitAccountRequest() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.gm.kGmPhp id
		{
			// An unset id reads as kMessageGmPhp_ForbitAccount_C but is not written until id is
			// assigned or idSpecified is set to true.
			get { return _id ?? kGmPhp.kMessageGmPhp_ForbitAccount_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if(value == (_id == null))
					_id = value ? (this.id) : (kGmPhp?)null;
			}
		}

		private bool ShouldSerializeid()
		{
			return idSpecified;
		}

		private void Resetid()
		{
			idSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string account
		{
			// A null account reads as "" and is omitted, whereas an explicit "" is written as
			// field 2.
			get { return _account ?? string.Empty; }
			set { _account = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool accountSpecified { get { return _account != null; } set { if(value == (_account==null)) _account = value ? account : null; } }
		private bool ShouldSerializeaccount() { return accountSpecified; }
		private void Resetaccount() { accountSpecified = false; }

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"to_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int to_time
		{
			// An unset to_time reads as 0 and is omitted; an explicit 0 is written as field 3, so
			// the receiver can tell the two apart only by whether the field is present.
			get { return _to_time ?? default(int); }
			set { _to_time = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool to_timeSpecified
		{
			get { return _to_time != null; }
			set
			{
				if(value == (_to_time == null))
					_to_time = value ? (this.to_time) : (int?)null;
			}
		}

		private bool ShouldSerializeto_time()
		{
			return to_timeSpecified;
		}

		private void Resetto_time()
		{
			to_timeSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string reason
		{
			// Assigning null through this setter clears presence as well as the value, just as
			// reasonSpecified = false does.
			get { return _reason ?? string.Empty; }
			set { _reason = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool reasonSpecified { get { return _reason != null; } set { if(value == (_reason==null)) _reason = value ? reason : null; } }
		private bool ShouldSerializereason() { return reasonSpecified; }
		private void Resetreason() { reasonSpecified = false; }

		/// <summary>
		/// Keeps any wire fields this class does not declare, creating the holder only when
		/// createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
