/*
 * Clamps a UInt16 into [min, max]; min is checked first, so 3 with range 5 to 9 gives 5.
 */
using System;

namespace Soldetix.Auriga.Bs.Tools.Extenders
{
  public static class UInt16Extender
  {
    public static UInt16 FixRange(this UInt16 value, UInt16 min, UInt16 max)
    {
      if (value < min)
      {
        return min;
      }
      if (value > max)
      {
        return max;
      }
      return value;
    }
  } // UInt16Extender
} // Soldetix.Auriga.Bs.Tools.Extenders
