// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessageBattleFightInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	/// <summary>
	/// Mixes three kinds of field: total_hurt is always sent, left_time only when set, and each
	/// player list only when non-empty.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageBattleFightInfoNoti")]
	public class MessageBattleFightInfoNoti : IExtensible
	{

		/// <summary>
		/// Null while unset. id then reads as kMessageCopy_BattleFightInfo_S and is omitted.
		/// </summary>
		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			get { return _id ?? kCopy.kMessageCopy_BattleFightInfo_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _total_hurt;
		/// <summary>
		/// Required, so total_hurt is written even when 0. As a TwosComplement varint, 300 becomes
		/// 0x10 0xAC 0x02.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"total_hurt", DataFormat = DataFormat.TwosComplement)]
		public int total_hurt
		{
			get { return _total_hurt; }
			set { _total_hurt = value; }
		}

		/// <summary>
		/// Nullable so an absent left_time differs from 0. The getter returns 0 in both cases, so
		/// check left_timeSpecified before treating 0 as a real value.
		/// </summary>
		private int? _left_time;
		[ProtoMember(3, IsRequired = false, Name=@"left_time", DataFormat = DataFormat.TwosComplement)]
		public int left_time
		{
			get { return _left_time ?? default(int); }
			set { _left_time = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool left_timeSpecified
		{
			get { return _left_time != null; }
			// True on an absent left_time stores 0 so it will be sent, and false removes it.
			// Repeating the current state changes nothing.
			set { if (value == (_left_time == null)) _left_time = value ? this.left_time : (int?)null; }
		}
		private bool ShouldSerializeleft_time() { return left_timeSpecified; }
		private void Resetleft_time() { left_timeSpecified = false; }

		/// <summary>
		/// Readonly and never null. Entries go out as separate length-delimited field 4 items, and
		/// decoding appends to this list.
		/// </summary>
		private readonly List<ClientBattleFightPlayerInfo> _players = new List<ClientBattleFightPlayerInfo>();
		[ProtoMember(4, Name=@"players", DataFormat = DataFormat.Default)]
		public List<ClientBattleFightPlayerInfo> players
		{
			get { return _players; }
		}

		/// <summary>
		/// Same element type as players but a separate field number, 5, so the two lists stay
		/// distinct on the wire. Nothing here stops one entry from appearing in both.
		/// </summary>
		private readonly List<ClientBattleFightPlayerInfo> _kill_players = new List<ClientBattleFightPlayerInfo>();
		[ProtoMember(5, Name=@"kill_players", DataFormat = DataFormat.Default)]
		public List<ClientBattleFightPlayerInfo> kill_players
		{
			get { return _kill_players; }
		}

		/// <summary>
		/// Integer form of the enum member that id falls back to, for dispatch without an instance.
		/// </summary>
		public const int msgIdentifity = (int)kCopy.kMessageCopy_BattleFightInfo_S;

		/// <summary>
		/// Keeps unknown fields for round-tripping; created only on demand.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
