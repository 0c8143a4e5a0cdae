/*
 * Takes signed 16-bit halves of a native integer by widening it to long and reusing the long
 * extensions.
 */
namespace Soldetix.Auriga.Bs.Core.Extensions
{

  public static class IntPtrExtension
  {

    public static int LoWord(this nint ptr)
    {
      return ((long)ptr).LoWord();
    }

    public static int HiWord(this nint ptr)
    {
      return ((long)ptr).HiWord();
    }

  } // class

} // namespace
