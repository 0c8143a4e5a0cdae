using System;
using System.Collections.Generic;
using System.Linq;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.Bs.Tools.Extenders
  {
  public static class DictionaryExtender
    {
    /// <summary>
    /// This methods allows compare for equality the dictionary.
    /// </summary>
    /// <typeparam name="TK">Type of the Key.</typeparam>
    /// <typeparam name="TV">Type of the Value.</typeparam>
    /// <param name="dc1">The left argument.</param>
    /// <param name="dc2">The right argument.</param>
    /// <param name="procElemEquality">A customized function to determine if two element objects are equal.</param>
    public static bool AreEqual<TK, TV>(this IDictionary<TK, TV> dc1, IDictionary<TK, TV> dc2, ProcEquality<TV> procElemEquality) =>
      procElemEquality is null
        ? throw CheckPoint.ParameterIsNull(nameof(procElemEquality))
        : AreEqualImpl(dc1, dc2, procElemEquality);


    /// <summary>
    /// This methods allows compare for equality the dictionary.
    /// </summary>
    /// <typeparam name="TK">Type of the Key.</typeparam>
    /// <typeparam name="TV">Type of the Value.</typeparam>
    /// <param name="dc1">The left argument.</param>
    /// <param name="dc2">The right argument.</param>
    /// <returns> True if both dictionaries have the same length and all elements are equal. The elements are compared using the <see cref="EquatableComparer.IsEqual{T}(T?,T?)" /> method.</returns>
    public static bool AreEqual<TK, TV>(this IDictionary<TK, TV>? dc1, IDictionary<TK, TV>? dc2) where TV : IEquatable<TV> => AreEqualImpl(dc1, dc2, EquatableComparer.IsEqual);


    /// <summary>
    /// Keys are matched by dc2's own comparer, so equal counts plus every dc1 key being found in
    /// dc2 means the key sets are the same.
    /// </summary>
    static bool AreEqualImpl<TK, TV>(IDictionary<TK, TV>? dc1, IDictionary<TK, TV>? dc2, ProcEquality<TV> procElemEquality)
      {
      if (ReferenceEquals(dc1, dc2))
        return true;
      // Checking the count first lets dictionaries of different sizes fail without any lookups.
      if (dc1 == null || dc2 == null || dc1.Count != dc2.Count)
        return false;

      // TryGetValue on dc1 always succeeds for its own keys and only fetches v1. Values are
      // compared by the supplied function.
      return dc1.Keys.All(key => dc1.TryGetValue(key, out TV? v1)
                                 && dc2.TryGetValue(key, out TV? v2)
                                 && procElemEquality(v1, v2));
      }
    }
  }
