/*
 * Defines a protobuf-net message with optional fields 1 to 5: a kCross id, charid, copyid,
 * current_gate and current_key. Each value sits in a nullable field where null stands for absent.
 * Getters report kMessageCross_EnterTeamXXCopyNoti_SR for a missing id and 0 for a missing
 * integer, while setters always mark the field present. protobuf-net consults the private
 * ShouldSerialize and Reset methods by name to decide what it writes and to clear a field.
 * Unrecognised fields read from the wire are held in extensionObject.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Security;
using ProtoBuf;


namespace com.bridano.v2.cross
{
		[ProtoContract(Name = "MessageEnterCrossTeamXXCopyNoti"), Serializable]
		public class MessageEnterCrossTeamXXCopyNoti : IExtensible
		{
			/// <summary>
			/// The explicit null initialisers change nothing, since nullable and reference fields
			/// start as null anyway; every field begins absent.
			/// </summary>
			private kCross? _id = null;

			private int? _charid = null;

			private int? _copyid = null;

			private int? _current_gate = null;

			private int? _current_key = null;

			private IExtension extensionObject = (IExtension)null;

			[ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
			public kCross id
			{
				get
				{
					kCross? stored = this._id;

					// A missing id falls back to this message's own kCross member, so reading id
					// on a new instance gives this message's kind even though nothing will be
					// written for it.
					if (stored == null)
					{
						return kCross.kMessageCross_EnterTeamXXCopyNoti_SR;
					}
					return stored.GetValueOrDefault();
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
					// Example on a new message: idSpecified = true finds stored null and
					// shouldExist true, so the comparison is true and id is stored as
					// kMessageCross_EnterTeamXXCopyNoti_SR. A second idSpecified = true compares
					// true with false and does nothing.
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

			/// <summary>
			/// Clearing goes through idSpecified, which stores null only if a value was present.
			/// </summary>
			private void Resetid()
			{
				this.idSpecified = false;
			}

			/// <summary>
			/// The number 2 is the wire tag; changing it breaks compatibility with peers that read
			/// the old tag.
			/// </summary>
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

			[ProtoMember(3, IsRequired = false, Name = "copyid", DataFormat = DataFormat.TwosComplement)]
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

			[Browsable(false)]
			[XmlIgnoreAttribute]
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

			[ProtoMember(4, IsRequired = false, Name = "current_gate", DataFormat = DataFormat.TwosComplement)]
			public int current_gate
			{
				get
				{
					int? stored = this._current_gate;
					// Reads 0 whether current_gate was never sent or was sent as 0; use
					// current_gateSpecified to tell them apart.
					return (stored == null) ? 0 : stored.GetValueOrDefault();
				}
				set
				{
					this._current_gate = new int?(value);
				}
			}

			[Browsable(false)]
			[XmlIgnore]
			public bool current_gateSpecified
			{
				get
				{
					int? stored = this._current_gate;
					return stored != null;
				}
				set
				{
					bool shouldExist = value;
					int? stored = this._current_gate;
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
					{
						// Turning presence on copies the getter's 0 into the field, so a later
						// write sends an explicit 0.
						this._current_gate = (value ? new int?(this.current_gate) : null);
					}
				}
			}

			private bool ShouldSerializecurrent_gate()
			{
				return this.current_gateSpecified;
			}

			private void Resetcurrent_gate()
			{
				this.current_gateSpecified = false;
			}

			[ProtoMember(5, IsRequired = false, Name = "current_key", DataFormat = DataFormat.TwosComplement)]
			public int current_key
			{
				get
				{
					int? stored = this._current_key;
					return (stored == null) ? 0 : stored.GetValueOrDefault();
				}
				set
				{
					this._current_key = new int?(value);
				}
			}

			[Browsable(false)]
			[XmlIgnore]
			public bool current_keySpecified
			{
				get
				{
					int? stored = this._current_key;
					return stored != null;
				}
				set
				{
					bool shouldExist = value;
					int? stored = this._current_key;
					bool presenceChanges = shouldExist == (stored == null);
					if (presenceChanges)
					{
						// Turning presence off discards any stored value, so setting current_key =
						// 5 then current_keySpecified = false makes current_key read 0.
						this._current_key = (value ? new int?(this.current_key) : null);
					}
				}
			}

			private bool ShouldSerializecurrent_key()
			{
				return this.current_keySpecified;
			}

			private void Resetcurrent_key()
			{
				this.current_keySpecified = false;
			}

			/// <summary>
			/// protobuf-net stores unknown fields here, creating the holder lazily when
			/// createIfMissing is true.
			/// </summary>
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
			}
		}
}
