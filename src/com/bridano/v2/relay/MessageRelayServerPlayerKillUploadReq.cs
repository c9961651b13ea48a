/*
 * Protobuf-net request that uploads a kill count for one character, with a required charid and
 * kill_count and an optional message id whose fallback is the kill-upload request constant.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.relay
{
	[Serializable, ProtoContract(Name="MessageRelayServerPlayerKillUploadReq")]
	public class MessageRelayServerPlayerKillUploadReq : IExtensible
	{
		private kRelay? _id;
		private int _charid;
		/// <summary>
		/// Required and non-nullable, so it is always written; an instance never assigned sends 0.
		/// </summary>
		private int _kill_count;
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
				return this._id ?? kRelay.kMessageRelayServer_PlayerKillUploadRequest_C;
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
				if (value == !this._id.HasValue)
				{
					// Only a change of presence does anything: true on an unset id stores the
					// kill-upload constant, false drops it back to null.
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
		[ProtoMember(2, IsRequired=true, Name="charid", DataFormat=DataFormat.TwosComplement)]
		public int charid
		{
			get
			{
				return this._charid;
			}
			set
			{
				this._charid = value;
			}
		}
		[ProtoMember(3, IsRequired=true, Name="kill_count", DataFormat=DataFormat.TwosComplement)]
		public int kill_count
		{
			get
			{
				return this._kill_count;
			}
			set
			{
				this._kill_count = value;
			}
		}
	}
}
