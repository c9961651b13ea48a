// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.ClientBeKickedMemeberInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	[global::System.Serializable, ProtoContract(Name=@"ClientBeKickedMemeberInfo")]
	public class ClientBeKickedMemeberInfo : IExtensible
	{

		/// <summary>
		/// There is no id field here. role_id takes field 1 and is always written, even as 0.
		/// </summary>
		private int _role_id;
		[ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
		public int role_id
		{
			get { return _role_id; }
			set { _role_id = value; }
		}

		/// <summary>
		/// Readonly and pre-created, so apply_roles is never null. Entries keep their order,
		/// duplicates stay, and each is written as its own field 2 varint.
		/// </summary>
		private readonly List<int> _apply_roles = new List<int>();
		[ProtoMember(2, Name=@"apply_roles", DataFormat = DataFormat.TwosComplement)]
		public List<int> apply_roles
		{
			get { return _apply_roles; }
		}

		/// <summary>
		/// Unknown fields read during decoding are kept here, so a re-encode passes them on.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
