/*
 * Defines a request message whose only declared field is the kind id. A new instance with nothing
 * set writes an empty payload, while its id still reads kMessageMatch_PKBuy_C.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.match { 
	[Serializable, ProtoContract(Name="MessageMatchBuyPK")]
	public class MessageMatchBuyPK : IExtensible
	{
		public MessageMatchBuyPK() {}
		

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
		public kMatch id
		{
			get { return _id ?? kMatch.kMessageMatch_PKBuy_C; }
			set { _id = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { 
				// Setting idSpecified true on a new instance stores the default kind value, so
				// field 1 is then written.
				if (value == (_id == null)) 
			{
				_id = value ? this.id : (kMatch?)null;
			}
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		private kMatch? _id;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
