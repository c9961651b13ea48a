/*
 * Protobuf-net contract for a message carrying a list of team summaries and an optional message
 * id, whose getter falls back to a fixed enum value when unset.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;
using com.bridano.v2.copy;
namespace com.bridano.v2.cross
{
	[Serializable, ProtoContract(Name="MessageCrossTeamListNoti")]
	public class MessageCrossTeamListNoti : IExtensible
	{
		private kCross? _id;
		private IExtension extensionObject;
		private readonly List<TeamSimpleInfo> _teams = new List<TeamSimpleInfo>();
		public MessageCrossTeamListNoti()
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
				// Reading id never yields null: an unset field returns the default, while
				// idSpecified stays false, so field 1 is not written.
				return this._id ?? kCross.kMessageCross_CrossTeamListNotify_RS;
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
		/// <summary>
		/// The list is created once and exposed without a setter, so decoding appends into it; an
		/// empty list writes nothing for field 2.
		/// </summary>
		[ProtoMember(2, Name="teams", DataFormat=DataFormat.Default)]
		public List<TeamSimpleInfo> teams
		{
			get
			{
				return this._teams;
			}
		}
	}
}
