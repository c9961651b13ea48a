using System;
using ProtoBuf;
using System.Xml.Serialization;

namespace com.bridano.v2.name
{
	/// <summary>
	/// Generated protobuf-net contract; each field is nullable so "never set" differs from a set
	/// default, and only set fields go on the wire.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MessageNameGenerateID")]
	public class MessageNameGenerateID : IExtensible
	{
		/// <summary>
		/// Null means unset; the getter then reports the generate request id, but nothing is sent
		/// until a value is assigned.
		/// </summary>
		private kName? _id;
		[ProtoMember(1, IsRequired=false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kName id
		{
			// An unset id reads as kMessageName_GenID_CS, so a reply that omits field 1 still
			// reads as this message type.
			get { return _id ?? kName.kMessageName_GenID_CS; }
			set { _id = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property id.
		[System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only acts when the flag would change: true pins the current value (the default if
			// unset), false clears it; repeating the same value is a no-op.
			set { if (value == (_id == null)) _id = value ? id : (kName?)null; }
		}
		/// <summary>
		/// protobuf-net calls ShouldSerialize* by name to skip unset members; renaming it would
		/// make the field always sent.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		/// <summary>
		/// protobuf-net's Reset* hook, which returns the field to unset rather than to zero.
		/// </summary>
		private void Resetid() { idSpecified = false; }
		
		private string _account;
		[ProtoMember(2, IsRequired=false, Name=@"account", DataFormat = DataFormat.Default)]
		public string account
		{
			// Reads as an empty string when unset, so callers can't tell "" from absent without
			// accountSpecified.
			get { return _account ?? ""; }
			set { _account = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property account.
		[System.ComponentModel.Browsable(false)]
		public bool accountSpecified
		{
			get { return _account != null; }
			// Setting true on an unset account stores "" so it is then sent as an empty string.
			set { if (value == (_account == null)) _account = value ? account : (string)null; }
		}
		private bool ShouldSerializeaccount() { return accountSpecified; }
		private void Resetaccount() { accountSpecified = false; }
		
		private int? _zone;
		[ProtoMember(3, IsRequired=false, Name=@"zone", DataFormat = DataFormat.TwosComplement)]
		public int zone
		{
			// An unset zone reads as 0; check zoneSpecified when 0 is a meaningful zone.
			get { return _zone ?? default(int); }
			set { _zone = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property zone.
		[System.ComponentModel.Browsable(false)]
		public bool zoneSpecified
		{
			get { return _zone != null; }
			set { if (value == (_zone == null)) _zone = value ? zone : (int?)null; }
		}
		private bool ShouldSerializezone() { return zoneSpecified; }
		private void Resetzone() { zoneSpecified = false; }
		
		private string _charname;
		[ProtoMember(4, IsRequired=false, Name=@"charname", DataFormat = DataFormat.Default)]
		public string charname
		{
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
		
		private int? _errorcode;
		/// <summary>
		/// Field 5 is a plain varint, so a negative code takes ten bytes on the wire.
		/// </summary>
		[ProtoMember(5, IsRequired=false, Name=@"errorcode", DataFormat = DataFormat.TwosComplement)]
		public int errorcode
		{
			// Reads 0 when the reply carried no error code; errorcodeSpecified tells the two
			// apart.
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
		
		private uint? _charid;
		/// <summary>
		/// Unsigned value written as a varint: 0 to 4294967295, with no sign handling.
		/// </summary>
		[ProtoMember(6, IsRequired=false, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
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
		
		private ulong? _timestamp;
		/// <summary>
		/// FixedSize writes all eight bytes whatever the value, so the peer must also read a
		/// fixed64.
		/// </summary>
		[ProtoMember(7, IsRequired=false, Name=@"timestamp", DataFormat = DataFormat.FixedSize)]
		public ulong timestamp
		{
			get { return _timestamp ?? default(ulong); }
			set { _timestamp = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property timestamp.
		[System.ComponentModel.Browsable(false)]
		public bool timestampSpecified
		{
			get { return _timestamp != null; }
			set { if (value == (_timestamp == null)) _timestamp = value ? timestamp : (ulong?)null; }
		}
		private bool ShouldSerializetimestamp() { return timestampSpecified; }
		private void Resettimestamp() { timestampSpecified = false; }
		
		private ulong? _clientid;
		/// <summary>
		/// Fixed64 like timestamp; switching either to a varint format breaks decoding on the other
		/// side.
		/// </summary>
		[ProtoMember(8, IsRequired=false, Name=@"clientid", DataFormat = DataFormat.FixedSize)]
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
		
		/// <summary>
		/// Holds fields with unknown tags so they survive a read and rewrite.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}
