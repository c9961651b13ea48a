/*
 * Defines a protobuf-net message carrying a kCross id, a CharInfo player, a PlayerFullInfo
 * fullinfo, a PlayerFreePKInfo pkinfo and a doit flag as fields 1 to 5. The id and doit values use
 * nullable storage, with Specified, ShouldSerialize and Reset members to track whether they are
 * present. The three object fields count as present exactly when they are not null. A missing id
 * reads as kMessageCross_StartCrossFreePKMatch_SR and a missing doit as false.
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
		[ProtoContract(Name = "MessageStartCrossFreePKMatch"), Serializable]
		public class MessageStartCrossFreePKMatch : IExtensible
		{
			private kCross? _id;

			/// <summary>
			/// The three object fields have no Specified companion; protobuf-net skips them when
			/// null, so null is the only way to leave them out.
			/// </summary>
			private CharInfo _player;

			private PlayerFullInfo _fullinfo;

			private PlayerFreePKInfo _pkinfo;

			private bool? _doit = default(bool?);

			private IExtension extensionObject = default(IExtension);
			[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
			public kCross id
			{
				get
				{
					kCross? stored = this._id;
					return (stored != null) ? stored.GetValueOrDefault() : kCross.kMessageCross_StartCrossFreePKMatch_SR;
				}
				set
				{
					this._id = new kCross?(value);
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
						this._id = (value ? new kCross?(this.id) : null);
					}
				}
			}

			/// <summary>
			/// DefaultValue(null) records null as the default. A null player is not written, and a
			/// non-null one is encoded as a nested message under tag 2.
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

			[ProtoMember(5, IsRequired = false, Name = "doit", DataFormat = DataFormat.Default)]
			public bool doit
			{
				get
				{
					bool? stored = this._doit;
					// Absent reads as false, the same as an explicit false; check doitSpecified to
					// tell them apart.
					return stored != null && stored.GetValueOrDefault();
				}
				set
				{
					this._doit = new bool?(value);
				}
			}

			[XmlIgnore]
			[Browsable(false)]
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
						// Switching doit on without a value stores false, which is then written as
						// an explicit field 5.
						this._doit = (value ? new bool?(this.doit) : default(bool?));
					}
				}
			}

			private bool ShouldSerializedoit()
			{
				return this.doitSpecified;
			}

			private void Resetdoit()
			{
				this.doitSpecified = false;
			}

			/// <summary>
			/// Keeps unrecognised fields in extensionObject, creating it only when createIfMissing
			/// is true.
			/// </summary>
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
			}
		}

}
