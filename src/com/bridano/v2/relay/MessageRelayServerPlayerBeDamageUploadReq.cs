/*
 * Protobuf-net request that reports damage taken by one character, carrying a required charid and
 * hurt amount plus an optional message id that falls back to the damage-upload request constant.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.relay
{
	[Serializable, ProtoContract(Name="MessageRelayServerPlayerBeDamageUploadReq")]
	public class MessageRelayServerPlayerBeDamageUploadReq : IExtensible
	{
		private kRelay? _id;
		private int _charid;
		private int _hurt;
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
				return this._id ?? kRelay.kMessageRelayServer_PlayerBeDamageUploadRequest_C;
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
				// Example: with _id null, setting true stores the damage-upload constant so it is
				// written; setting false again restores null.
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
		/// <summary>
		/// Required fields are plain ints with no presence tracking, so they are always written,
		/// including 0; as TwosComplement varints a negative value takes ten bytes.
		/// </summary>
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
		[ProtoMember(3, IsRequired=true, Name="hurt", DataFormat=DataFormat.TwosComplement)]
		public int hurt
		{
			get
			{
				return this._hurt;
			}
			set
			{
				this._hurt = value;
			}
		}
	}
}
