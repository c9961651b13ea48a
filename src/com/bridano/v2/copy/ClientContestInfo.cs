/*
 * Holds one record of four optional fields (three ints and a string, under tags 1 to 4) as a
 * protobuf-net message. Each field is kept in a nullable backing member, so a field that was never
 * set differs from one set to 0 or "". The public property hides that difference by returning 0 or
 * "", while the Specified property and the private ShouldSerialize and Reset members report
 * presence to the serializer. Tags this class does not know are kept in the extension object and
 * written back on re-serialization.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy {
[Serializable, ProtoContract(Name="ClientContestInfo")]
  public class ClientContestInfo : IExtensible
  {
    /// <summary>
    /// Null means absent; any assignment through contest_id, even 0, makes the field present and so
    /// written.
    /// </summary>
    private System.Nullable<int> _contest_id;
    private System.Nullable<int> _winner_zoneid;
    
    public ClientContestInfo()
    {
    }
    
    private IExtension extensionObject;
    /// <summary>
    /// Gives protobuf-net the store for unrecognized fields; with createIfMissing true the store is
    /// created on first need, otherwise it may come back null.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="contest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int contest_id
    {
      get { return _contest_id ?? default(int); }
      set { _contest_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool contest_idSpecified
    {
      get { return _contest_id != null; }
      set 
      {
        // Acts only when the requested state differs from the current one. Setting true on an
        // absent field stores the getter's current value, 0, so an explicit zero is then written.
        // Setting false on a present field returns it to null. Repeating the current state does
        // nothing.
        if (value == (_contest_id == null))
          _contest_id = value ? contest_id : (int?) null; 
      }
    }
    private bool ShouldSerializecontest_id() { return contest_idSpecified; }
    private void Resetcontest_id() { contest_idSpecified = false; }
  
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="winner_zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int winner_zoneid
    {
      get { return _winner_zoneid ?? default(int); }
      set { _winner_zoneid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool winner_zoneidSpecified
    {
      get { return _winner_zoneid != null; }
      set 
      {
        if (value == (_winner_zoneid == null))
          _winner_zoneid = value ? winner_zoneid : (int?) null; 
      }
    }
    private bool ShouldSerializewinner_zoneid() { return winner_zoneidSpecified; }
    private void Resetwinner_zoneid() { winner_zoneidSpecified = false; }
  
    private string _winner_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="winner_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string winner_name
    {
      // Assigning null clears presence, so winner_nameSpecified turns false and reads give ""
      // rather than null.
      get { return _winner_name ?? ""; }
      set { _winner_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool winner_nameSpecified
    {
      get { return _winner_name != null; }
      set 
      {
        if (value == (_winner_name == null))
          _winner_name = value ? winner_name : (string) null; 
      }
    }
    private bool ShouldSerializewinner_name() { return winner_nameSpecified; }
    private void Resetwinner_name() { winner_nameSpecified = false; }
  
    private System.Nullable<int> _winner_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="winner_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int winner_id
    {
      get { return _winner_id ?? default(int); }
      set { _winner_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool winner_idSpecified
    {
      get { return _winner_id != null; }
      set 
      {
        if (value == (_winner_id == null))
          _winner_id = value ? winner_id : (int?) null; 
      }
    }
    private bool ShouldSerializewinner_id() { return winner_idSpecified; }
    private void Resetwinner_id() { winner_idSpecified = false; }
  
  }

}
