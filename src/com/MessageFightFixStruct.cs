/*
 * Defines two protobuf-net message contracts for fight requests, each keeping every field in a
 * nullable backing value so that "never set" stays distinct from zero. Getters hide the null by
 * returning a fallback: zero for the ints, or a fixed kFight value for id. The Specified
 * properties and the ShouldSerialize/Reset pairs expose that null state, so unset fields are left
 * out when the message is written. Fields are independent and can be set in any order.
 */
using System ;
using ProtoBuf ;
using UnityEngine ;

namespace com
{
	namespace bridano
	{
		namespace v2
		{
			namespace fight
			{
				/// <summary>
				/// Contract with an id plus four ints under field numbers 1 to 5, all optional.
				/// </summary>
				[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageFightShowBoundTellRequest")]
				public class MessageFightShowBoundTellRequest : ProtoBuf.IExtensible
				{
					/// <summary>
					/// Null here means id was never assigned or was cleared.
					/// </summary>
					private kFight? _id;
					private int? _start_x;
					
					private int? _start_y;
					
					private int? _width;
					
					private int? _height;
					
					/// <summary>
					/// Storage for extension data. It is reached only through the IExtensible
					/// member below.
					/// </summary>
					private ProtoBuf.IExtension extensionObject;
				 
					public MessageFightShowBoundTellRequest() {}
					/// <summary>
					/// Explicit interface implementation, so it is callable only through an
					/// IExtensible reference. When createIfMissing is false, no extension object is
					/// created.
					/// </summary>
					ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
					[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
					public kFight id
					{
						// The fallback is returned but not stored, so a fresh instance reads as
						// ShowBoundUpdate_C while idSpecified stays false and field 1 is not
						// written.
						get { return _id ?? kFight.kMessageFight_ShowBoundUpdate_C; }
						set { _id = value; }
					}
					[global::System.Xml.Serialization.XmlIgnoreAttribute]
					[global::System.ComponentModel.Browsable(false)]
					public bool idSpecified
					{
						get { return _id != null; }
						set 
                        { 
                            // Acts only when the requested state differs from the current one.
                            // Setting true on a null field stores whatever the getter now returns;
                            // setting false on a set field clears it. For example, idSpecified =
                            // true on a fresh object stores ShowBoundUpdate_C, and field 1 is then
                            // written.
                            if (value == (_id == null)) 
                                this._id = value ? id : (kFight?)null; 
                        }
					}
					/// <summary>
					/// protobuf-net calls ShouldSerializeid before writing field 1 and Resetid to
					/// clear it, so both follow idSpecified.
					/// </summary>
					private bool ShouldSerializeid() { return idSpecified; }
					private void Resetid() { idSpecified = false; }
					
					[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"start_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
					public int start_x
					{
						// An unset start_x reads as 0, the same as an explicit 0. Only
						// start_xSpecified tells the two apart, and only a set value is written.
						get { return _start_x ?? default(int); }
						set { _start_x = value; }
					}
					[global::System.Xml.Serialization.XmlIgnoreAttribute]
					[global::System.ComponentModel.Browsable(false)]
					public bool start_xSpecified
					{
						get { return _start_x != null; }
						set 
                        { 
                            // Setting start_xSpecified = true while unset stores 0, so field 2 is
                            // then written as 0.
                            if (value == (_start_x == null)) 
                                this._start_x = value ? start_x : (int?)null; 
                        }
					}
					private bool ShouldSerializestart_x() { return start_xSpecified; }
					private void Resetstart_x() { start_xSpecified = false; }
					
					[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"start_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
					public int start_y
					{
						get { return _start_y ?? default(int); }
						set { _start_y = value; }
					}
					[global::System.Xml.Serialization.XmlIgnoreAttribute]
					[global::System.ComponentModel.Browsable(false)]
					public bool start_ySpecified
					{
						get { return _start_y != null; }
						set 
                        { 
                            if (value == (_start_y == null)) 
                                this._start_y = value ? start_y : (int?)null; 
                        }
					}
					private bool ShouldSerializestart_y() { return start_ySpecified; }
					private void Resetstart_y() { start_ySpecified = false; }
					
					/// <summary>
					/// TwosComplement writes a plain varint, so a negative width takes ten bytes on
					/// the wire. The code sets no range on width or height.
					/// </summary>
					[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"width", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
					public int width
					{
						get { return _width ?? default(int); }
						set { _width = value; }
					}
					[global::System.Xml.Serialization.XmlIgnoreAttribute]
					[global::System.ComponentModel.Browsable(false)]
					public bool widthSpecified
					{
						get { return _width != null; }
						set 
                        { 
                            if (value == (_width == null)) 
                                this._width = value ? width : (int?)null; 
                        }
					}
					private bool ShouldSerializewidth() { return widthSpecified; }
					private void Resetwidth() { widthSpecified = false; }
					
					[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"height", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
					public int height
					{
						// Like the other ints, height falls back to 0 without marking the field as
						// set.
						get { return _height ?? default(int); }
						set { _height = value; }
					}
					[global::System.Xml.Serialization.XmlIgnoreAttribute]
					[global::System.ComponentModel.Browsable(false)]
					public bool heightSpecified
					{
						get { return _height != null; }
						set 
                        { 
                            if (value == (_height == null)) 
                                this._height = value ? height : (int?)null; 
                        }
					}
					private bool ShouldSerializeheight() { return heightSpecified; }
					private void Resetheight() { heightSpecified = false; }
				}
			
				/// <summary>
				/// Second contract: an id, an auto_fight value and a char_id, under field numbers 1
				/// to 3.
				/// </summary>
				[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageFightAutoFightRequest")]
				public class MessageFightAutoFightRequest : global::ProtoBuf.IExtensible
				{
					private kFight? _id;
					private int? _auto_fight;
					
					private int? _char_id;
					
					private ProtoBuf.IExtension extensionObject;
				 
					public MessageFightAutoFightRequest() {}
					ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
					[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
					public kFight id
					{
						// The fallback here is AutoFight_C. As above, it is not stored, so an
						// untouched id is omitted when the message is written.
						get { return _id ?? kFight.kMessageFight_AutoFight_C; }
						set { _id = value; }
					}
					[global::System.Xml.Serialization.XmlIgnoreAttribute]
					[global::System.ComponentModel.Browsable(false)]
					public bool idSpecified
					{
						get { return _id != null; }
						set 
                        { 
                            if (value == (_id == null)) 
                                this._id = value ? id : (kFight?)null; 
                        }
					}
					private bool ShouldSerializeid() { return idSpecified; }
					private void Resetid() { idSpecified = false; }
					
					/// <summary>
					/// auto_fight is a plain int with no enforced range. Any value, including 0, is
					/// written once it is set.
					/// </summary>
					[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"auto_fight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
					public int auto_fight
					{
						get { return _auto_fight ?? default(int); }
						set { _auto_fight = value; }
					}
					[global::System.Xml.Serialization.XmlIgnoreAttribute]
					[global::System.ComponentModel.Browsable(false)]
					public bool auto_fightSpecified
					{
						get { return _auto_fight != null; }
						set 
                        { 
                            if (value == (_auto_fight == null)) 
                                this._auto_fight = value ? auto_fight : (int?)null; 
                        }
					}
					private bool ShouldSerializeauto_fight() { return auto_fightSpecified; }
					private void Resetauto_fight() { auto_fightSpecified = false; }
					
					[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"char_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
					public int char_id
					{
						// An unset char_id reads as 0. Check char_idSpecified to tell it from an
						// explicit 0.
						get { return _char_id ?? default(int); }
						set { _char_id = value; }
					}
					[global::System.Xml.Serialization.XmlIgnoreAttribute]
					[global::System.ComponentModel.Browsable(false)]
					public bool char_idSpecified
					{
						get { return _char_id != null; }
						set 
                        { 
                            // Same toggle rule as the other Specified setters. Setting false on a
                            // set char_id drops it, and it is then omitted from the output.
                            if (value == (_char_id == null)) 
                                this._char_id = value ? char_id : (int?)null; 
                        }
					}
					private bool ShouldSerializechar_id() { return char_idSpecified; }
					private void Resetchar_id() { char_idSpecified = false; }
				}
			}
		}
	}
}
