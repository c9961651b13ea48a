// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.ClientFriendInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Defines a protobuf-net record for one friend entry in which only charid is required; status,
	/// rolename, level, isonline, modelid, power and vip are optional. Each optional member pairs a
	/// nullable backing field with a non-null getter, a Specified flag and ShouldSerialize/Reset
	/// methods. As a result, an unset field reads as 0 or an empty string but is left off the wire.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientFriendInfo")]
	public class ClientFriendInfo : IExtensible
	{

		private int _charid;
		[ProtoMember(1, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		private int? _status;
		[ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
		public int status
		{
			// Returns 0 when unset, so a reader cannot tell a sent 0 from a missing status without
			// checking statusSpecified.
			get { return _status ?? default(int); }
			set { _status = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool statusSpecified
		{
			get { return _status != null; }
			// For an unset status, true stores 0 and makes it explicit, while false discards
			// whatever was stored. Passing the current state changes nothing.
			set { if (value == (_status == null)) _status = value ? this.status : (int?)null; }
		}
		private bool ShouldSerializestatus() { return statusSpecified; }
		private void Resetstatus() { statusSpecified = false; }

		private string _rolename;
		[ProtoMember(3, IsRequired = false, Name=@"rolename", DataFormat = DataFormat.Default)]
		public string rolename
		{
			// A null backing value reads as an empty string, so callers never get null from this
			// getter.
			get { return _rolename ?? ""; }
			// Assigning null here has the same effect as clearing rolenameSpecified.
			set { _rolename = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool rolenameSpecified
		{
			get { return _rolename != null; }
			// Example: on a fresh instance, setting rolenameSpecified to true stores the getter's
			// fallback rather than null, so field 3 is then written with zero length.
			set { if (value == (_rolename == null)) _rolename = value ? this.rolename : (string)null; }
		}
		private bool ShouldSerializerolename() { return rolenameSpecified; }
		private void Resetrolename() { rolenameSpecified = false; }

		private int? _level;
		[ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			// level follows the status pattern: it reads 0 when unset and is written only after an
			// assignment or a true Specified flag.
			get { return _level ?? default(int); }
			set { _level = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool levelSpecified
		{
			get { return _level != null; }
			set { if (value == (_level == null)) _level = value ? this.level : (int?)null; }
		}
		private bool ShouldSerializelevel() { return levelSpecified; }
		private void Resetlevel() { levelSpecified = false; }

		private int? _isonline;
		[ProtoMember(5, IsRequired = false, Name=@"isonline", DataFormat = DataFormat.TwosComplement)]
		public int isonline
		{
			// isonline is an int, not a bool; any value, 0 included, counts as specified once
			// assigned.
			get { return _isonline ?? default(int); }
			set { _isonline = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool isonlineSpecified
		{
			get { return _isonline != null; }
			set { if (value == (_isonline == null)) _isonline = value ? this.isonline : (int?)null; }
		}
		private bool ShouldSerializeisonline() { return isonlineSpecified; }
		private void Resetisonline() { isonlineSpecified = false; }

		private int? _modelid;
		[ProtoMember(6, IsRequired = false, Name=@"modelid", DataFormat = DataFormat.TwosComplement)]
		public int modelid
		{
			get { return _modelid ?? default(int); }
			set { _modelid = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool modelidSpecified
		{
			get { return _modelid != null; }
			set { if (value == (_modelid == null)) _modelid = value ? this.modelid : (int?)null; }
		}
		private bool ShouldSerializemodelid() { return modelidSpecified; }
		private void Resetmodelid() { modelidSpecified = false; }

		/// <summary>
		/// power and vip, like modelid above, use field numbers 7, 8 and 6. Each is left out of the
		/// encoding until it is given a value.
		/// </summary>
		private int? _power;
		[ProtoMember(7, IsRequired = false, Name=@"power", DataFormat = DataFormat.TwosComplement)]
		public int power
		{
			get { return _power ?? default(int); }
			set { _power = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool powerSpecified
		{
			get { return _power != null; }
			set { if (value == (_power == null)) _power = value ? this.power : (int?)null; }
		}
		private bool ShouldSerializepower() { return powerSpecified; }
		private void Resetpower() { powerSpecified = false; }

		private int? _vip;
		[ProtoMember(8, IsRequired = false, Name=@"vip", DataFormat = DataFormat.TwosComplement)]
		public int vip
		{
			get { return _vip ?? default(int); }
			set { _vip = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool vipSpecified
		{
			get { return _vip != null; }
			set { if (value == (_vip == null)) _vip = value ? this.vip : (int?)null; }
		}
		private bool ShouldSerializevip() { return vipSpecified; }
		private void Resetvip() { vipSpecified = false; }

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
