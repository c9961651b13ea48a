/*
 * Defines a request message for a ranged read. Field 1 is the kind id, and fields 2 and 3 are
 * optional ints, start and count. Each is written only when present, so a sender may set either
 * one alone and the other reads 0 on the receiving side.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.match { 
	[Serializable, ProtoContract(Name="MessageGetMyServerCrossPKRankList")]
	public class MessageGetMyServerCrossPKRankList : IExtensible
	{
		public MessageGetMyServerCrossPKRankList() {}
		

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
		public kMatch id
		{
			get { return _id ?? kMatch.kMessageMatch_GetMyServerCrossPKRankList_C; }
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
		[ProtoMember(2, IsRequired = false, Name="start", DataFormat = DataFormat.TwosComplement)]
		public int start
		{
			// No range checks are made here: a negative or zero start or count is stored and
			// written as given, and a negative value costs ten bytes as a TwosComplement varint.
			get { return _start ?? default(int); }
			set { _start = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool startSpecified
		{
			get { return _start != null; }
			set { 
				if (value == (_start == null)) 
			{
				_start = value ? this.start : (int?)null;
			}
			}
		}
		private bool ShouldSerializestart() { return startSpecified; }
		private void Resetstart() { startSpecified = false; }
		private int? _start;
		[ProtoMember(3, IsRequired = false, Name="count", DataFormat = DataFormat.TwosComplement)]
		public int count
		{
			// An unset count reads 0, which cannot be told from an explicit 0 unless
			// countSpecified is checked.
			get { return _count ?? default(int); }
			set { _count = value; }
		}
		[XmlIgnore, Browsable(false)]
		public bool countSpecified
		{
			get { return _count != null; }
			set { 
				if (value == (_count == null)) 
			{
				_count = value ? this.count : (int?)null;
			}
			}
		}
		private bool ShouldSerializecount() { return countSpecified; }
		private void Resetcount() { countSpecified = false; }
		private int? _count;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
