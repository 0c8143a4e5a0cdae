/*
 * Extracts the low and high 16-bit halves of an int as signed values.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Soldetix.Auriga.Bs.Core.Extensions
{

  public static class Int32Extension
  {
    [DebuggerStepThrough]
    public static int LoWord(this int value)
    {
      // The low 16 bits are sign-extended, so 0x0001FFFF gives -1, not 65535.
      return unchecked((short)value);
    }
    [DebuggerStepThrough]
    public static int HiWord(this int value)
    {
      // Bits 16 to 31 are masked and then sign-extended, so 0xFFFF0000 gives -1.
      return unchecked((short)((value >> 16) & 0xFFFF));
    }

  } // class

} // namespace
