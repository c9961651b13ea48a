/*
 * Carries a notification message whose field 1 identifies the message kind and whose fields 2 and
 * 3 are optional ints. Properties read a default when unset, Specified properties report or switch
 * presence, and the ShouldSerialize methods keep unset fields off the wire.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.match { 
	[Serializable, ProtoContract(Name="MessageCrossPKCDInfoNoti")]
	public class MessageCrossPKCDInfoNoti : IExtensible
	{
		public MessageCrossPKCDInfoNoti() {}
		

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
		public kMatch id
		{
			// An unset id still reads as kMessageMatch_CrossPKCDInfoNoti_S, but idSpecified stays
			// false, so it is not serialized. A receiver decoding a message without field 1 gets
			// the same value from this getter.
			get { return _id ?? kMatch.kMessageMatch_CrossPKCDInfoNoti_S; }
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
		[ProtoMember(2, IsRequired = false, Name="pkcount", DataFormat = DataFormat.TwosComplement)]
		public int pkcount
		{
			get { return _pkcount ?? default(int); }
			set { _pkcount = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool pkcountSpecified
		{
			get { return _pkcount != null; }
			set { 
				if (value == (_pkcount == null)) 
			{
				_pkcount = value ? this.pkcount : (int?)null;
			}
			}
		}
		private bool ShouldSerializepkcount() { return pkcountSpecified; }
		private void Resetpkcount() { pkcountSpecified = false; }
		private int? _pkcount;
		[ProtoMember(3, IsRequired = false, Name="cdtime", DataFormat = DataFormat.TwosComplement)]
		public int cdtime
		{
			// cdtime reads 0 when absent, so a reader that needs to tell a sent 0 from a missing
			// value must check cdtimeSpecified.
			get { return _cdtime ?? default(int); }
			set { _cdtime = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool cdtimeSpecified
		{
			get { return _cdtime != null; }
			set { 
				if (value == (_cdtime == null)) 
			{
				_cdtime = value ? this.cdtime : (int?)null;
			}
			}
		}
		private bool ShouldSerializecdtime() { return cdtimeSpecified; }
		private void Resetcdtime() { cdtimeSpecified = false; }
		private int? _cdtime;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
