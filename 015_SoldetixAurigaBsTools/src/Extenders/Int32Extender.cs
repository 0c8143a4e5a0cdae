/*
 * Clamps an Int32 into [min, max]; for example, 12 with range 0 to 10 gives 10.
 */
using System;

namespace Soldetix.Auriga.Bs.Tools.Extenders
{
  public static class Int32Extender
  {
    public static Int32 FixRange(this Int32 value, Int32 min, Int32 max)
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
  } // Int32Extender
} // Soldetix.Auriga.Bs.Tools.Extenders
