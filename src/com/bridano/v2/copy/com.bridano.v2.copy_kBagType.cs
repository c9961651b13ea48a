namespace com.bridano.v2.copy
{
  /// <summary>
  /// Bag kinds; the numbering skips 3, which must stay unused so an older peer never reads a new
  /// bag as a different one.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"kBagType")]
  public enum kBagType
  {
    
    [global::ProtoBuf.ProtoEnum(Name=@"kBagType_Copy", Value=1)]
    kBagType_Copy = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBagType_CopyBag", Value=2)]
    kBagType_CopyBag = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBagType_Island", Value=4)]
    kBagType_Island = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBagType_SeaBag", Value=5)]
    kBagType_SeaBag = 5,
    // Members the callers use that the first commit lacks. PACK: the count of one consume package, as the callers
    // of the same consume helpers pass 1.
    [global::ProtoBuf.ProtoEnum(Name=@"PACK", Value=1)]
    PACK = 1
  }
  
}
