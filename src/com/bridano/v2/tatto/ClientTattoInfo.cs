// Protocol class written from its callers (missing from the first commit): com.bridano.v2.tatto.ClientTattoInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.tatto	{
	[global::System.Serializable, ProtoContract(Name=@"ClientTattoInfo")]
	public class ClientTattoInfo : IExtensible
	{

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
