/*
 * Defines a protobuf-net message carrying a kCross id plus a CharInfo player, a PlayerFullInfo
 * fullinfo and a PlayerFreePKInfo pkinfo as optional fields 1 to 4. Only id has nullable storage
 * with Specified, ShouldSerialize and Reset members, and an absent id reads as
 * kMessageCross_SyncCrossFreePKInfo_SR. The three object fields are present exactly when they are
 * not null, and unknown fields are kept in extensionObject.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Security;
using ProtoBuf;
using com.bridano.v2.character;

namespace com.bridano.v2.cross
{
		[ProtoContract(Name = "MessageSyncCrossFreePKInfo"), Serializable]
		public class MessageSyncCrossFreePKInfo : IExtensible
		{
			private kCross? _id;

			private CharInfo _player;

			private PlayerFullInfo _fullinfo;

			private PlayerFreePKInfo _pkinfo;

			private IExtension extensionObject;

			[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
			public kCross id
			{
				get
				{
					kCross? stored = this._id;
					return (stored != null) ? stored.GetValueOrDefault() : kCross.kMessageCross_SyncCrossFreePKInfo_SR;
				}
				set
				{
					this._id = new kCross?(value);
				}
			}

			[Browsable(false)]
			[XmlIgnore]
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
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
					{
						// When enabled from absent, id takes the value
						// kMessageCross_SyncCrossFreePKInfo_SR and is then written as field 1.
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

			/// <summary>
			/// The getter and setter pass the reference through unchanged, so callers share the
			/// CharInfo instance held by the message.
			/// </summary>
			[DefaultValue(null)]
			[ProtoMember(2, IsRequired = false, Name = "player", DataFormat = DataFormat.Default)]
			public CharInfo player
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

			[DefaultValue(null)]
			[ProtoMember(3, IsRequired = false, Name = "fullinfo", DataFormat = DataFormat.Default)]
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

			[DefaultValue(null)]
			[ProtoMember(4, IsRequired = false, Name = "pkinfo", DataFormat = DataFormat.Default)]
			public PlayerFreePKInfo pkinfo
			{
				get
				{
					return this._pkinfo;
				}
				set
				{
					this._pkinfo = value;
				}
			}

			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
			}
		}
}
