/*
 * Protobuf-net contract for a message whose fields are all optional: a message id, a team id, a
 * player reference and a full player record. Scalars use nullable backing fields, so
 * teamidSpecified can tell an explicit team id of 0 from an absent one. Reference fields are
 * omitted when null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
namespace com.bridano.v2.cross
{
	[Serializable, ProtoContract(Name="MessageJoinCrossTeam")]
	public class MessageJoinCrossTeam : IExtensible
	{
		private kCross? _id;
		/// <summary>
		/// An unset team id reads as 0 through the getter but is not written as field 2.
		/// </summary>
		private int? _teamid;
		private com.bridano.v2.character.CharInfo _player;
		private PlayerFullInfo _fullinfo;
		private IExtension extensionObject;
		public MessageJoinCrossTeam()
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
				return this._id ?? kCross.kMessageCross_JoinCrossTeam_SR;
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
		[ProtoMember(2, IsRequired=false, Name="teamid", DataFormat=DataFormat.TwosComplement)]
		public int teamid
		{
			get
			{
				return this._teamid ?? 0;
			}
			set
			{
				this._teamid = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool teamidSpecified
		{
			get
			{
				return this._teamid != null;
			}
			set
			{
				if (value == (this._teamid == null))
				{
					// Setting teamidSpecified to true on an unset field stores 0, taken from the
					// teamid getter, so field 2 then serializes as 0.
					this._teamid = (value ? new int?(this.teamid) : null);
				}
			}
		}
		private bool ShouldSerializeteamid()
		{
			return this.teamidSpecified;
		}
		private void Resetteamid()
		{
			this.teamidSpecified = false;
		}
		[DefaultValue(null), ProtoMember(3, IsRequired=false, Name="player", DataFormat=DataFormat.Default)]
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
		/// <summary>
		/// fullinfo is serialized as an embedded message under field 4 only when it is non-null.
		/// </summary>
		[DefaultValue(null), ProtoMember(4, IsRequired=false, Name="fullinfo", DataFormat=DataFormat.Default)]
		public PlayerFullInfo fullinfo
		{
			get
			{
				return this._fullinfo;
			}
			set
			{
				this._fullinfo = value;
			}
		}
	}
}
