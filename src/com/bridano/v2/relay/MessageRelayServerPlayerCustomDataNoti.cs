/*
 * Protobuf-net notice that carries a per-character state and value pair, keyed by a required
 * charid, with an optional message id. The optional fields use nullable backing fields, so an
 * unset field reads as its fallback yet is not serialised. The Specified properties and the
 * ShouldSerialize and Reset methods all route through that null check, which keeps an explicit 0
 * apart from an absent field.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.relay
{
	[Serializable, ProtoContract(Name="MessageRelayServerPlayerCustomDataNoti")]
	public class MessageRelayServerPlayerCustomDataNoti : IExtensible
	{
		/// <summary>
		/// Compile-time int copy of the id fallback, usable as a case label or lookup key without
		/// an instance.
		/// </summary>
		public const int msgIdentifity = (int)kRelay.kMessageRelayServer_PlayerCustomDataNoti_CS;
		private kRelay? _id;
		private int _charid;
		/// <summary>
		/// Null means absent: the getter reads 0 and field 3 is skipped, whereas a stored 0 is
		/// still written.
		/// </summary>
		private int? _state;
		private int? _value;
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
				return this._id ?? kRelay.kMessageRelayServer_PlayerCustomDataNoti_CS;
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
		[ProtoMember(3, IsRequired=false, Name="state", DataFormat=DataFormat.TwosComplement)]
		public int state
		{
			get
			{
				return this._state ?? 0;
			}
			set
			{
				this._state = new int?(value);
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool stateSpecified
		{
			get
			{
				return this._state.HasValue;
			}
			set
			{
				if (value == !this._state.HasValue)
				{
					this._state = value ? new int?(this.state) : null;
				}
			}
		}
		private bool ShouldSerializestate()
		{
			return this.stateSpecified;
		}
		private void Resetstate()
		{
			this.stateSpecified = false;
		}
		[ProtoMember(4, IsRequired=false, Name="value", DataFormat=DataFormat.TwosComplement)]
		public int value
		{
			get
			{
				return this._value ?? 0;
			}
			set
			{
				// Here value is the setter's implicit parameter, not the property; in
				// valueSpecified below, value is the bool argument and this.value is the property.
				this._value = new int?(value);
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool valueSpecified
		{
			get
			{
				return this._value.HasValue;
			}
			set
			{
				if (value == !this._value.HasValue)
				{
					// Example: with _value null, setting valueSpecified true reads this.value,
					// which is 0, stores it, and field 4 is then written as 0.
					this._value = value ? new int?(this.value) : null;
				}
			}
		}
		private bool ShouldSerializevalue()
		{
			return this.valueSpecified;
		}
		private void Resetvalue()
		{
			this.valueSpecified = false;
		}
	}
}
