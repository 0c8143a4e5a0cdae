/*
 * Null-tolerant enumeration helpers. Nnc swaps a null sequence for an empty one. ForEachElement
 * runs an action on each item and does nothing when either the sequence or the action is null.
 */
using Soldetix.Auriga.Bs.Core;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Soldetix.Auriga.Bs.Tools.Extensions
  {
  public static class EnumerableExtension
    {
    public static IEnumerable<T1> Nnc<T1>(this IEnumerable<T1>? collection) => collection ?? Enumerable.Empty<T1>();


    public static void ForEachElement<T1>(this IEnumerable<T1>? collection, Action<T1> action)
      {
      if (collection == null || action == null)
        return;

      foreach (T1 t1 in collection)
        action(t1);
      }


    public static void ForEachElement<T1>(this IEnumerable<T1>? collection, Action<T1, int> action)
      {
      if (collection == null || action == null)
        return;

      // The index counts from 0 in enumeration order.
      int ix = 0;

      foreach (T1 t1 in collection)
        action(t1, ix++);
      }
    }
  }
