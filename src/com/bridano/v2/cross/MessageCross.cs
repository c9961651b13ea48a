/*
 * Defines seven protobuf-net contracts whose properties map to numbered protobuf fields. Every
 * class puts an optional kCross id in field 1, and its getter falls back to a fixed per-class
 * value, so an unset id still reads as that message's own kind. Optional scalars sit in nullable
 * backing fields, and protobuf-net uses the matching Specified property and the ShouldSerialize
 * and Reset methods to tell an unset field from one set to 0. It writes only the fields that are
 * set. Fields marked IsRequired are plain values that are written on every pass. Each class also
 * keeps an extension object, which holds any fields the contract does not declare.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.bridano.v2.cross
{
	/// <summary>
	/// Carries a type, a target zone id, a requesting zone id and a requesting character id, all
	/// required. It also carries a repeated parameter list, optional player details and an optional
	/// ret value.
	/// </summary>
	[ProtoContract(Name = @"MessageCrossInfoNoti")]
	[global::System.Serializable]
	public class MessageCrossInfoNoti : IExtensible
	{
		/// <summary>
		/// Null means id was never assigned. The getter then returns the fallback, and
		/// ShouldSerializeid keeps field 1 out of the output.
		/// </summary>
		private kCross? _id;
		private int? _ret;
		
		/// <summary>
		/// These four are not nullable and have no Specified pair because they are IsRequired. They
		/// are written on every serialization, as 0 if never assigned.
		/// </summary>
		private int _type;
		private int _targetzoneid;
		private int _requestzoneid;
		private int _requestcharid;
		private PlayerFullInfo _playerinfo;
		/// <summary>
		/// Created once with the object and never replaced, so it is never null. Callers and the
		/// deserializer add to this same instance.
		/// </summary>
		private readonly List<CrossParamInfo> _params = new List<CrossParamInfo>();
		private IExtension extensionObject;
		
		/// <summary>
		/// Reading id never shows whether it was set; check idSpecified for that.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				return _id ?? kCross.kMessageCross_CrossInfoNoti_RS;
			}
			set { _id = value; }
		}

		/// <summary>
		/// Kept out of XML serialization and property browsers. It exists for protobuf-net and for
		/// callers that need to know whether id was set.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				// Acts only when the requested state differs from the current one. With _id null,
				// setting true stores the getter's fallback kMessageCross_CrossInfoNoti_RS, making
				// it explicit so it gets written. With _id set, setting false clears it to null.
				// Setting true on a set id, or false on an unset one, changes nothing, so a stored
				// value is never overwritten.
				if (value == (_id == null)) _id = value ? id : (kCross?) null;
			}
		}
		/// <summary>
		/// protobuf-net finds this pair by name. The first decides whether field 1 is written, and
		/// the second returns id to unset.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		[ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get
			{
				// An unset ret reads as 0, exactly like an explicit 0. Only retSpecified tells the
				// two apart, and only a set value is written.
				return _ret ?? default(int);
			}
			set { _ret = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool retSpecified
		{
			get { return _ret != null; }
			set
			{
				// Same toggle rule as idSpecified. Setting true on an unset ret stores 0
				// explicitly, so field 2 is then written as 0.
				if (value == (_ret == null)) _ret = value ? ret : (int?) null;
			}
		}
		private bool ShouldSerializeret() { return retSpecified; }
		private void Resetret() { retSpecified = false; }
		
		/// <summary>
		/// Always written, including the value 0, because IsRequired skips the ShouldSerialize
		/// check.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		[ProtoMember(4, IsRequired = true, Name = @"targetzoneid", DataFormat = DataFormat.TwosComplement)]
		public int targetzoneid
		{
			get { return _targetzoneid; }
			set { _targetzoneid = value; }
		}

		[ProtoMember(5, IsRequired = true, Name = @"requestzoneid", DataFormat = DataFormat.TwosComplement)]
		public int requestzoneid
		{
			get { return _requestzoneid; }
			set { _requestzoneid = value; }
		}

		[ProtoMember(6, IsRequired = true, Name = @"requestcharid", DataFormat = DataFormat.TwosComplement)]
		public int requestcharid
		{
			get { return _requestcharid; }
			set { _requestcharid = value; }
		}

		/// <summary>
		/// There is no setter, so the list is filled in place. Each CrossParamInfo becomes its own
		/// field 7 entry in list order, and an empty list writes nothing.
		/// </summary>
		[ProtoMember(7, Name = @"params", DataFormat = DataFormat.Default)]
		public List<CrossParamInfo> @params
		{
			get { return _params; }
		}
			
				/// <summary>
				/// Not IsRequired, and the DefaultValue of null marks null as the value to leave
				/// out. A missing playerinfo therefore costs nothing on the wire and reads back as
				/// null.
				/// </summary>
				[global::System.ComponentModel.DefaultValue(null)]
		[ProtoMember(8, IsRequired = false, Name = @"playerinfo", DataFormat = DataFormat.Default)]
		public PlayerFullInfo playerinfo
		{
			get { return _playerinfo; }
			set { _playerinfo = value; }
		}

		/// <summary>
		/// Lazily creates the extension store on the first request with createIfMissing true.
		/// Fields this contract does not declare are kept there.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
  
	/// <summary>
	/// Holds only the optional id and charid. A fresh instance has neither set and so writes no
	/// declared fields.
	/// </summary>
	[ProtoContract(Name = @"MessageOfflineEvent")]
	[global::System.Serializable]
	public class MessageOfflineEvent : IExtensible
	{
		private kCross? _id;
		private int? _charid;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				// Each class has its own fallback id, so a new instance of this type reads as
				// kMessageCross_OfflineEvent_SR without any assignment.
				return _id ?? kCross.kMessageCross_OfflineEvent_SR;
			}
			set { _id = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null)) _id = value ? id : (kCross?) null;
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		[ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get
			{
				// A charid of 0 is indistinguishable from a missing one unless charidSpecified is
				// checked.
				return _charid ?? default(int);
			}
			set { _charid = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set
			{
				if (value == (_charid == null)) _charid = value ? charid : (int?) null;
			}
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
  
	/// <summary>
	/// Field numbers here differ from the other join and leave messages, where battletype is field
	/// 3. The numbers, not the names, identify fields in the encoding, so they must stay as they
	/// are for existing payloads to read correctly.
	/// </summary>
	[ProtoContract(Name = @"MessageGameSendJoinCrossActivityReq")]
	[global::System.Serializable]
	public class MessageGameSendJoinCrossActivityReq : IExtensible
	{
		private kCross? _id;
		private int? _battletype;
		
		private PlayerFullInfo _playerinfo;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				return _id ?? kCross.kMessageCross_JoinCrossActivityReq_SR;
			}
			set { _id = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null)) _id = value ? id : (kCross?) null;
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		[ProtoMember(2, IsRequired = false, Name = @"battletype", DataFormat = DataFormat.TwosComplement)]
		public int battletype
		{
			get
			{
				return _battletype ?? default(int);
			}
			set { _battletype = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool battletypeSpecified
		{
			get { return _battletype != null; }
			set
			{
				// Setting true on an unset battletype stores 0 explicitly. Setting false drops any
				// stored value.
				if (value == (_battletype == null)) _battletype = value ? battletype : (int?) null;
			}
		}
		private bool ShouldSerializebattletype() { return battletypeSpecified; }
		private void Resetbattletype() { battletypeSpecified = false; }
			
		/// <summary>
		/// Marked IsRequired and has no Specified pair or DefaultValue, unlike field 8 of
		/// MessageCrossInfoNoti, so there is no way to flag it as deliberately absent.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"playerinfo", DataFormat = DataFormat.Default)]
		public PlayerFullInfo playerinfo
		{
			get { return _playerinfo; }
			set { _playerinfo = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	

	/// <summary>
	/// Uses the same layout as the two leave messages: an optional charid in field 2 and an
	/// optional battletype in field 3. Only the id fallback differs.
	/// </summary>
	[ProtoContract(Name = @"MessageCrossSendJoinCrossActivityNoti")]
	[global::System.Serializable]
	public class MessageCrossSendJoinCrossActivityNoti : IExtensible
	{
		private kCross? _id;
		private int? _charid;
		private int? _battletype;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				return _id ?? kCross.kMessageCross_JoinCrossActivityNoti_RS;
			}
			set { _id = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null)) _id = value ? id : (kCross?) null;
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		[ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get
			{
				// Returns 0 when unset, and the setter always stores a value, even 0, so
				// charidSpecified becomes true.
				return _charid ?? default(int);
			}
			set { _charid = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set
			{
				if (value == (_charid == null)) _charid = value ? charid : (int?) null;
			}
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }

		[ProtoMember(3, IsRequired = false, Name = @"battletype", DataFormat = DataFormat.TwosComplement)]
		public int battletype
		{
			get
			{
				return _battletype ?? default(int);
			}
			set { _battletype = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool battletypeSpecified
		{
			get { return _battletype != null; }
			set
			{
				if (value == (_battletype == null)) _battletype = value ? battletype : (int?) null;
			}
		}
		private bool ShouldSerializebattletype() { return battletypeSpecified; }
		private void Resetbattletype() { battletypeSpecified = false; }
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	

	/// <summary>
	/// Holds the same optional charid and battletype as the join and leave notifications. Its id
	/// falls back to kMessageCross_LeaveCrossActivityReq_SR.
	/// </summary>
	[ProtoContract(Name = @"MessageGameSendLeaveCrossActivityReq")]
	[global::System.Serializable]
	public class MessageGameSendLeaveCrossActivityReq : IExtensible
	{
		private kCross? _id;
		private int? _charid;
		private int? _battletype;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				return _id ?? kCross.kMessageCross_LeaveCrossActivityReq_SR;
			}
			set { _id = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null)) _id = value ? id : (kCross?) null;
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		[ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get
			{
				return _charid ?? default(int);
			}
			set { _charid = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set
			{
				if (value == (_charid == null)) _charid = value ? charid : (int?) null;
			}
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }
		
		[ProtoMember(3, IsRequired = false, Name = @"battletype", DataFormat = DataFormat.TwosComplement)]
		public int battletype
		{
			get
			{
				return _battletype ?? default(int);
			}
			set { _battletype = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool battletypeSpecified
		{
			get { return _battletype != null; }
			set
			{
				if (value == (_battletype == null)) _battletype = value ? battletype : (int?) null;
			}
		}
		private bool ShouldSerializebattletype() { return battletypeSpecified; }
		private void Resetbattletype() { battletypeSpecified = false; }

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	

	/// <summary>
	/// Uses the same layout as MessageGameSendLeaveCrossActivityReq. Only the fallback kCross id
	/// returned by the getter differs.
	/// </summary>
	[ProtoContract(Name = @"MessageCrossSendLeaveCrossActivityNoti")]
	[global::System.Serializable]
	public class MessageCrossSendLeaveCrossActivityNoti : IExtensible
	{
		private kCross? _id;
		private int? _charid;
		private int? _battletype;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				return _id ?? kCross.kMessageCross_LeaveCrossActivityNoti_RS;
			}
			set { _id = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null)) _id = value ? id : (kCross?) null;
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		[ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get
			{
				return _charid ?? default(int);
			}
			set { _charid = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set
			{
				if (value == (_charid == null)) _charid = value ? charid : (int?) null;
			}
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }
		
		[ProtoMember(3, IsRequired = false, Name = @"battletype", DataFormat = DataFormat.TwosComplement)]
		public int battletype
		{
			get
			{
				return _battletype ?? default(int);
			}
			set { _battletype = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool battletypeSpecified
		{
			get { return _battletype != null; }
			set
			{
				if (value == (_battletype == null)) _battletype = value ? battletype : (int?) null;
			}
		}
		private bool ShouldSerializebattletype() { return battletypeSpecified; }
		private void Resetbattletype() { battletypeSpecified = false; }

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	

	/// <summary>
	/// Reports a winning and a losing character id. Both are optional, so an unset one reads as 0
	/// and only its Specified flag shows whether it was absent.
	/// </summary>
	[ProtoContract(Name = @"MessageCrossActivityEndNoti")]
	[global::System.Serializable]
	public class MessageCrossActivityEndNoti : IExtensible
	{
		private kCross? _id;
		private int? _winnercharid;
		private int? _losercharid;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				return _id ?? kCross.kMessageCross_CrossActivityEndNoti_RS;
			}
			set { _id = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null)) _id = value ? id : (kCross?) null;
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		[ProtoMember(2, IsRequired = false, Name = @"winnercharid", DataFormat = DataFormat.TwosComplement)]
		public int winnercharid
		{
			get
			{
				return _winnercharid ?? default(int);
			}
			set { _winnercharid = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool winnercharidSpecified
		{
			get { return _winnercharid != null; }
			set
			{
				// Same toggle rule as the other Specified setters. Turning it on when unset writes
				// 0 as winnercharid.
				if (value == (_winnercharid == null)) _winnercharid = value ? winnercharid : (int?) null;
			}
		}
		private bool ShouldSerializewinnercharid() { return winnercharidSpecified; }
		private void Resetwinnercharid() { winnercharidSpecified = false; }
		
		[ProtoMember(3, IsRequired = false, Name = @"losercharid", DataFormat = DataFormat.TwosComplement)]
		public int losercharid
		{
			get
			{
				return _losercharid ?? default(int);
			}
			set { _losercharid = value; }
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool losercharidSpecified
		{
			get { return _losercharid != null; }
			set
			{
				// Turning this off discards a stored loser id, and the getter then returns 0
				// again.
				if (value == (_losercharid == null)) _losercharid = value ? losercharid : (int?) null;
			}
		}
		private bool ShouldSerializelosercharid() { return losercharidSpecified; }
		private void Resetlosercharid() { losercharidSpecified = false; }

		/// <summary>
		/// Kept per instance, so unknown fields read into one message stay with it when that
		/// message is written again.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

	

}
