// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.activity.ActivityState.
namespace com.bridano.v2.activity
{
  public static class ActivityState
  {
    public const int WAIT = 1;
    public const int OPEN = 2;
  }
}
