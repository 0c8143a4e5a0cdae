/*
 * Extension wrappers for approximate float comparison, delegating to MathEpsilon with its float
 * tolerance.
 */
using System.Diagnostics.CodeAnalysis;

namespace Soldetix.Auriga.Bs.Core.Extensions
{
  public static class SingleExtension
  {

    public static bool ApproxEqual(this float value, float other)
    {
      return MathEpsilon.Equal(value, other);
    }

    public static bool ApproxNotEqual(this float value, float other)
    {
      return MathEpsilon.NotEqual(value, other);
    }

  } // class

} // namespace
