/*
 * Defines a notification message holding a kind id and one optional nested ClientMatchInfo in
 * field 2.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.match { 
	[Serializable, ProtoContract(Name="MessageOppoMatchInfoNoti")]
	public class MessageOppoMatchInfoNoti : IExtensible
	{
		public MessageOppoMatchInfoNoti() {}
		

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
		public kMatch id
		{
			get { return _id ?? kMatch.kMessageMatch_OppoMatchInfoNoti_S; }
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
		/// Unlike the scalar fields, info has no Specified pair: null means absent and is not
		/// written. A received message without field 2 leaves it null, so readers must check for
		/// null before use.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name="info", DataFormat = DataFormat.Default), DefaultValue(null)]
		public ClientMatchInfo info { get; set; }
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
