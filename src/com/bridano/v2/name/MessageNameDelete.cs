using System;
using ProtoBuf;
using System.Xml.Serialization;

namespace com.bridano.v2.name
{
	/// <summary>
	/// Delete request and reply; field numbers differ from the generate message, so the two types
	/// can't share a decoder.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MessageNameDelete")]
	public class MessageNameDelete : IExtensible
	{
		/// <summary>
		/// Null means unset; only an assigned id is serialized.
		/// </summary>
		private kName? _id;
		[ProtoMember(1, IsRequired=false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kName id
		{
			// The default id marks this as the delete request when field 1 is absent.
			get { return _id ?? kName.kMessageName_DeleteName_CS; }
			set { _id = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property id.
		[System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// True keeps the current or default id as an explicit value; false clears it so field
			// 1 is omitted.
			set { if (value == (_id == null)) _id = value ? id : (kName?)null; }
		}
		/// <summary>
		/// Found by name by protobuf-net; the naming pattern must match the property exactly.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private string _account;
		[ProtoMember(2, IsRequired=false, Name=@"account", DataFormat = DataFormat.Default)]
		public string account
		{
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
		
		private string _charname;
		[ProtoMember(3, IsRequired=false, Name=@"charname", DataFormat = DataFormat.Default)]
		public string charname
		{
			// An absent name reads as ""; use charnameSpecified to check whether one was sent.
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
		
		private uint? _charid;
		/// <summary>
		/// Unsigned varint; an unset charid reads as 0, so 0 should not serve as a real id without
		/// the flag.
		/// </summary>
		[ProtoMember(4, IsRequired=false, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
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
		
		private int? _errorcode;
		/// <summary>
		/// TwosComplement here means an ordinary varint, and negative values encode as ten bytes.
		/// </summary>
		[ProtoMember(5, IsRequired=false, Name=@"errorcode", DataFormat = DataFormat.TwosComplement)]
		public int errorcode
		{
			// Zero when no code came back, the same as an explicit 0 unless errorcodeSpecified is
			// checked.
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
		/// Keeps unknown fields so the message round-trips intact.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}
