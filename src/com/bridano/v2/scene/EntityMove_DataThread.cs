// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.scene.EntityMove_DataThread.
namespace com.bridano.v2.scene
{
  [global::ProtoBuf.ProtoContract(Name=@"EntityMove_DataThread")]
  public enum EntityMove_DataThread
  {
    [global::ProtoBuf.ProtoEnum(Name=@"THREAD_CLIENT_MAIN", Value=1)]
    THREAD_CLIENT_MAIN = 1
  }
}
