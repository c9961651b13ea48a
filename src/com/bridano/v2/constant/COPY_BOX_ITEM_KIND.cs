// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.constant.COPY_BOX_ITEM_KIND.
namespace com.bridano.v2.constant
{
  public static class COPY_BOX_ITEM_KIND
  {
    public const int BOX_FASHION_SUIT = 1;
    public const int BOX_ITEM = 2;
  }
}
