// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageGangBossInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	/// <summary>
	/// Notification with an optional kGang tag (fallback kMessageGang_GangBossInfoNoti_S), three
	/// required ints (boss_index, total_hp, reset_times) and a repeated AttrKeyValue list in
	/// boss_hp. The required ints are always written, zeros included. The tag is sent only once it
	/// has been set explicitly. The list contributes one nested entry per element under field 4.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageGangBossInfoNoti")]
	public class MessageGangBossInfoNoti : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			get { return _id ?? kGang.kMessageGang_GangBossInfoNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kGang?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _boss_index;
		/// <summary>
		/// TwosComplement means a plain varint, so a negative value here costs ten bytes on the
		/// wire.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"boss_index", DataFormat = DataFormat.TwosComplement)]
		public int boss_index
		{
			get { return _boss_index; }
			set { _boss_index = value; }
		}

		private int _total_hp;
		[ProtoMember(3, IsRequired = true, Name=@"total_hp", DataFormat = DataFormat.TwosComplement)]
		public int total_hp
		{
			get { return _total_hp; }
			set { _total_hp = value; }
		}

		/// <summary>
		/// The list is readonly and has no setter. Deserialization appends into this same list, so
		/// callers add to it or clear it rather than replace it. An empty list writes no bytes.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _boss_hp = new List<com.bridano.v2.character.AttrKeyValue>();
		[ProtoMember(4, Name=@"boss_hp", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> boss_hp
		{
			get { return _boss_hp; }
		}

		private int _reset_times;
		[ProtoMember(5, IsRequired = true, Name=@"reset_times", DataFormat = DataFormat.TwosComplement)]
		public int reset_times
		{
			get { return _reset_times; }
			set { _reset_times = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
