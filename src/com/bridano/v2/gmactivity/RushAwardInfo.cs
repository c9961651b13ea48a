// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gmactivity.RushAwardInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gmactivity	{
	/// <summary>
	/// Record holding a name, a charid and a rushid, all three required.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"RushAwardInfo")]
	public class RushAwardInfo : IExtensible
	{

		/// <summary>
		/// Starts as an empty string, so a record built without a name still writes field 1 as an
		/// empty string.
		/// </summary>
		private string _name = "";
		[ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private int _charid;
		/// <summary>
		/// IsRequired puts charid and rushid on the wire even when they are 0; optional ints left
		/// at 0 are skipped.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		private int _rushid;
		[ProtoMember(3, IsRequired = true, Name=@"rushid", DataFormat = DataFormat.TwosComplement)]
		public int rushid
		{
			get { return _rushid; }
			set { _rushid = value; }
		}

		/// <summary>
		/// Holds fields this class does not declare so they survive a read followed by a write;
		/// GetExtensionObject creates it only when createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
