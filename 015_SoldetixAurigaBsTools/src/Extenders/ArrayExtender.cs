using Soldetix.Auriga.Bs.Core;
using System;
using System.Linq;

namespace Soldetix.Auriga.Bs.Tools.Extenders
  {
  public static class ArrayExtender
    {
    /// <summary>
    /// This method allows compare for equality two arrays.
    /// </summary>
    /// <typeparam name="T">Type of the array elements.</typeparam>
    /// <param name="arr1">The left argument.</param>
    /// <param name="arr2">The right argument.</param>
    /// <returns>True if both array have the same length and all elements are equal. The elements are compared using the <see cref="EquatableComparer.IsEqual{T}(T?,T?)"/> method.</returns>
    public static bool AreEqual<T>(this T[]? arr1, T[]? arr2) where T : IEquatable<T> => AreEqualImpl(arr1, arr2, EquatableComparer.IsEqual);

    /// <summary>
    /// This method allows compare for equality two arrays.
    /// </summary>
    /// <typeparam name="T">Type of the array elements.</typeparam>
    /// <param name="arr1">The left argument.</param>
    /// <param name="arr2">The right argument.</param>
    /// <param name="procElemEquality">A customized function to determine if two element objects are equal.</param>
    public static bool AreEqual<T>(this T[]? arr1, T[]? arr2, ProcEquality<T> procElemEquality) =>
      procElemEquality is null
        ? throw CheckPoint.ParameterIsNull(nameof(procElemEquality))
        : AreEqualImpl(arr1, arr2, procElemEquality);


    /// <summary>
    /// Order matters: element ix of arr1 is compared only with element ix of arr2.
    /// </summary>
    static bool AreEqualImpl<T>(T[]? arr1, T[]? arr2, ProcEquality<T> procElemEquality)
      {
      // The same reference, including both null, counts as equal; a single null counts as unequal.
      if (ReferenceEquals(arr1, arr2))
        return true;
      if (arr1 == null || arr2 == null)
        return false;
      if (arr1.Length != arr2.Length)
        return false;

      // Stops at the first unequal pair; two empty arrays compare equal.
      return !arr1.Where((T t, int ix) => !procElemEquality(t, arr2[ix])).Any();
      }
    }
  }
