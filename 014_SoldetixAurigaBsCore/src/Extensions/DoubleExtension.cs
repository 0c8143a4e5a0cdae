/*
 * Extension wrappers for approximate double comparison, delegating to MathEpsilon with its double
 * tolerance.
 */
namespace Soldetix.Auriga.Bs.Core.Extensions
{

  public static class DoubleExtension
  {

    public static bool ApproxEqual(this double value, double other)
    {
      return MathEpsilon.Equal(value, other);
    }

    public static bool ApproxNotEqual(this double value, double other)
    {
      return MathEpsilon.NotEqual(value, other);
    }

  } // class

} // namespace
