using System;


namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// Compare two <see cref="IEquatable{T}"/> objects.
  /// </summary>
  public static class EquatableComparer
    {
    /// <summary>
    /// Detects if  the two values equals. Null values are properly handled.
    /// </summary>
    /// <typeparam name="T1">
    /// The type of the left argument. The right argument is also assumed
    /// to be of the same type since the class can only compare values of
    /// th same type.
    /// </typeparam>
    /// <param name="op1">The left argument.</param>
    /// <param name="op2">The right argument.</param>
    public static bool IsEqual<T1>(T1? op1, T1? op2) where T1 : IEquatable<T1>
      {
      // Covers the both-null and same-instance cases. For value types ReferenceEquals boxes and is
      // false, falling through to Equals.
      if (ReferenceEquals(op1, op2))
        return true;
      if (op1 is null || op2 is null)
        return false;
      return op1.Equals(op2);
      }
    }
  }
