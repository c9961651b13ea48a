// Protocol class written from its callers (missing from the first commit): com.bridano.v2.bosscopy.ClientBCDamageRankInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.bosscopy	{
	[global::System.Serializable, ProtoContract(Name=@"ClientBCDamageRankInfo")]
	public class ClientBCDamageRankInfo : IExtensible
	{

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
