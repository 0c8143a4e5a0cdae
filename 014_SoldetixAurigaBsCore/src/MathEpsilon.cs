using System;

namespace Soldetix.Auriga.Bs.Core
{

  /// <summary>
  /// Třída obsahuje metody pro porovnání čísel v pohyblivé desetinné čárce
  /// zahrnující zohlednění odchylky z důvodu přesnosti zaokrouhlení.
  /// </summary>
  public static class MathEpsilon
  {
    /// <summary>
    /// The tolerance is relative, except when one operand is zero, where it becomes absolute.
    /// </summary>
    private const float FloatEpsilon = 1e-6f;
    private const double DoubleEpsilon = 1e-15;

    public static bool Equal(float f1, float f2)
    {
      return ApproximatelyEqualEpsilon(f1, f2, FloatEpsilon);
    }

    public static bool NotEqual(float f1, float f2)
    {
      return !ApproximatelyEqualEpsilon(f1, f2, FloatEpsilon);
    }

    public static bool Equal(double d1, double d2)
    {
      return ApproximatelyEqualEpsilon(d1, d2, DoubleEpsilon);
    }

    public static bool NotEqual(double d1, double d2)
    {
      return !ApproximatelyEqualEpsilon(d1, d2, DoubleEpsilon);
    }

    /// <summary>
    /// Method compares two float values and returns TRUE there are approximately equal
    /// (applying epsilon delta).  Algorithm course is to consider the absolute value of
    /// the relative error as a precision of approximation.
    /// </summary>
    private static bool ApproximatelyEqualEpsilon(float a, float b, float epsilon)
    {
      if (a == b)
      {
        return true;
      }

      var absDiff = Math.Abs(a - b);

      // Near zero a relative error is meaningless, so an absolute difference is compared instead.
      if (a == 0 || b == 0)
      {
        // je-li a nebo b rovno nule, pak relativní epsilon nemá smysl, řeší se to absolutním epsilone
        return absDiff < epsilon;
      }

      // The cap at MaxValue keeps the divisor finite when the sum of two large values overflows to
      // infinity.
      var relDiff = absDiff / Math.Min((Math.Abs(a) + Math.Abs(b)), float.MaxValue);

      // For example 1.0f against 1.000001f: difference about 1e-6, sum about 2, relative error
      // about 5e-7, which counts as equal.
      return relDiff < epsilon;
    }

    /// <summary>
    /// Method compares two double values and returns TRUE there are approximately equal
    /// (applying epsilon delta).  Algorithm course is to consider the absolute value of
    /// the relative error as a precision of approximation.
    /// </summary>
    private static bool ApproximatelyEqualEpsilon(double a, double b, double epsilon)
    {
      if (a == b)
      {
        return true;
      }

      var absDiff = Math.Abs(a - b);

      if (a == 0 || b == 0)
      {
        // je-li a nebo b rovno nule, pak relativní epsilon nemá smysl, řeší se to absolutním epsilone
        return absDiff < epsilon;
      }

      var relDiff = absDiff / Math.Min((Math.Abs(a) + Math.Abs(b)), double.MaxValue);

      return relDiff < epsilon;
    }

  } // class

} // namespace
