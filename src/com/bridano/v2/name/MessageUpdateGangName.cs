using System;
using ProtoBuf;
using System.Xml.Serialization;

namespace com.bridano.v2.name
{
	/// <summary>
	/// Guild rename message; among these messages only this one has both a zone id (field 7) and
	/// clientid.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MessageUpdateGangName")]
	public class MessageUpdateGangName : IExtensible
	{
		/// <summary>
		/// Null means unset; the message id is sent only after being assigned.
		/// </summary>
		private kName? _id;
		[ProtoMember(1, IsRequired=false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kName id
		{
			// An absent id reads as the gang rename request.
			get { return _id ?? kName.kMessageName_UpdateGangName_CS; }
			set { _id = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property id.
		[System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// True without a prior value fixes the default id as explicit; false drops it from
			// output.
			set { if (value == (_id == null)) _id = value ? id : (kName?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private uint? _gangid;
		/// <summary>
		/// Unsigned varint; 0 is also what an unset gangid reads as.
		/// </summary>
		[ProtoMember(2, IsRequired=false, Name=@"gangid", DataFormat = DataFormat.TwosComplement)]
		public uint gangid
		{
			get { return _gangid ?? default(uint); }
			set { _gangid = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property gangid.
		[System.ComponentModel.Browsable(false)]
		public bool gangidSpecified
		{
			get { return _gangid != null; }
			set { if (value == (_gangid == null)) _gangid = value ? gangid : (uint?)null; }
		}
		private bool ShouldSerializegangid() { return gangidSpecified; }
		private void Resetgangid() { gangidSpecified = false; }
		
		private string _gangname;
		[ProtoMember(3, IsRequired=false, Name=@"gangname", DataFormat = DataFormat.Default)]
		public string gangname
		{
			// An empty result may mean "not sent"; gangnameSpecified tells them apart.
			get { return _gangname ?? ""; }
			set { _gangname = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property gangname.
		[System.ComponentModel.Browsable(false)]
		public bool gangnameSpecified
		{
			get { return _gangname != null; }
			// Turning the flag on stores "" if no name was set, so an empty name is sent.
			set { if (value == (_gangname == null)) _gangname = value ? gangname : (string)null; }
		}
		private bool ShouldSerializegangname() { return gangnameSpecified; }
		private void Resetgangname() { gangnameSpecified = false; }
		
		private string _account;
		[ProtoMember(4, IsRequired=false, Name=@"account", DataFormat = DataFormat.Default)]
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
		
		private ulong? _clientid;
		/// <summary>
		/// Fixed64 encoding, always eight bytes.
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
			// Reads 0 when absent; only errorcodeSpecified distinguishes a real 0.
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
		
		private uint? _zoneid;
		/// <summary>
		/// Unlike the int zone in the generate message, this is a uint at field 7 and shouldn't be
		/// mixed with it.
		/// </summary>
		[ProtoMember(7, IsRequired=false, Name=@"zoneid", DataFormat = DataFormat.TwosComplement)]
		public uint zoneid
		{
			// Unset reads as 0, which is indistinguishable from zone 0 without zoneidSpecified.
			get { return _zoneid ?? default(uint); }
			set { _zoneid = value; }
		}
		[XmlIgnore] // Don't serialize, so XmlSerializer will still work. Client code should use the property zoneid.
		[System.ComponentModel.Browsable(false)]
		public bool zoneidSpecified
		{
			get { return _zoneid != null; }
			set { if (value == (_zoneid == null)) _zoneid = value ? zoneid : (uint?)null; }
		}
		private bool ShouldSerializezoneid() { return zoneidSpecified; }
		private void Resetzoneid() { zoneidSpecified = false; }
		
		/// <summary>
		/// Keeps unknown fields so they are written back unchanged.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}
