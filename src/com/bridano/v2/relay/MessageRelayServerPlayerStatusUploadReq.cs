/*
 * Protobuf-net request that uploads one character's status: a required charid and status value, an
 * optional mode and an optional message id. Optional fields keep nullable backing fields that
 * drive their Specified, ShouldSerialize and Reset members. Required fields are stored directly
 * and always written.
 */
using com.bridano.v2.scene;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.relay
{
	[Serializable, ProtoContract(Name="MessageRelayServerPlayerStatusUploadReq")]
	public class MessageRelayServerPlayerStatusUploadReq : IExtensible
	{
		private kRelay? _id;
		private int _charid;
		/// <summary>
		/// Not nullable, so an instance whose status was never assigned sends the enum's zero
		/// value.
		/// </summary>
		private kCharStatus _status;
		private int? _mode;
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
				return this._id ?? kRelay.kMessageRelayServer_PlayerStatusUploadRequest_C;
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
		[ProtoMember(3, IsRequired=true, Name="status", DataFormat=DataFormat.TwosComplement)]
		public kCharStatus status
		{
			get
			{
				return this._status;
			}
			set
			{
				this._status = value;
			}
		}
		[ProtoMember(4, IsRequired=false, Name="mode", DataFormat=DataFormat.TwosComplement)]
		public int mode
		{
			get
			{
				// An absent mode reads as 0, the same as an explicit 0; only modeSpecified tells
				// them apart.
				return this._mode ?? 0;
			}
			set
			{
				this._mode = new int?(value);
			}
		}
		[Browsable(false), XmlIgnore]
		public bool modeSpecified
		{
			get
			{
				return this._mode.HasValue;
			}
			set
			{
				if (value == !this._mode.HasValue)
				{
					// Example: with _mode null, setting modeSpecified true stores 0, so field 4 is
					// then written as 0.
					this._mode = value ? new int?(this.mode) : null;
				}
			}
		}
		private bool ShouldSerializemode()
		{
			return this.modeSpecified;
		}
		private void Resetmode()
		{
			this.modeSpecified = false;
		}
	}
}
