/*
 * Equality comparer that matches items by object identity and ignores any Equals override.
 * DisposingTracker uses it so that each registered instance is kept exactly once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;



namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// <see href="https://learn.microsoft.com/en-us/dotnet/api/system.collections.generic.referenceequalitycomparer?view=net-8.0">ReferenceEqualityComparer from .net 8 library</see>
  /// </summary>
  public sealed class ReferenceEqualityComparer<T> : IEqualityComparer<T>
    {

    #region IEqualityComparer<T> ==================================================================================

    bool IEqualityComparer<T>.Equals(T obj1, T obj2) => ReferenceEquals(obj1, obj2);

    /// <summary>
    /// RuntimeHelpers.GetHashCode gives the identity hash, which stays consistent with
    /// ReferenceEquals even when the type overrides GetHashCode.
    /// </summary>
    int IEqualityComparer<T>.GetHashCode(T obj) => RuntimeHelpers.GetHashCode(obj!);

    #endregion
    }
  }
