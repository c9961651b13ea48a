// Protocol class written from its callers (missing from the first commit): com.bridano.v2.match.ClientMatchInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.match	{
	[global::System.Serializable, ProtoContract(Name=@"ClientMatchInfo")]
	public class ClientMatchInfo : IExtensible
	{

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
