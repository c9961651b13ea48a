/*
 * Holds one entry of a protobuf-net message with ten optional fields, numbered 1 to 10: eight ints
 * and two strings. Each field sits in a nullable backing field, so "never set" can be told apart
 * from a set 0 or empty string. The public property reads the stored value or a default, and the
 * matching Specified property reports or switches presence. The private ShouldSerialize and Reset
 * methods let the serializer skip or clear absent fields. Fields read from the wire whose numbers
 * this class does not declare are kept in the extension object.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.match { 
	[Serializable, ProtoContract(Name="ClientMatchPKRankInfo")]
	public class ClientMatchPKRankInfo : IExtensible
	{
		public ClientMatchPKRankInfo() {}
		

		/// <summary>
		/// Reading before any set returns 0 but leaves charidSpecified false, so the field is not
		/// written. Assigning any value, including 0, marks it present. TwosComplement writes a
		/// plain varint, so a negative value takes ten bytes on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name="charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid ?? default(int); }
			set { _charid = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set { 
				// Acts only when the requested state differs from the current one. With _charid =
				// 5, setting true keeps 5 and setting false clears it to null. With _charid null,
				// setting true stores the getter's 0, so the field becomes present with value 0.
				if (value == (_charid == null)) 
			{
				_charid = value ? this.charid : (int?)null;
			}
			}
		}
		/// <summary>
		/// protobuf-net calls this by naming convention before writing field 1, so an unset charid
		/// is left off the wire rather than sent as 0.
		/// </summary>
		private bool ShouldSerializecharid() { return charidSpecified; }
		/// <summary>
		/// Clears presence the same way as setting charidSpecified to false.
		/// </summary>
		private void Resetcharid() { charidSpecified = false; }
		private int? _charid;
		[ProtoMember(2, IsRequired = false, Name="name", DataFormat = DataFormat.Default)]
		public string name
		{
			// An absent name reads as an empty string. Assigning null clears the backing field and
			// so marks the field absent, while assigning "" marks it present and writes a
			// zero-length string.
			get { return _name ?? ""; }
			set { _name = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool nameSpecified
		{
			get { return _name != null; }
			set { 
				if (value == (_name == null)) 
			{
				// Switching presence on for an unset name stores the empty string from the getter.
				_name = value ? this.name : null;
			}
			}
		}
		private bool ShouldSerializename() { return nameSpecified; }
		private void Resetname() { nameSpecified = false; }
		private string _name;
		[ProtoMember(3, IsRequired = false, Name="modelid", DataFormat = DataFormat.TwosComplement)]
		public int modelid
		{
			get { return _modelid ?? default(int); }
			set { _modelid = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool modelidSpecified
		{
			get { return _modelid != null; }
			set { 
				if (value == (_modelid == null)) 
			{
				_modelid = value ? this.modelid : (int?)null;
			}
			}
		}
		private bool ShouldSerializemodelid() { return modelidSpecified; }
		private void Resetmodelid() { modelidSpecified = false; }
		private int? _modelid;
		[ProtoMember(4, IsRequired = false, Name="level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level ?? default(int); }
			set { _level = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool levelSpecified
		{
			get { return _level != null; }
			set { 
				if (value == (_level == null)) 
			{
				_level = value ? this.level : (int?)null;
			}
			}
		}
		private bool ShouldSerializelevel() { return levelSpecified; }
		private void Resetlevel() { levelSpecified = false; }
		private int? _level;
		[ProtoMember(5, IsRequired = false, Name="power", DataFormat = DataFormat.TwosComplement)]
		public int power
		{
			get { return _power ?? default(int); }
			set { _power = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool powerSpecified
		{
			get { return _power != null; }
			set { 
				if (value == (_power == null)) 
			{
				_power = value ? this.power : (int?)null;
			}
			}
		}
		private bool ShouldSerializepower() { return powerSpecified; }
		private void Resetpower() { powerSpecified = false; }
		private int? _power;
		[ProtoMember(6, IsRequired = false, Name="viplevel", DataFormat = DataFormat.TwosComplement)]
		public int viplevel
		{
			get { return _viplevel ?? default(int); }
			set { _viplevel = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool viplevelSpecified
		{
			get { return _viplevel != null; }
			set { 
				if (value == (_viplevel == null)) 
			{
				_viplevel = value ? this.viplevel : (int?)null;
			}
			}
		}
		private bool ShouldSerializeviplevel() { return viplevelSpecified; }
		private void Resetviplevel() { viplevelSpecified = false; }
		private int? _viplevel;
		[ProtoMember(7, IsRequired = false, Name="pkexp", DataFormat = DataFormat.TwosComplement)]
		public int pkexp
		{
			get { return _pkexp ?? default(int); }
			set { _pkexp = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool pkexpSpecified
		{
			get { return _pkexp != null; }
			set { 
				if (value == (_pkexp == null)) 
			{
				_pkexp = value ? this.pkexp : (int?)null;
			}
			}
		}
		private bool ShouldSerializepkexp() { return pkexpSpecified; }
		private void Resetpkexp() { pkexpSpecified = false; }
		private int? _pkexp;
		/// <summary>
		/// The value is stored and written exactly as assigned, with no scaling or range check in
		/// this class.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name="winrate", DataFormat = DataFormat.TwosComplement)]
		public int winrate
		{
			get { return _winrate ?? default(int); }
			set { _winrate = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool winrateSpecified
		{
			get { return _winrate != null; }
			set { 
				if (value == (_winrate == null)) 
			{
				_winrate = value ? this.winrate : (int?)null;
			}
			}
		}
		private bool ShouldSerializewinrate() { return winrateSpecified; }
		private void Resetwinrate() { winrateSpecified = false; }
		private int? _winrate;
		[ProtoMember(9, IsRequired = false, Name="zone", DataFormat = DataFormat.Default)]
		public string zone
		{
			get { return _zone ?? ""; }
			set { _zone = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool zoneSpecified
		{
			get { return _zone != null; }
			set { 
				if (value == (_zone == null)) 
			{
				_zone = value ? this.zone : null;
			}
			}
		}
		private bool ShouldSerializezone() { return zoneSpecified; }
		private void Resetzone() { zoneSpecified = false; }
		private string _zone;
		[ProtoMember(10, IsRequired = false, Name="zoneid", DataFormat = DataFormat.TwosComplement)]
		public int zoneid
		{
			get { return _zoneid ?? default(int); }
			set { _zoneid = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool zoneidSpecified
		{
			get { return _zoneid != null; }
			set { 
				if (value == (_zoneid == null)) 
			{
				_zoneid = value ? this.zoneid : (int?)null;
			}
			}
		}
		private bool ShouldSerializezoneid() { return zoneidSpecified; }
		private void Resetzoneid() { zoneidSpecified = false; }
		private int? _zoneid;

		/// <summary>
		/// Created only when GetExtensionObject is called with createIfMissing true. It keeps
		/// undeclared fields from a read so that writing the object again can carry them along.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
