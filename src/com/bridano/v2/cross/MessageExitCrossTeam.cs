/*
 * Protobuf-net contract for a message with a required team id, four optional scalars (message id,
 * char id, new captain id, exit reason) and an optional player reference. Each optional scalar is
 * backed by a nullable field. Its getter substitutes a default (the enum value for id, 0 for the
 * ints), its Specified flag reports whether a value was set, and its ShouldSerialize method lets
 * the serializer skip it when unset. The player is skipped when null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
namespace com.bridano.v2.cross
{
	[Serializable, ProtoContract(Name="MessageExitCrossTeam")]
	public class MessageExitCrossTeam : IExtensible
	{
		private kCross? _id;
		private com.bridano.v2.character.CharInfo _player;
		private int _teamid;
		/// <summary>
		/// Null means charid was never set; reading charid then returns 0, which can only be told
		/// apart from an explicit 0 through charidSpecified.
		/// </summary>
		private int? _charid;
		private int? _newCaptainid;
		private int? _exitReason;
		/// <summary>
		/// Holds fields the contract does not know about; Extensible.GetExtensionObject creates it
		/// lazily, only when createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;
		public MessageExitCrossTeam()
		{
		}
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
		[ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				return this._id ?? kCross.kMessageCross_ExitCrossTeam_SRS;
			}
			set
			{
				this._id = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool idSpecified
		{
			get
			{
				return this._id != null;
			}
			set
			{
				if (value == (this._id == null))
				{
					this._id = (value ? new kCross?(this.id) : null);
				}
			}
		}
		private bool ShouldSerializeid()
		{
			return this.idSpecified;
		}
		private void Resetid()
		{
			this.idSpecified = false;
		}
		[ProtoMember(2, IsRequired=false, Name="player", DataFormat=DataFormat.Default), DefaultValue(null)]
		public com.bridano.v2.character.CharInfo player
		{
			get
			{
				return this._player;
			}
			set
			{
				this._player = value;
			}
		}
		[ProtoMember(3, IsRequired=true, Name="teamid", DataFormat=DataFormat.TwosComplement)]
		public int teamid
		{
			get
			{
				return this._teamid;
			}
			set
			{
				this._teamid = value;
			}
		}
		[ProtoMember(4, IsRequired=false, Name="charid", DataFormat=DataFormat.TwosComplement)]
		public int charid
		{
			get
			{
				return this._charid ?? 0;
			}
			set
			{
				this._charid = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool charidSpecified
		{
			get
			{
				return this._charid != null;
			}
			set
			{
				// Changes state only when the requested flag differs from the current one; for
				// example, charidSpecified = true on a fresh instance stores 0 and makes field 4
				// serialize.
				if (value == (this._charid == null))
				{
					this._charid = (value ? new int?(this.charid) : null);
				}
			}
		}
		private bool ShouldSerializecharid()
		{
			return this.charidSpecified;
		}
		private void Resetcharid()
		{
			this.charidSpecified = false;
		}
		[ProtoMember(5, IsRequired=false, Name="newCaptainid", DataFormat=DataFormat.TwosComplement)]
		public int newCaptainid
		{
			get
			{
				return this._newCaptainid ?? 0;
			}
			set
			{
				this._newCaptainid = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool newCaptainidSpecified
		{
			get
			{
				return this._newCaptainid != null;
			}
			set
			{
				if (value == (this._newCaptainid == null))
				{
					this._newCaptainid = (value ? new int?(this.newCaptainid) : null);
				}
			}
		}
		private bool ShouldSerializenewCaptainid()
		{
			return this.newCaptainidSpecified;
		}
		private void ResetnewCaptainid()
		{
			this.newCaptainidSpecified = false;
		}
		/// <summary>
		/// exitReason is an unconstrained int; setting it to any value, including 0, marks it
		/// specified and emits field 6.
		/// </summary>
		[ProtoMember(6, IsRequired=false, Name="exitReason", DataFormat=DataFormat.TwosComplement)]
		public int exitReason
		{
			get
			{
				return this._exitReason ?? 0;
			}
			set
			{
				this._exitReason = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool exitReasonSpecified
		{
			get
			{
				return this._exitReason != null;
			}
			set
			{
				if (value == (this._exitReason == null))
				{
					this._exitReason = (value ? new int?(this.exitReason) : null);
				}
			}
		}
		private bool ShouldSerializeexitReason()
		{
			return this.exitReasonSpecified;
		}
		private void ResetexitReason()
		{
			this.exitReasonSpecified = false;
		}
	}
}
