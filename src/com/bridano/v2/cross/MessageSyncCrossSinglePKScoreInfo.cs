/*
 * Defines a protobuf-net message with an optional kCross id and nested CharInfo player,
 * PlayerFullInfo fullinfo and PlayerPKScoreInfo pkinfo under tags 1 to 4. id is stored as nullable
 * so absence is visible through idSpecified, and an absent id reads as
 * kMessageCross_SyncCrossSinglePKScoreInfo_SR. The object fields are left out when null, and
 * unrecognised fields are kept in extensionObject.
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
		[ProtoContract(Name = "MessageSyncCrossSinglePKScoreInfo"), Serializable]
		public class MessageSyncCrossSinglePKScoreInfo : IExtensible
		{
			private kCross? _id;

			private CharInfo _player;

			private PlayerFullInfo _fullinfo;

			private PlayerPKScoreInfo _pkinfo;

			private IExtension extensionObject = (IExtension)null;

			[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
			public kCross id
			{
				get
				{
					kCross? stored = this._id;
					return (stored != null) ? stored.GetValueOrDefault() : kCross.kMessageCross_SyncCrossSinglePKScoreInfo_SR;
				}
				set
				{
					this._id = new kCross?(value);
				}
			}

			[BrowsableAttribute(false)]
			[XmlIgnoreAttribute]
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
					// Example: on a new instance, idSpecified = false compares false with true, so
					// nothing changes and id stays absent.
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
					{
						this._id = (value ? new kCross?(this.id) : null);
					}
				}
			}

			[DefaultValueAttribute(null)]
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

			[DefaultValueAttribute(null)]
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

			/// <summary>
			/// pkinfo here is a PlayerPKScoreInfo; assigning null removes field 4 from the next
			/// write.
			/// </summary>
			[DefaultValueAttribute(null)]
			[ProtoMember(4, IsRequired = false, Name = "pkinfo", DataFormat = DataFormat.Default)]
			public PlayerPKScoreInfo pkinfo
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

			/// <summary>
			/// ShouldSerializeid and Resetid come after the extension method, but protobuf-net
			/// finds them by name, so their placement does not matter.
			/// </summary>
			private bool ShouldSerializeid()
			{
				return this.idSpecified;
			}

			private void Resetid()
			{
				this.idSpecified = false;
			}
		}
}
