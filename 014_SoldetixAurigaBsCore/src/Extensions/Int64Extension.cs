/*
 * Extracts signed 16-bit halves from bits 0 to 31 of a long.
 */
using System.Diagnostics;

namespace Soldetix.Auriga.Bs.Core.Extensions
{

  public static class Int64Extension
  {
    [DebuggerStepThrough]
    public static int LoWord(this long value)
    {
      return unchecked((short)value);
    }
    [DebuggerStepThrough]
    public static int HiWord(this long value)
    {
      // The mask after the shift drops everything above bit 31, so those bits never affect the
      // result.
      return unchecked((short)((value >> 16) & 0xFFFF));
    }

  } // class

} // namespace
