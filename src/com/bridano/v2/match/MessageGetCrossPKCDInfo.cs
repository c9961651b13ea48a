/*
 * Defines a request message with a kind id in field 1 and one optional int in field 2, each
 * tracked as present or absent through a nullable backing field.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.match { 
	[Serializable, ProtoContract(Name="MessageGetCrossPKCDInfo")]
	public class MessageGetCrossPKCDInfo : IExtensible
	{
		public MessageGetCrossPKCDInfo() {}
		

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
		public kMatch id
		{
			// An unset id reads as kMessageMatch_GetCrossPKCDInfo_C without being written. To put
			// the id on the wire, assign it or set idSpecified to true.
			get { return _id ?? kMatch.kMessageMatch_GetCrossPKCDInfo_C; }
			set { _id = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { 
				if (value == (_id == null)) 
			{
				_id = value ? this.id : (kMatch?)null;
			}
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		private kMatch? _id;
		[ProtoMember(2, IsRequired = false, Name="charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			// Field 2 is omitted unless assigned, so a request built without charid sends no value
			// and the reader sees 0.
			get { return _charid ?? default(int); }
			set { _charid = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set { 
				if (value == (_charid == null)) 
			{
				_charid = value ? this.charid : (int?)null;
			}
			}
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }
		private int? _charid;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
