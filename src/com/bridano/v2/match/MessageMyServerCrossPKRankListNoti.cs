/*
 * Defines a notification message with a kind id in field 1 and a repeated field 2 of
 * ClientMatchPKRankInfo entries, which keep their list order on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.match { 
	[Serializable, ProtoContract(Name="MessageMyServerCrossPKRankListNoti")]
	public class MessageMyServerCrossPKRankListNoti : IExtensible
	{
		public MessageMyServerCrossPKRankListNoti() {}
		

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
		public kMatch id
		{
			get { return _id ?? kMatch.kMessageMatch_MyServerCrossPKRankListNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { 
				if (value == (_id == null)) 
			{
				_id = value ? this.id : (kMatch?)null;
			}
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		private kMatch? _id;
		/// <summary>
		/// The list is created once and never replaced, so rankinfo is never null. protobuf-net
		/// adds decoded entries to this same instance, and an empty list writes nothing for field
		/// 2.
		/// </summary>
		private readonly List<ClientMatchPKRankInfo> _rankinfo = new List<ClientMatchPKRankInfo>();
		[ProtoMember(2, Name="rankinfo", DataFormat = DataFormat.Default)]
		public List<ClientMatchPKRankInfo> rankinfo { get { return _rankinfo; } }

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
