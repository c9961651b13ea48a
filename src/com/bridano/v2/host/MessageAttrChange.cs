// Protocol class written from its callers (missing from the first commit): com.bridano.v2.host.MessageAttrChange.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.host	{
	/// <summary>
	/// Message that groups changed items, pkattrs, values, talents and gangroleskills under a
	/// single message kind id.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageAttrChange")]
	public class MessageAttrChange : IExtensible
	{

		/// <summary>
		/// Nullable so the class can tell an id that was never set apart from one set to the
		/// fallback kind.
		/// </summary>
		private kHost? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kHost id
		{
			// Reading id yields kMessageHost_AttrChange_S when nothing was set, so code that reads
			// id gets that kind even if the sender left field 1 off.
			get { return _id ?? kHost.kMessageHost_AttrChange_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Acts only when the requested state differs from the current one: true on a null id
			// stores the getter's fallback value, false clears it, and repeating the current state
			// does nothing.
			set { if (value == (_id == null)) _id = value ? this.id : (kHost?)null; }
		}
		/// <summary>
		/// protobuf-net calls ShouldSerializeid to decide whether to write field 1 and Resetid to
		/// clear it, so id is written only after a set or idSpecified = true.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Getter-only list filled in place by the deserializer; all five lists are empty, never
		/// null, on a new instance.
		/// </summary>
		private readonly List<com.bridano.v2.item.ClientItem> _items = new List<com.bridano.v2.item.ClientItem>();
		[ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.item.ClientItem> items
		{
			get { return _items; }
		}

		private readonly List<ClientAttrChange> _pkattrs = new List<ClientAttrChange>();
		[ProtoMember(3, Name=@"pkattrs", DataFormat = DataFormat.Default)]
		public List<ClientAttrChange> pkattrs
		{
			get { return _pkattrs; }
		}

		private readonly List<ClientAttrChange> _values = new List<ClientAttrChange>();
		[ProtoMember(4, Name=@"values", DataFormat = DataFormat.Default)]
		public List<ClientAttrChange> values
		{
			get { return _values; }
		}

		private readonly List<ClientAttrChange> _talents = new List<ClientAttrChange>();
		[ProtoMember(5, Name=@"talents", DataFormat = DataFormat.Default)]
		public List<ClientAttrChange> talents
		{
			get { return _talents; }
		}

		private readonly List<com.bridano.v2.character.AttrKeyValue> _gangroleskills = new List<com.bridano.v2.character.AttrKeyValue>();
		[ProtoMember(6, Name=@"gangroleskills", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> gangroleskills
		{
			get { return _gangroleskills; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
