/*
 * Defines a protobuf-net message carrying three integers for a weapon buff, plus a holder for
 * undeclared fields.
 */
using System;
using ProtoBuf;
namespace com.bridano.v2.item
{
  [ProtoContract(Name=@"ClientWeaponBuff")]
  [global::System.Serializable]
  public class ClientWeaponBuff : IExtensible
  {
    /// <summary>
    /// These are plain ints with no null tracking, so an unset value reads as 0, and each one is
    /// marked required, so every field is written even when it is 0.
    /// </summary>
    private int _buffid;
    private int _level;
    private int _luck;
    private IExtension extensionObject;
    [ProtoMember(1, IsRequired = true, Name=@"buffid", DataFormat = DataFormat.TwosComplement)]
    public int buffid
    {
      get { return _buffid; }
      set { _buffid = value; }
    }
    [ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    [ProtoMember(3, IsRequired = true, Name=@"luck", DataFormat = DataFormat.TwosComplement)]
    public int luck
    {
      get { return _luck; }
      set { _luck = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
