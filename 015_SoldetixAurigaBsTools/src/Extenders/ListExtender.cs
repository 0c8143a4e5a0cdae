using System;
using System.Collections.Generic;
using System.Linq;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.Bs.Tools.Extenders
{
  public static class ListExtender
  {
    /// <summary>
    /// Compares two sequences given by List.
    /// </summary>
    /// <param name="list1">Compared first list.</param>
    /// <param name="list2">Compared second list.</param>
    /// <returns>True if two sequences are identical - ordered by index and
    /// correspond items of both sequence are equal each other.
    /// In other case it is false.</returns>
    public static bool AreEqual<T>(this List<T> list1, List<T> list2)
                                where T : IEquatable<T>
    {
      // Element equality comes from IEquatable<T> through EquatableComparer.IsEqual, so a null
      // list item depends on how that comparer treats null.
      return AreEqualImpl(list1, list2, EquatableComparer.IsEqual);
    } // AreEqual

    public static bool AreEqual<T>(this List<T> list1, List<T> list2,
                                     ProcEquality<T> procElemEquality)
    {
      if (procElemEquality == null)
      {
        throw CheckPoint.ParameterIsNull("procElemEquality");
      }
      return AreEqualImpl(list1, list2, procElemEquality);
    } // AreEqual

    /// <summary>
    /// Both lists being the same reference, or both null, counts as equal; exactly one null counts
    /// as unequal. Items are compared pairwise by index, and the search stops at the first unequal
    /// pair.
    /// </summary>
    public static bool AreEqualImpl<T>(IList<T> list1, IList<T> list2, ProcEquality<T> procElemEquality)
    {
      if (list1 == list2)
      {
        return true;
      }

      if (list1 == null || list2 == null)
      {
        return false;
      }

      // The count check must come first, because list2[ix] below is only in range when both lists
      // have the same length.
      if (list1.Count != list2.Count)
      {
        return false;
      }
      return !list1.Where((t, ix) => !procElemEquality(t, list2[ix])).Any();
    } // AreEqualImpl
  } // ListExtender
} // Soldetix.Auriga.Bs.Tools.Extenders
