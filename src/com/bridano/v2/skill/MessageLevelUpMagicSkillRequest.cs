/*
 * Defines a protobuf-net request carrying a skill id and a count under a message id that defaults
 * to kMessageSkill_LevelUpMagicSkills_C. All three fields are optional and kept in nullable
 * backing stores, each with a Specified flag and a ShouldSerialize/Reset pair, so a field is
 * written only after it has been assigned or flagged.
 */
using com.bridano.v2.item;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.skill
{
	[Serializable, ProtoContract(Name="MessageLevelUpMagicSkillRequest")]
	public class MessageLevelUpMagicSkillRequest : IExtensible
	{
		private kSkill? _id;

		private int? _skillid;

		private int? _count;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat=DataFormat.TwosComplement)]
		public kSkill id
		{
			get
			{
				kSkill? id = this._id;
				// An unset id reads as the request's own kind, so a fresh instance already
				// identifies itself without being assigned.
				return (!id.HasValue) ? kSkill.kMessageSkill_LevelUpMagicSkills_C : id.GetValueOrDefault();
			}
			set
			{
				this._id = new kSkill?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool idSpecified
		{
			get
			{
				return this._id != null;
			}
			set
			{
				if (value == (this._id == null))
				{
					this._id = ((!value) ? null : new kSkill?(this.id));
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

		[ProtoMember(2, IsRequired = false, Name="skillid", DataFormat=DataFormat.TwosComplement)]
		public int skillid
		{
			get
			{
				int? skillid = this._skillid;
				return (!skillid.HasValue) ? 0 : skillid.GetValueOrDefault();
			}
			set
			{
				this._skillid = new int?(value);
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool skillidSpecified
		{
			get
			{
				return this._skillid != null;
			}
			set
			{
				if (value == (this._skillid == null))
				{
					this._skillid = ((!value) ? null : new int?(this.skillid));
				}
			}
		}

		private bool ShouldSerializeskillid()
		{
			return this.skillidSpecified;
		}

		private void Resetskillid()
		{
			this.skillidSpecified = false;
		}

		[ProtoMember(3, IsRequired = false, Name="count", DataFormat=DataFormat.TwosComplement)]
		public int count
		{
			get
			{
				int? count = this._count;
				// A missing count reads as 0, the same as an explicit 0; countSpecified tells them
				// apart.
				return (!count.HasValue) ? 0 : count.GetValueOrDefault();
			}
			set
			{
				this._count = new int?(value);
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool countSpecified
		{
			get
			{
				return this._count != null;
			}
			set
			{
				// Example: with _count null, countSpecified = true stores 0; countSpecified =
				// false later clears it again.
				if (value == (this._count == null))
				{
					this._count = ((!value) ? null : new int?(this.count));
				}
			}
		}

		private bool ShouldSerializecount()
		{
			return this.countSpecified;
		}

		private void Resetcount()
		{
			this.countSpecified = false;
		}

		/// <summary>
		/// protobuf-net keeps fields this contract does not declare in extensionObject, creating it
		/// only when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
