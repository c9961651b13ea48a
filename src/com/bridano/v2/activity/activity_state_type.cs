// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.activity.activity_state_type.
namespace com.bridano.v2.activity
{
  [global::ProtoBuf.ProtoContract(Name=@"activity_state_type")]
  public enum activity_state_type
  {
    [global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_STATE_RUNNING", Value=1)]
    ACTIVITY_STATE_RUNNING = 1
  }
}
