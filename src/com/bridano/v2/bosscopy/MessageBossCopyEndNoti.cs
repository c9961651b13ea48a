/*
 * Defines the protobuf-net message MessageBossCopyEndNoti, with an optional kBossCopy identifier
 * in field 1 and an optional integer endtype in field 2. Each field is held in a nullable backing
 * store, so the serializer can tell an unset field from one that holds its default. The Specified
 * properties and ShouldSerialize methods expose that presence state.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.bosscopy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageBossCopyEndNoti")]
	public class MessageBossCopyEndNoti : global::ProtoBuf.IExtensible
	{
		
		public MessageBossCopyEndNoti()
		{
		}
		
		private kBossCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBossCopy id
		{
			// While nothing is stored, the getter reports kMessageBossCopy_CopyEndNoti_S. Reading
			// it does not mark the field specified, so it is still left out of the output.
			get { return this._id ?? kBossCopy.kMessageBossCopy_CopyEndNoti_S; }
			set { this._id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			// Acts only when the requested state differs from the current one. Setting true on an
			// empty field pins the current getter value, and setting false clears it back to null.
			set { if (value == (this._id == null)) this._id = value ? this.id : (kBossCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private int? _endtype;
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="endtype", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int endtype
		{
			// An absent endtype reads as 0, so check endtypeSpecified to tell it apart from an
			// explicit 0.
			get { return this._endtype ?? default(int); }
			set { this._endtype = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool endtypeSpecified
		{
			get { return this._endtype != null; }
			set { if (value == (this._endtype == null)) this._endtype = value ? this.endtype : (int?)null; }
		}
		private bool ShouldSerializeendtype() { return endtypeSpecified; }
		private void Resetendtype() { endtypeSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
