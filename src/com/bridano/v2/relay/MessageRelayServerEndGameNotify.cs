/*
 * Carries the relay server's end-of-game notice as a protobuf-net message with three optional
 * fields: a message id, an end reason and a nested end-game record. Each scalar keeps its value in
 * a nullable backing field, so the object tracks whether a field was set apart from what the
 * getter returns. An unset field reads back a fixed fallback and is left off the wire through its
 * paired ShouldSerialize method.
 */
using com.bridano.v2.copy;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.relay
{
	[Serializable, ProtoContract(Name="MessageRelayServerEndGameNotify")]
	public class MessageRelayServerEndGameNotify : IExtensible
	{
		/// <summary>
		/// Null means the id was never set; the getter then reports the end-game notice constant,
		/// but nothing is written for field 1.
		/// </summary>
		private kRelay? _id;
		private kCrossRaceEndReason? _reason;
		private CrossRaceEndGameInfo _info;
		private IExtension extensionObject;
		/// <summary>
		/// Gives protobuf-net the holder for unrecognised tags, creating it only when
		/// createIfMissing is true, so unknown fields are kept across a read and a later write.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
		[ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
		public kRelay id
		{
			get
			{
				return this._id ?? kRelay.kMessageRelayServer_EndGameNoti_RM;
			}
			set
			{
				this._id = new kRelay?(value);
			}
		}
		[Browsable(false), XmlIgnore]
		public bool idSpecified
		{
			get
			{
				return this._id.HasValue;
			}
			set
			{
				// Acts only when the requested state differs from the current one; turning it on
				// pins the getter's fallback as a stored value, turning it off clears the field.
				if (value == !this._id.HasValue)
				{
					this._id = value ? new kRelay?(this.id) : null;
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
		[ProtoMember(2, IsRequired=false, Name="reason", DataFormat=DataFormat.TwosComplement)]
		public kCrossRaceEndReason reason
		{
			get
			{
				return this._reason ?? kCrossRaceEndReason.kCrossRaceEndReason_MatchServer_EndGame;
			}
			set
			{
				this._reason = new kCrossRaceEndReason?(value);
			}
		}
		[Browsable(false), XmlIgnore]
		public bool reasonSpecified
		{
			get
			{
				return this._reason.HasValue;
			}
			set
			{
				if (value == !this._reason.HasValue)
				{
					this._reason = value ? new kCrossRaceEndReason?(this.reason) : null;
				}
			}
		}
		private bool ShouldSerializereason()
		{
			return this.reasonSpecified;
		}
		private void Resetreason()
		{
			this.reasonSpecified = false;
		}
		/// <summary>
		/// A null reference counts as absent and is not serialised; unlike the scalars it has no
		/// Specified flag, so presence is just a null check.
		/// </summary>
		[DefaultValue(null), ProtoMember(3, IsRequired=false, Name="info", DataFormat=DataFormat.Default)]
		public CrossRaceEndGameInfo info
		{
			get
			{
				return this._info;
			}
			set
			{
				this._info = value;
			}
		}
	}
}
