// Protocol class written from its callers (missing from the first commit): com.bridano.v2.property.EntityPair.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.property	{
	[global::System.Serializable, ProtoContract(Name=@"EntityPair")]
	public class EntityPair : IExtensible
	{

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
