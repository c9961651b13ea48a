/*
 * Defines protobuf-net message contracts for achievement data: a per-achievement record, a message
 * holding only its type id, and a message with an id plus lists of level rewards and achievement
 * records. Optional scalar fields pair a nullable backing field and a getter that substitutes a
 * default with a Specified flag and ShouldSerialize/Reset methods, so an unset field still reads
 * as a value but is not written. Repeated fields are get-only lists filled in place during
 * deserialization. Each class keeps an extension object through IExtensible, where the serializer
 * can hold fields the class does not declare.
 */
using System;
using System.Collections.Generic;

// MsgAchievement.cs自动由工具生成，虽然是文本形式，但请勿手动修改，

namespace com.bridano.v2.achievement
{
    [global::ProtoBuf.ProtoContract(Name="ClientAchievementInfo")]
    [global::System.Serializable]
    public class ClientAchievementInfo : global::ProtoBuf.IExtensible
    {
        public ClientAchievementInfo() {}
        
        /// <summary>
        /// Non-nullable and marked required, so it is always written, even when zero, and it has no
        /// Specified flag.
        /// </summary>
        private int _achieveid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "achieveid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int achieveid
        {
            get { return _achieveid; }
            set { _achieveid = value; }
        }
        /// <summary>
        /// Null means field 2 was never set or read; the getter then returns 0.
        /// </summary>
        private int? _finishcount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "finishcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int finishcount
        {
            get { return _finishcount ?? default(int); }
            set { _finishcount = value; }
        }
        /// <summary>
        /// Hidden from XmlSerializer and property grids; the flag only reports or toggles whether
        /// the field is present.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool finishcountSpecified
        {
            get { return _finishcount != null; }
            // Acts only when the requested state differs from the current one. True on an unset
            // field stores the getter's default (0), and false on a set field resets it to null.
            // E.g. after finishcount = 5, setting the flag to false makes the getter return 0 and
            // the field is no longer written.
            set { if (value == (_finishcount == null)) _finishcount = value ? this.finishcount : (int?)null; }
        }
        /// <summary>
        /// protobuf-net calls ShouldSerialize&lt;name&gt; to decide whether to write the field and
        /// Reset&lt;name&gt; to clear it.
        /// </summary>
        private bool ShouldSerializefinishcount() { return this.finishcountSpecified; }
        private void Resetfinishcount() { this.finishcountSpecified = false; }
        
        /// <summary>
        /// Same presence pattern as finishcount; reads as false when unset.
        /// </summary>
        private bool? _isfinished;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "isfinished", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isfinished
        {
            get { return _isfinished ?? default(bool); }
            set { _isfinished = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool isfinishedSpecified
        {
            get { return _isfinished != null; }
            set { if (value == (_isfinished == null)) _isfinished = value ? this.isfinished : (bool?)null; }
        }
        private bool ShouldSerializeisfinished() { return this.isfinishedSpecified; }
        private void Resetisfinished() { this.isfinishedSpecified = false; }
        
        /// <summary>
        /// Same presence pattern; reads as false when unset.
        /// </summary>
        private bool? _isreward;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "isreward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isreward
        {
            get { return _isreward ?? default(bool); }
            set { _isreward = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool isrewardSpecified
        {
            get { return _isreward != null; }
            set { if (value == (_isreward == null)) _isreward = value ? this.isreward : (bool?)null; }
        }
        private bool ShouldSerializeisreward() { return this.isrewardSpecified; }
        private void Resetisreward() { this.isrewardSpecified = false; }
        
        /// <summary>
        /// Holds unknown fields; Extensible.GetExtensionObject creates it on demand only when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name="MessageGetAllAchievementInfo")]
    [global::System.Serializable]
    public class MessageGetAllAchievementInfo : global::ProtoBuf.IExtensible
    {
        public MessageGetAllAchievementInfo() {}
        
        private kAchievement? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kAchievement id
        {
            // An unset id reads as this message's own type constant but is not written. Assigning
            // any value, including that constant, marks it specified so it is written.
            get { return _id ?? kAchievement.kMessageAchievement_GetAllAchievementInfo_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set { if (value == (_id == null)) _id = value ? this.id : (kAchievement?)null; }
        }
        private bool ShouldSerializeid() { return this.idSpecified; }
        private void Resetid() { this.idSpecified = false; }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name="MessageAllAchievementInfoNoti")]
    [global::System.Serializable]
    public class MessageAllAchievementInfoNoti : global::ProtoBuf.IExtensible
    {
        public MessageAllAchievementInfoNoti() {}
        
        private kAchievement? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kAchievement id
        {
            // Unset reads as the notification's type constant; otherwise it behaves like the id in
            // MessageGetAllAchievementInfo.
            get { return _id ?? kAchievement.kMessageAchievement_AllAchievementInfoNoti_S; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set { if (value == (_id == null)) _id = value ? this.id : (kAchievement?)null; }
        }
        private bool ShouldSerializeid() { return this.idSpecified; }
        private void Resetid() { this.idSpecified = false; }
        
        /// <summary>
        /// Readonly and get-only, so callers add to or clear this list instead of replacing it. The
        /// deserializer appends to it, and an empty list writes nothing for field 2.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _levelrewardlist = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = "levelrewardlist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> levelrewardlist
        {
            get { return _levelrewardlist; }
        }

        /// <summary>
        /// Each element is written as a nested ClientAchievementInfo message under field 3, in list
        /// order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientAchievementInfo> _achievementinfos = new global::System.Collections.Generic.List<ClientAchievementInfo>();
        [global::ProtoBuf.ProtoMember(3, Name = "achievementinfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientAchievementInfo> achievementinfos
        {
            get { return _achievementinfos; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
