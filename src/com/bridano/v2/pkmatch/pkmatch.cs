/*
 * Protocol-buffer message contracts for the PK match feature, serialized with protobuf-net. They
 * cover the match list notice, rank queries and rank notices, buying PK times, and starting and
 * ending a PK. Every class uses the same pattern for field 1: a nullable enum backing field, a
 * getter that falls back to that class's own message constant, and a Specified flag that decides
 * whether the id is written. Repeated fields are getter-only lists that exist from construction.
 * Each class also keeps a protobuf-net extension object for fields this contract does not declare.
 */
using System;
using global::System.Collections.Generic;
using ProtoBuf;
namespace com.bridano.v2.pkmatch
{
  /// <summary>
  /// Carries three sets of player entries: the general list, a separate top list, and the
  /// receiver's own entry in field 4.
  /// </summary>
  [Serializable, ProtoContract(Name=@"MessagePKMatchListNoti")]
  public class MessagePKMatchListNoti : IExtensible
  {
    /// <summary>
    /// Null means the id was never set or received, which is different from holding the constant
    /// that the getter returns in its place.
    /// </summary>
    private kPKMatch? _id;
    private ClientPKMatchPlayerInfo _my_player;
    /// <summary>
    /// Both lists are created once and exposed only through getters, so they are never null, and
    /// deserialization adds entries to the existing list instead of replacing it.
    /// </summary>
    private readonly List<ClientPKMatchPlayerInfo> _players = new List<ClientPKMatchPlayerInfo>();
    private readonly List<ClientPKMatchPlayerInfo> _top_players = new List<ClientPKMatchPlayerInfo>();
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
		  get
		  {
			// A fresh instance reads back kMessagePKMatch_PKMatchListNoti_S here while idSpecified
			// stays false, so reading id alone does not mark it for sending.
			return this._id ?? kPKMatch.kMessagePKMatch_PKMatchListNoti_S;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			// The assignment runs only when the flag actually changes. Setting true on a null
			// field stores the current getter result, which is the fallback constant. Setting
			// false on a stored value clears it. Setting true when a value is already stored
			// leaves that value as it is.
			set { if (value == (this._id == null)) this._id = value ? this.id : (kPKMatch?)null; }
		}
		/// <summary>
		/// protobuf-net looks for these ShouldSerialize and Reset methods by name. Field 1 is
		/// therefore written only while idSpecified is true, and a reset clears it back to null.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, Name=@"players", DataFormat = DataFormat.Default)]
		public List<ClientPKMatchPlayerInfo> players
		{
		  get { return this._players; }
		}
  
		[ProtoMember(3, Name=@"top_players", DataFormat = DataFormat.Default)]
		public List<ClientPKMatchPlayerInfo> top_players
		{
		  get { return this._top_players; }
		}
  
		/// <summary>
		/// IsRequired makes the serializer write this member on every save, unlike the optional id.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"my_player", DataFormat = DataFormat.Default)]
		public ClientPKMatchPlayerInfo my_player
		{
		  get { return this._my_player; }
		  set { this._my_player = value; }
		}
		/// <summary>
		/// Returns the stored extension object, creating it only when createIfMissing is true.
		/// protobuf-net keeps fields the contract does not declare here so they survive a read and
		/// a later write.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  [Serializable, ProtoContract(Name=@"MessageGetPKMatchRank")]
  public class MessageGetPKMatchRank : IExtensible
  {
    private kPKMatch? _id;
    /// <summary>
    /// A plain int with no Specified flag, so a rankType of 0 is still written because the member
    /// is required.
    /// </summary>
    private int _rankType;
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
		  get
		  {
			return this._id ?? kPKMatch.kMessagePKMatch_GePKMatchRank_C;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kPKMatch?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name=@"rankType", DataFormat = DataFormat.TwosComplement)]
		public int rankType
		{
		  get { return this._rankType; }
		  set { this._rankType = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  [Serializable, ProtoContract(Name=@"MessagePKMatchRankNoti")]
  public class MessagePKMatchRankNoti : IExtensible
  {
    /// <summary>
    /// Same optional-id pattern as the request class, with the fallback
    /// kMessagePKMatch_PKMatchRankNoti_S.
    /// </summary>
    private kPKMatch? _id;
    private int _rankType;
    private readonly List<ClientPKMatchPlayerInfo> _players = new List<ClientPKMatchPlayerInfo>();
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
		  get
		  {
			return this._id ?? kPKMatch.kMessagePKMatch_PKMatchRankNoti_S;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kPKMatch?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name=@"rankType", DataFormat = DataFormat.TwosComplement)]
		public int rankType
		{
		  get { return this._rankType; }
		  set { this._rankType = value; }
		}

		/// <summary>
		/// Listed after rankType as field 3. As with the other list members, callers fill it
		/// through the getter because there is no setter.
		/// </summary>
		[ProtoMember(3, Name=@"players", DataFormat = DataFormat.Default)]
		public List<ClientPKMatchPlayerInfo> players
		{
		  get { return this._players; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  [Serializable, ProtoContract(Name=@"MessageBuyPKTimes")]
  public class MessageBuyPKTimes : IExtensible
  {
    /// <summary>
    /// The only data this message carries is the id. An instance with idSpecified false therefore
    /// serializes with no declared fields at all.
    /// </summary>
    private kPKMatch? _id;
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
		  get
		  {
			return this._id ?? kPKMatch.kMessagePKMatch_BuyPKTimes_C;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kPKMatch?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  [Serializable, ProtoContract(Name=@"MessageStartPKRequest")]
  public class MessageStartPKRequest : IExtensible
  {
    private kPKMatch? _id;
    /// <summary>
    /// Required, so 0 is sent if the caller never assigns it.
    /// </summary>
    private int _pkcharid;
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
		  get
		  {
			return this._id ?? kPKMatch.kMessagePKMatch_StartPKRequest_C;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kPKMatch?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name=@"pkcharid", DataFormat = DataFormat.TwosComplement)]
		public int pkcharid
		{
		  get { return this._pkcharid; }
		  set { this._pkcharid = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

  [Serializable, ProtoContract(Name=@"MessageEndPKRequest")]
  public class MessageEndPKRequest : IExtensible
  {
    private kPKMatch? _id;
    /// <summary>
    /// The two character ids are separate required fields 2 and 3. Nothing here checks that they
    /// differ or that either one is nonzero.
    /// </summary>
    private int _successcharid;
    private int _failcharid;
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
		  get
		  {
			return this._id ?? kPKMatch.kMessagePKMatch_EndPKRequest_C;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kPKMatch?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name=@"successcharid", DataFormat = DataFormat.TwosComplement)]
		public int successcharid
		{
		  get { return this._successcharid; }
		  set { this._successcharid = value; }
		}

		[ProtoMember(3, IsRequired = true, Name=@"failcharid", DataFormat = DataFormat.TwosComplement)]
		public int failcharid
		{
		  get { return this._failcharid; }
		  set { this._failcharid = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

}
