/*
 * Defines a protobuf-net message with a kCross id, a CharInfo player, a PlayerFullInfo fullinfo, a
 * PlayerPKScoreInfo pkinfo and a doit flag under tags 1 to 5. id and doit keep nullable storage
 * whose null state means absent, with Specified properties and name-matched ShouldSerialize and
 * Reset methods for protobuf-net. The object fields are absent exactly when null. An absent id
 * reads as kMessageCross_StartCrossSinglePKScoreMatch_SR and an absent doit as false.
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
		[ProtoContract(Name = "MessageStartCrossSinglePKScoreMatch"), Serializable]
		public class MessageStartCrossSinglePKScoreMatch : IExtensible
		{
			private kCross? _id = null;

			private CharInfo _player = null;

			private PlayerFullInfo _fullinfo = null;

			private PlayerPKScoreInfo _pkinfo = null;

			private bool? _doit = default(bool?);

			private IExtension extensionObject = default(IExtension);

			[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
			public kCross id
			{
				get
				{
					kCross? stored = this._id;
					return (stored != null) ? stored.GetValueOrDefault() : kCross.kMessageCross_StartCrossSinglePKScoreMatch_SR;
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
						// Turning presence on stores the getter's current result, which on a new
						// instance is kMessageCross_StartCrossSinglePKScoreMatch_SR.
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

			/// <summary>
			/// Tag 5 is declared before tag 4 below; protobuf-net identifies members by tag number,
			/// not by where they appear in the source.
			/// </summary>
			[ProtoMember(5, IsRequired = false, Name = "doit", DataFormat = DataFormat.Default)]
			public bool doit
			{
				get
				{
					bool? stored = this._doit;
					return stored != null && stored.GetValueOrDefault();
				}
				set
				{
					this._doit = new bool?(value);
				}
			}

			[BrowsableAttribute(false)]
			[XmlIgnoreAttribute]
			public bool doitSpecified
			{
				get
				{
					bool? stored = this._doit;
					return stored != null;
				}
				set
				{
					bool shouldExist = value;
					bool? stored = this._doit;
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
					{
						// Example: doit = true then doitSpecified = false sets the field to null,
						// so doit reads false and field 5 is not written.
						this._doit = (value ? new bool?(this.doit) : default(bool?));
					}
				}
			}

			private bool ShouldSerializedoit()
			{
				return this.doitSpecified;
			}
			/// <summary>
			/// A null pkinfo is left out; a non-null one is written as a nested message under tag
			/// 4.
			/// </summary>
			[DefaultValue(null)]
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

			/// <summary>
			/// Resetdoit sits after pkinfo but is still matched to doit by its name.
			/// </summary>
			private void Resetdoit()
			{
				this.doitSpecified = false;
			}

			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
			}
		}
}
