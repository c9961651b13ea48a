using System;
using ProtoBuf;
using System.Xml.Serialization;

namespace com.bridano.v2.name
{
	/// <summary>
	/// Character rename message; charid is field 2 here, not field 4 as in the delete message.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MessageUpdateName")]
	public class MessageUpdateName : IExtensible
	{
		/// <summary>
		/// Unset until assigned; the getter alone never causes field 1 to be written.
		/// </summary>
		private kName? _id;
		[ProtoMember(1, IsRequired=false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kName id
		{
			// With no id on the wire this reads as the rename request id.
			get { return _id ?? kName.kMessageName_UpdateName_CS; }
			set { _id = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property id.
		[System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Turning the flag on copies the default into the field so it is then sent.
			set { if (value == (_id == null)) _id = value ? id : (kName?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private uint? _charid;
		/// <summary>
		/// Unsigned varint covering the full uint range; unset reads as 0.
		/// </summary>
		[ProtoMember(2, IsRequired=false, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public uint charid
		{
			get { return _charid ?? default(uint); }
			set { _charid = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property charid.
		[System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set { if (value == (_charid == null)) _charid = value ? charid : (uint?)null; }
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }
		
		private string _charname;
		[ProtoMember(3, IsRequired=false, Name=@"charname", DataFormat = DataFormat.Default)]
		public string charname
		{
			// Reads "" when unset; sending an empty name needs charname = "" or charnameSpecified
			// = true.
			get { return _charname ?? ""; }
			set { _charname = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property charname.
		[System.ComponentModel.Browsable(false)]
		public bool charnameSpecified
		{
			get { return _charname != null; }
			set { if (value == (_charname == null)) _charname = value ? charname : (string)null; }
		}
		private bool ShouldSerializecharname() { return charnameSpecified; }
		private void Resetcharname() { charnameSpecified = false; }
		
		private string _account;
		[ProtoMember(4, IsRequired=false, Name=@"account", DataFormat = DataFormat.Default)]
		public string account
		{
			// Like the other strings, null in the field means "don't send", and it reads as "".
			get { return _account ?? ""; }
			set { _account = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property account.
		[System.ComponentModel.Browsable(false)]
		public bool accountSpecified
		{
			get { return _account != null; }
			set { if (value == (_account == null)) _account = value ? account : (string)null; }
		}
		private bool ShouldSerializeaccount() { return accountSpecified; }
		private void Resetaccount() { accountSpecified = false; }
		
		private ulong? _clientid;
		/// <summary>
		/// Eight fixed bytes on the wire; the peer must declare this field as fixed64 too.
		/// </summary>
		[ProtoMember(5, IsRequired=false, Name=@"clientid", DataFormat = DataFormat.FixedSize)]
		public ulong clientid
		{
			get { return _clientid ?? default(ulong); }
			set { _clientid = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property clientid.
		[System.ComponentModel.Browsable(false)]
		public bool clientidSpecified
		{
			get { return _clientid != null; }
			set { if (value == (_clientid == null)) _clientid = value ? clientid : (ulong?)null; }
		}
		private bool ShouldSerializeclientid() { return clientidSpecified; }
		private void Resetclientid() { clientidSpecified = false; }
		
		private int? _errorcode;
		[ProtoMember(6, IsRequired=false, Name=@"errorcode", DataFormat = DataFormat.TwosComplement)]
		public int errorcode
		{
			// Absent reads as 0; check errorcodeSpecified before treating 0 as success.
			get { return _errorcode ?? default(int); }
			set { _errorcode = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property errorcode.
		[System.ComponentModel.Browsable(false)]
		public bool errorcodeSpecified
		{
			get { return _errorcode != null; }
			set { if (value == (_errorcode == null)) _errorcode = value ? errorcode : (int?)null; }
		}
		private bool ShouldSerializeerrorcode() { return errorcodeSpecified; }
		private void Reseterrorcode() { errorcodeSpecified = false; }
		
		/// <summary>
		/// Carries fields from newer senders through a read and rewrite.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}
