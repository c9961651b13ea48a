/*
 * Protobuf-net contract for a message carrying a required change-action code, optional team,
 * battle and copy ids, a list of team member records and a list of integer parameters. Each
 * optional scalar pairs a nullable backing field with a Specified flag and a ShouldSerialize hook,
 * so an unset value reads as 0 yet is not written. Both lists are created once and have no
 * setters, so callers and the deserializer fill them in place.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;
using com.bridano.v2.copy;
namespace com.bridano.v2.cross
{
	[Serializable, ProtoContract(Name="MessageMyCrossTeamInfoChangeNoti")]
	public class MessageMyCrossTeamInfoChangeNoti : IExtensible
	{
		private kCross? _id;
		/// <summary>
		/// changeAction is a plain int written on every serialize, even when 0, because field 2 is
		/// required.
		/// </summary>
		private int _changeAction;
		private int? _teamid;
		private int? _battleid;
		private int? _copyid;
		private IExtension extensionObject;
		/// <summary>
		/// Readonly, so the same list instance lasts for the message's lifetime; decoding into it
		/// appends rather than replacing, and an empty list writes no field 4.
		/// </summary>
		private readonly List<TeamMemberInfo> _mems = new List<TeamMemberInfo>();
		private readonly List<int> _vparam = new List<int>();
		public MessageMyCrossTeamInfoChangeNoti()
		{
		}
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
		[ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				return this._id ?? kCross.kMessageCross_MyCrossTeamInfoChangeNoti_RS;
			}
			set
			{
				this._id = value;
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
		[ProtoMember(2, IsRequired=true, Name="changeAction", DataFormat=DataFormat.TwosComplement)]
		public int changeAction
		{
			get
			{
				return this._changeAction;
			}
			set
			{
				this._changeAction = value;
			}
		}
		[ProtoMember(3, IsRequired=false, Name="teamid", DataFormat=DataFormat.TwosComplement)]
		public int teamid
		{
			get
			{
				return this._teamid ?? 0;
			}
			set
			{
				this._teamid = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool teamidSpecified
		{
			get
			{
				return this._teamid != null;
			}
			set
			{
				if (value == (this._teamid == null))
				{
					this._teamid = (value ? new int?(this.teamid) : null);
				}
			}
		}
		private bool ShouldSerializeteamid()
		{
			return this.teamidSpecified;
		}
		private void Resetteamid()
		{
			this.teamidSpecified = false;
		}
		[ProtoMember(4, Name="mems", DataFormat=DataFormat.Default)]
		public List<TeamMemberInfo> mems
		{
			get
			{
				return this._mems;
			}
		}
		[ProtoMember(5, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement)]
		public int battleid
		{
			get
			{
				return this._battleid ?? 0;
			}
			set
			{
				this._battleid = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool battleidSpecified
		{
			get
			{
				return this._battleid != null;
			}
			set
			{
				if (value == (this._battleid == null))
				{
					// Turning battleidSpecified on for an unset field records 0; turning it off
					// discards any stored battle id, after which the getter reads 0 again.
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
		[ProtoMember(6, IsRequired=false, Name="copyid", DataFormat=DataFormat.TwosComplement)]
		public int copyid
		{
			get
			{
				return this._copyid ?? 0;
			}
			set
			{
				this._copyid = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool copyidSpecified
		{
			get
			{
				return this._copyid != null;
			}
			set
			{
				if (value == (this._copyid == null))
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
		/// <summary>
		/// With no IsPacked setting, each element is written as its own field 7 entry in varint
		/// form; under TwosComplement, a negative value such as -1 takes ten bytes.
		/// </summary>
		[ProtoMember(7, Name="vparam", DataFormat=DataFormat.TwosComplement)]
		public List<int> vparam
		{
			get
			{
				return this._vparam;
			}
		}
	}
}
