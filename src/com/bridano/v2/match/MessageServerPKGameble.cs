/*
 * Defines a request message whose only declared field is the kind id. An unset id reads
 * kMessageMatch_CrossPKGamble_C but is not written.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.match { 
	[Serializable, ProtoContract(Name="MessageServerPKGameble")]
	public class MessageServerPKGameble : IExtensible
	{
		public MessageServerPKGameble() {}
		

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
		public kMatch id
		{
			get { return _id ?? kMatch.kMessageMatch_CrossPKGamble_C; }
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

		private IExtension extensionObject;
		/// <summary>
		/// Returns the store for undeclared fields read from the wire, creating it only when
		/// createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
