/*
 * Defines a small protobuf-net message holding a kCross id as field 1 and charid as field 2, both
 * optional. Each is kept in a nullable field so absence can be told apart from a default. Reading
 * an absent id gives kMessageCross_StartCrossSinglePKScoreFight_SR and an absent charid gives 0,
 * and only fields marked present are written.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Security;
using ProtoBuf;


namespace com.bridano.v2.cross
{
		[ProtoContract(Name = "MessageStartCrossSinglePKScoreFight"), Serializable]
		public class MessageStartCrossSinglePKScoreFight : IExtensible
		{
			private kCross? _id = null;

			private int? _charid = null;

			private IExtension extensionObject = (IExtension)null;

			[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
			public kCross id
			{
				get
				{
					kCross? stored = this._id;
					return (stored != null) ? stored.GetValueOrDefault() : kCross.kMessageCross_StartCrossSinglePKScoreFight_SR;
				}
				set
				{
					this._id = new kCross?(value);
				}
			}

			[XmlIgnore]
			[Browsable(false)]
			public bool idSpecified
			{
				get
				{
					kCross? stored = this._id;
					return stored != null;
				}
				set
				{
					bool shouldExist = value;
					kCross? stored = this._id;
					// Presence changes only when the request differs from the current state, so
					// repeated true or false assignments are harmless and keep the stored value.
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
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

			[ProtoMember(2, IsRequired = false, Name = "charid", DataFormat = DataFormat.TwosComplement)]
			public int charid
			{
				get
				{
					int? stored = this._charid;
					return (stored == null) ? 0 : stored.GetValueOrDefault();
				}
				set
				{
					// Assigning any charid, including 0, marks field 2 present and causes it to be
					// written.
					this._charid = new int?(value);
				}
			}

			[XmlIgnore]
			[Browsable(false)]
			public bool charidSpecified
			{
				get
				{
					int? stored = this._charid;
					return stored != null;
				}
				set
				{
					bool shouldExist = value;
					int? stored = this._charid;
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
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

			/// <summary>
			/// Unknown fields read by protobuf-net are parked in extensionObject, which is created
			/// on demand.
			/// </summary>
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
			}
		}
}
