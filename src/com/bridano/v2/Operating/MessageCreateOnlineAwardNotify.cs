// Protocol class written from its callers (missing from the first commit): com.bridano.v2.Operating.MessageCreateOnlineAwardNotify.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.Operating	{
	[global::System.Serializable, ProtoContract(Name=@"MessageCreateOnlineAwardNotify")]
	public class MessageCreateOnlineAwardNotify : IExtensible
	{

		/// <summary>
		/// Unlike fields 2 to 4, id is optional: null means unset, and the getter substitutes
		/// kMessageOperating_CreateOnlineAwardNotify_S.
		/// </summary>
		private kOperating? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kOperating id
		{
			get { return _id ?? kOperating.kMessageOperating_CreateOnlineAwardNotify_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kOperating?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Fields 2, 3 and 4 are all required plain ints. protobuf-net writes each of them on every
		/// serialize, zeros included, so a receiver cannot use presence to tell a zero from a value
		/// never assigned.
		/// </summary>
		private int _current_day;
		[ProtoMember(2, IsRequired = true, Name=@"current_day", DataFormat = DataFormat.TwosComplement)]
		public int current_day
		{
			get { return _current_day; }
			set { _current_day = value; }
		}

		private int _draw_count;
		[ProtoMember(3, IsRequired = true, Name=@"draw_count", DataFormat = DataFormat.TwosComplement)]
		public int draw_count
		{
			get { return _draw_count; }
			set { _draw_count = value; }
		}

		/// <summary>
		/// Encoded as a twos-complement varint: a value from 0 to 127 takes one byte, while any
		/// negative value takes ten.
		/// </summary>
		private int _draw_time;
		[ProtoMember(4, IsRequired = true, Name=@"draw_time", DataFormat = DataFormat.TwosComplement)]
		public int draw_time
		{
			get { return _draw_time; }
			set { _draw_time = value; }
		}

		/// <summary>
		/// Unknown fields read from the wire are kept here and written back out on the next
		/// serialize.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
