/*
 * Defines a protobuf-net message with five optional fields numbered 1 to 5: a kCross id, charid,
 * battleid, copyid and enternow. Each value sits in a nullable backing field, and null means the
 * field is absent. The getter turns absence into a default, and the setter always marks the field
 * present. The matching Specified property, ShouldSerialize method and Reset method let
 * protobuf-net and callers test or clear presence, and only present fields are written.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Security;
using ProtoBuf;

namespace com.bridano.v2.cross
{
		[ProtoContract(Name = "MessageChangeCrossTeamInfoReq"), Serializable]
		public class MessageChangeCrossTeamInfoReq : IExtensible
		{
			/// <summary>
			/// Null means id was never set or was cleared; the getter then yields
			/// kMessageCross_ChangeCrossTeamInfo_SR instead.
			/// </summary>
			private kCross? _id;

			private int? _charid;

			private int? _battleid;

			private int? _copyid;

			private bool? _enternow;

			private IExtension extensionObject;
			/// <summary>
			/// TwosComplement encodes the value as a plain varint, so a negative value takes the
			/// full ten bytes rather than a zigzag form.
			/// </summary>
			[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
			public kCross id
			{
				get
				{
					kCross? stored = this._id;
					return (stored != null) ? stored.GetValueOrDefault() : kCross.kMessageCross_ChangeCrossTeamInfo_SR;
				}
				set
				{
					this._id = new kCross?(value);
				}
			}

			/// <summary>
			/// protobuf-net calls this by name before writing field 1; returning false leaves id
			/// out even though the getter still reports the message's own kCross value.
			/// </summary>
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
					// True only when the request would change presence: asking for presence while
					// null, or asking for absence while a value is stored. Setting true on a field
					// already present keeps its value.
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
					{
						// Turning presence on stores what the getter reports, so on a new message
						// id becomes kMessageCross_ChangeCrossTeamInfo_SR and is then written.
						this._id = (value ? new kCross?(this.id) : null);
					}
				}
			}

			[ProtoMember(2, IsRequired = false, Name = "charid", DataFormat = DataFormat.TwosComplement)]
			public int charid
			{
				get
				{
					int? stored = this._charid;
					// Absent reads as 0, so a caller cannot tell an explicit 0 from no value
					// without charidSpecified.
					return (stored == null) ? 0 : stored.GetValueOrDefault();
				}
				set
				{
					this._charid = new int?(value);
				}
			}

			[Browsable(false)]
			[XmlIgnore]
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
						// Example: charid = 7 then charidSpecified = false sets the field to null,
						// and charid reads 0. On a new message, charidSpecified = true stores 0,
						// which is then written.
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

			[ProtoMember(3, IsRequired = false, Name = "battleid", DataFormat = DataFormat.TwosComplement)]
			public int battleid
			{
				get
				{
					int? stored = this._battleid;
					return (stored == null) ? 0 : stored.GetValueOrDefault();
				}
				set
				{
					this._battleid = new int?(value);
				}
			}

			[XmlIgnore]
			[Browsable(false)]
			public bool battleidSpecified
			{
				get
				{
					int? stored = this._battleid;
					return stored != null;
				}
				set
				{
					bool shouldExist = value;
					int? stored = this._battleid;
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
					{
						this._battleid = (value ? new int?(this.battleid) : null);
					}
				}
			}

			private bool ShouldSerializebattleid()
			{
				return this.battleidSpecified;
			}

			private void Resetbattleid()
			{
				this.battleidSpecified = false;
			}

			[ProtoMember(4, IsRequired = false, Name = "copyid", DataFormat = DataFormat.TwosComplement)]
			public int copyid
			{
				get
				{
					int? stored = this._copyid;
					return (stored == null) ? 0 : stored.GetValueOrDefault();
				}
				set
				{
					this._copyid = new int?(value);
				}
			}

			[XmlIgnore]
			[Browsable(false)]
			public bool copyidSpecified
			{
				get
				{
					int? stored = this._copyid;
					return stored != null;
				}
				set
				{
					bool shouldExist = value;
					int? stored = this._copyid;
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
					{
						this._copyid = (value ? new int?(this.copyid) : null);
					}
				}
			}

			private bool ShouldSerializecopyid()
			{
				return this.copyidSpecified;
			}

			private void Resetcopyid()
			{
				this.copyidSpecified = false;
			}

			[ProtoMember(5, IsRequired = false, Name = "enternow", DataFormat = DataFormat.Default)]
			public bool enternow
			{
				get
				{
					bool? stored = this._enternow;
					// Absent reads as false, the same as a stored false.
					return stored != null && stored.GetValueOrDefault();
				}
				set
				{
					this._enternow = new bool?(value);
				}
			}

			[XmlIgnore]
			[Browsable(false)]
			public bool enternowSpecified
			{
				get
				{
					bool? stored = this._enternow;
					return stored != null;
				}
				set
				{
					bool shouldExist = value;
					bool? stored = this._enternow;
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
					{
						this._enternow = (value ? new bool?(this.enternow) : default(bool?));
					}
				}
			}

			private bool ShouldSerializeenternow()
			{
				return this.enternowSpecified;
			}

			private void Resetenternow()
			{
				this.enternowSpecified = false;
			}

			/// <summary>
			/// Lets protobuf-net keep fields it does not recognise in extensionObject, creating the
			/// holder only when createIfMissing is true, so they survive being read and written
			/// again.
			/// </summary>
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
			}
		}
}
