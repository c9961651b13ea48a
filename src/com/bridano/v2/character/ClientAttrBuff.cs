// Protocol class written from its callers (missing from the first commit): com.bridano.v2.character.ClientAttrBuff.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.character	{
	[global::System.Serializable, ProtoContract(Name=@"ClientAttrBuff")]
	public class ClientAttrBuff : IExtensible
	{

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
