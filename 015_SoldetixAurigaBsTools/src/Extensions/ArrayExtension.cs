/*
 * Array helpers for copying and comparing. A null source array is returned as null, and a null
 * array is unequal to a non-null one.
 */
using Soldetix.Auriga.Bs.Core;
using System;
using System.Linq;


namespace Soldetix.Auriga.Bs.Tools.Extensions
  {
  public static class ArrayExtension
    {
    public static T1[]? CloneShallow<T1>(this T1[]? source) => (T1[]?)source?.Clone();


    public static T1[]? CloneDeep<T1>(this T1[]? source) where T1 : class, ICloneableExp<T1>
      {
      if (source == null)
        return null;

      return Array.ConvertAll(
                              source,
                              element =>
                                {
                                // Null elements stay null; every other element is replaced by what
                                // its own Clone returns.
                                return element == null ? default! : element.Clone();
                                }
                              );
      }


    public static bool IsEqual<T1>(this T1[]? arr1, T1[]? arr2)
      {
      if (ReferenceEquals(arr1, arr2))
        return true;

      if (arr1 == null || arr2 == null)
        return false;

      if (arr1.Length != arr2.Length)
        return false;

      // Elements are compared by index with object.Equals, so two nulls match and the same items
      // in another order do not.
      return !arr1.Where((T1? elem, int index) => !object.Equals(arr2[index], elem)).Any();
      }
    }
  }
