/*
 * Defines the protobuf-net wire contracts for an item record and three small messages made of two
 * integers each; the serializer reads the ProtoContract and ProtoMember attributes to map each
 * property to its field number. ClientItem nests an ItemPos under field 3 and carries three
 * repeated fields, while ItemProperty and PackageBaseInfo stand alone here. Optional scalars in
 * ClientItem keep a nullable backing field, so "never set" and "set to 0" stay distinct, and
 * protobuf-net asks the paired ShouldSerialize method before writing each one. Every class keeps
 * an extension slot so unknown fields from a newer peer survive a read and rewrite.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.item
{

    /// <summary>
    /// Both members are required, so they are written on every serialization, even when they hold
    /// 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemProperty")]
    public class ItemProperty : global::ProtoBuf.IExtensible
    {
        private int _index;
        /// <summary>
        /// TwosComplement is a plain varint, so a negative index costs ten bytes on the wire while
        /// small positive values take one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private int _value;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// Stays null until protobuf-net calls GetExtensionObject with createIfMissing true, which
        /// happens when reading meets a field number this contract does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Used as the nested message in ClientItem field 3, so changing its field numbers also changes
    /// how ClientItem data is read.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemPos")]
    public class ItemPos : global::ProtoBuf.IExtensible
    {
    
        private int _pack_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pack_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pack_type
        {
            get { return _pack_type; }
            set { _pack_type = value; }
        }
        private int _position;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same shape as ItemPos, two required varint ints, but a separate contract, so the two are not
    /// interchangeable on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PackageBaseInfo")]
    public class PackageBaseInfo : global::ProtoBuf.IExtensible
    {
        private int _packtype;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"packtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int packtype
        {
            get { return _packtype; }
            set { _packtype = value; }
        }
        private int _capacity;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"capacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int capacity
        {
            get { return _capacity; }
            set { _capacity = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only item_id is required; fields 2 to 11 are optional and fields 12 to 14 are repeated, so a
    /// minimal message carries just the id.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientItem")]
    public class ClientItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// DataFormat.Default for a string means a length-prefixed UTF-8 field.
        /// </summary>
        private string _item_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        /// <summary>
        /// Null here means field 2 is absent; any assignment through the property, including 0,
        /// makes it present.
        /// </summary>
        private int? _base_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"base_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int base_id
        {
            // Reads 0 when absent, so callers who need to tell a missing id from a zero id must
            // check base_idSpecified.
            get { return _base_id ?? default(int); }
            set { _base_id = value; }
        }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
        public bool base_idSpecified
        {
            get { return _base_id != null; }
            // Changes state only when the request differs from the current one, for example true
            // while null stores this.base_id, which is 0, and false while set clears to null; true
            // while set and false while null do nothing.
            set { if (value == (_base_id == null)) _base_id = value ? this.base_id : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds this private method by its name and skips field 2 when it returns
        /// false.
        /// </summary>
        private bool ShouldSerializebase_id() { return base_idSpecified; }
        /// <summary>
        /// Clears the value back to absent by going through the Specified setter.
        /// </summary>
        private void Resetbase_id() { base_idSpecified = false; }
    
        /// <summary>
        /// A null position omits field 3; when reading, protobuf-net fills in an ItemPos instance
        /// from the nested bytes.
        /// </summary>
        private ItemPos _positon = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"positon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemPos positon
        {
            get { return _positon; }
            set { _positon = value; }
        }
        /// <summary>
        /// count, selltime, expiretime and the pet fields below use the same nullable pattern as
        /// base_id: the getter maps absent to 0 and the Specified flag tracks presence.
        /// </summary>
        private int? _count;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int count
        {
            get { return _count ?? default(int); }
            set { _count = value; }
        }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
        public bool countSpecified
        {
            get { return _count != null; }
            // Setting countSpecified to true on an absent count turns it into an explicit 0, which
            // is then serialized.
            set { if (value == (_count == null)) _count = value ? this.count : (int?)null; }
        }
        private bool ShouldSerializecount() { return countSpecified; }
        private void Resetcount() { countSpecified = false; }
    
        /// <summary>
        /// The field numbers 5 to 11 identify data on the wire, so renumbering them breaks reading
        /// messages written earlier.
        /// </summary>
        private int? _selltime;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"selltime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int selltime
        {
            get { return _selltime ?? default(int); }
            set { _selltime = value; }
        }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
        public bool selltimeSpecified
        {
            get { return _selltime != null; }
            set { if (value == (_selltime == null)) _selltime = value ? this.selltime : (int?)null; }
        }
        private bool ShouldSerializeselltime() { return selltimeSpecified; }
        private void Resetselltime() { selltimeSpecified = false; }
    
        /// <summary>
        /// Absent and 0 read the same through expiretime, so only expiretimeSpecified shows whether
        /// the sender included it.
        /// </summary>
        private int? _expiretime;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"expiretime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int expiretime
        {
            get { return _expiretime ?? default(int); }
            set { _expiretime = value; }
        }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
        public bool expiretimeSpecified
        {
            get { return _expiretime != null; }
            set { if (value == (_expiretime == null)) _expiretime = value ? this.expiretime : (int?)null; }
        }
        private bool ShouldSerializeexpiretime() { return expiretimeSpecified; }
        private void Resetexpiretime() { expiretimeSpecified = false; }
    
        /// <summary>
        /// Field 7 is optional like the others; an instance that never assigns it writes nothing
        /// for it.
        /// </summary>
        private int? _pet_exp;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"pet_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pet_exp
        {
            get { return _pet_exp ?? default(int); }
            set { _pet_exp = value; }
        }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
        public bool pet_expSpecified
        {
            get { return _pet_exp != null; }
            set { if (value == (_pet_exp == null)) _pet_exp = value ? this.pet_exp : (int?)null; }
        }
        private bool ShouldSerializepet_exp() { return pet_expSpecified; }
        private void Resetpet_exp() { pet_expSpecified = false; }
    
        private int? _pet_lv;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"pet_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pet_lv
        {
            get { return _pet_lv ?? default(int); }
            set { _pet_lv = value; }
        }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
        public bool pet_lvSpecified
        {
            get { return _pet_lv != null; }
            set { if (value == (_pet_lv == null)) _pet_lv = value ? this.pet_lv : (int?)null; }
        }
        private bool ShouldSerializepet_lv() { return pet_lvSpecified; }
        private void Resetpet_lv() { pet_lvSpecified = false; }
    
        /// <summary>
        /// A pet_rank value of 0 is written only after an explicit assignment or after
        /// pet_rankSpecified is set to true.
        /// </summary>
        private int? _pet_rank;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"pet_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pet_rank
        {
            get { return _pet_rank ?? default(int); }
            set { _pet_rank = value; }
        }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
        public bool pet_rankSpecified
        {
            get { return _pet_rank != null; }
            set { if (value == (_pet_rank == null)) _pet_rank = value ? this.pet_rank : (int?)null; }
        }
        private bool ShouldSerializepet_rank() { return pet_rankSpecified; }
        private void Resetpet_rank() { pet_rankSpecified = false; }
    
        private int? _pet_star;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"pet_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pet_star
        {
            get { return _pet_star ?? default(int); }
            set { _pet_star = value; }
        }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
        public bool pet_starSpecified
        {
            get { return _pet_star != null; }
            set { if (value == (_pet_star == null)) _pet_star = value ? this.pet_star : (int?)null; }
        }
        private bool ShouldSerializepet_star() { return pet_starSpecified; }
        private void Resetpet_star() { pet_starSpecified = false; }
    
        /// <summary>
        /// Field 11 is the last optional scalar; repeated fields follow from 12 upward.
        /// </summary>
        private int? _pet_luck;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"pet_luck", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pet_luck
        {
            get { return _pet_luck ?? default(int); }
            set { _pet_luck = value; }
        }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
        public bool pet_luckSpecified
        {
            get { return _pet_luck != null; }
            set { if (value == (_pet_luck == null)) _pet_luck = value ? this.pet_luck : (int?)null; }
        }
        private bool ShouldSerializepet_luck() { return pet_luckSpecified; }
        private void Resetpet_luck() { pet_luckSpecified = false; }
    
        /// <summary>
        /// The list is created with the object and has no setter, so it is never null; the
        /// deserializer appends each repeated field 12 entry to it as a nested AttrKeyValue
        /// message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _vstar_count = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(12, Name = @"vstar_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> vstar_count
        {
            // Callers fill the list through this getter; clearing it before reuse avoids merging
            // with old entries.
            get { return _vstar_count; }
        }
  
        /// <summary>
        /// No IsPacked is set, so each int is written with its own field 13 tag.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _vStone = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(13, Name = @"vStone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> vStone
        {
            // An empty list writes no field 13 entries, so empty and absent look the same on the
            // wire.
            get { return _vStone; }
        }
  
        /// <summary>
        /// Same list handling as vstar_count, under field 14.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _vdecoreation_attr = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(14, Name = @"vdecoreation_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> vdecoreation_attr
        {
            get { return _vdecoreation_attr; }
        }
  
        /// <summary>
        /// Holds unknown fields for ClientItem separately from those of its nested ItemPos, which
        /// keeps its own slot.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

#endregion
#pragma warning restore 1591, 0612, 3021
