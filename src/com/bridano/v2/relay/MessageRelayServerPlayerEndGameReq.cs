/*
 * Protobuf-net request to end a game, carrying an optional message id that falls back to the
 * player end-game request constant and a nested end-game record.
 */
using com.bridano.v2.copy;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.relay
{
	[Serializable, ProtoContract(Name="MessageRelayServerPlayerEndGameReq")]
	public class MessageRelayServerPlayerEndGameReq : IExtensible
	{
		private kRelay? _id;
		private CrossRaceEndGameInfo _info;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
		[ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
		public kRelay id
		{
			get
			{
				return this._id ?? kRelay.kMessageRelayServer_PlayerEndGameRequest_C;
			}
			set
			{
				this._id = new kRelay?(value);
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool idSpecified
		{
			get
			{
				return this._id.HasValue;
			}
			set
			{
				if (value == !this._id.HasValue)
				{
					// Setting true while unset stores the request constant; setting the current
					// state again changes nothing.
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
		/// <summary>
		/// Tag 2 here, whereas the end-game notice carries the same record type under tag 3; a null
		/// record is not serialised.
		/// </summary>
		[DefaultValue(null), ProtoMember(2, IsRequired=false, Name="info", DataFormat=DataFormat.Default)]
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
