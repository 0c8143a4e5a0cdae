/*
 * List helpers like the array ones: shallow and deep copies into a new List, element-by-element
 * equality, and an in-place swap.
 */
using Soldetix.Auriga.Bs.Core;
using System.Collections.Generic;
using System.Linq;


namespace Soldetix.Auriga.Bs.Tools.Extensions
  {
  public static class ListExtension
    {
    public static List<T1>? CloneShallow<T1>(this IList<T1>? source) => source == null ? null : new List<T1>(source);

    public static List<T1>? CloneDeep<T1>(this IList<T1>? source) where T1 : class, ICloneableExp<T1>
      {
      if (source == null)
        return null;

      return new List<T1>(source.Select(element =>
                                          {
                                          // Null elements stay null; every other element is
                                          // replaced by what its Clone returns.
                                          return element == null ? default! : element.Clone();
                                          }));
      }


    public static bool IsEqual<T1>(this IList<T1>? list1, IList<T1>? list2)
      {
      if (ReferenceEquals(list1, list2))
        return true;

      if (list1 == null || list2 == null)
        return false;

      if (list1.Count != list2.Count)
        return false;

      // Uses object.Equals at each index, so two nulls match, and lists of equal count holding the
      // same items in another order are unequal.
      return !list1.Where((T1 elem, int index) => !object.Equals(list2[index], elem)).Any();
      }


    public static void Swap<T1>(this IList<T1>? list, int index1, int index2)
      {
      if (list == null)
        throw CheckPoint.ParameterIsNull(nameof(list));

      // Both indexes are checked against Count before anything moves, so an invalid call leaves
      // the list unchanged.
      if (index1 < 0 || index1 >= list.Count)
        throw CheckPoint.ParameterIsOutOfRange(nameof(index1), index1);

      if (index2 < 0 || index2 >= list.Count)
        throw CheckPoint.ParameterIsOutOfRange(nameof(index2), index2);

      // Equal indexes return only after validation, so Swap(2, 2) on a 2-item list still throws.
      if (index1 == index2)
        return;

      T1 swap = list[index1];
      list[index1] = list[index2];
      list[index2] = swap;
      }
    }
  }
