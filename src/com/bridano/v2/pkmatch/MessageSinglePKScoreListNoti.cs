// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pkmatch.MessageSinglePKScoreListNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pkmatch	{
	/// <summary>
	/// Field 1 is the optional kPKMatch code and field 2 a required ClientSinglePKScorePlayerInfo.
	/// Field 3 is an optional int and field 4 a repeated list of the same player type.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageSinglePKScoreListNoti")]
	public class MessageSinglePKScoreListNoti : IExtensible
	{

		private kPKMatch? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
			// When _id is null, this falls back to kMessagePKMatch_SinglePKScoreListNoti_S.
			get { return _id ?? kPKMatch.kMessagePKMatch_SinglePKScoreListNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kPKMatch?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required, so it has no Specified flag and no fallback. It stays null until it is
		/// assigned or decoded.
		/// </summary>
		private ClientSinglePKScorePlayerInfo _my_player;
		[ProtoMember(2, IsRequired = true, Name=@"my_player", DataFormat = DataFormat.Default)]
		public ClientSinglePKScorePlayerInfo my_player
		{
			get { return _my_player; }
			set { _my_player = value; }
		}

		/// <summary>
		/// Nullable so that "not sent" and zero can differ, but the getter returns 0 for both. For
		/// example, a decoded message without field 3 reads 0 with award_sendtime_leftSpecified
		/// false.
		/// </summary>
		private int? _award_sendtime_left;
		/// <summary>
		/// TwosComplement encodes a plain varint. Small positive values take one byte, while any
		/// negative value sign-extends to ten bytes.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name=@"award_sendtime_left", DataFormat = DataFormat.TwosComplement)]
		public int award_sendtime_left
		{
			get { return _award_sendtime_left ?? default(int); }
			set { _award_sendtime_left = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool award_sendtime_leftSpecified
		{
			get { return _award_sendtime_left != null; }
			// Follows the same flip rule as idSpecified. Setting true while unset stores 0, and
			// field 3 is then written.
			set { if (value == (_award_sendtime_left == null)) _award_sendtime_left = value ? this.award_sendtime_left : (int?)null; }
		}
		private bool ShouldSerializeaward_sendtime_left() { return award_sendtime_leftSpecified; }
		private void Resetaward_sendtime_left() { award_sendtime_leftSpecified = false; }

		/// <summary>
		/// Kept apart from my_player. Never null, and filled in place both by decoding and by
		/// callers.
		/// </summary>
		private readonly List<ClientSinglePKScorePlayerInfo> _players = new List<ClientSinglePKScorePlayerInfo>();
		[ProtoMember(4, Name=@"players", DataFormat = DataFormat.Default)]
		public List<ClientSinglePKScorePlayerInfo> players
		{
			get { return _players; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
