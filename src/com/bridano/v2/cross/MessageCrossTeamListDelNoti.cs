/*
 * Protobuf-net contract for a message carrying a required team id and an optional message id; when
 * the message id is unset, its getter returns a fixed enum default, and fields the contract does
 * not know are kept so they survive a decode and re-encode.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
namespace com.bridano.v2.cross
{
	[Serializable, ProtoContract(Name="MessageCrossTeamListDelNoti")]
	public class MessageCrossTeamListDelNoti : IExtensible
	{
		private kCross? _id;
		private int _teamid;
		private IExtension extensionObject;
		public MessageCrossTeamListDelNoti()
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
				return this._id ?? kCross.kMessageCross_CrossTeamListDelNoti_RS;
			}
			set
			{
				this._id = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool idSpecified
		{
			get
			{
				return this._id != null;
			}
			set
			{
				// Acts only when the flag disagrees with the field: true on an unset id stores the
				// current default, and false on a set id clears it, so a fresh instance set to
				// true starts writing field 1.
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
		[ProtoMember(2, IsRequired=true, Name="teamid", DataFormat=DataFormat.TwosComplement)]
		public int teamid
		{
			get
			{
				return this._teamid;
			}
			set
			{
				this._teamid = value;
			}
		}
	}
}
