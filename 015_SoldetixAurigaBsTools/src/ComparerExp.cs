using Soldetix.Auriga.Bs.Core;
using System;
using System.Collections.Generic;



namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// This class can transform a C# function into a <see cref="IComparer{T}"/> object. 
  /// Quite useful when you need to compare two objects, and your <see cref="IComparer{T}"/> is a one-liner.
  /// </summary>
  /// <typeparam name="T"> Type of the <see cref="IComparer{T}"/>.</typeparam>
  public sealed class ComparerExp<T> : IComparer<T>
    {
    /// <summary>
    /// A null comparison is rejected here, so Compare never has to check it.
    /// </summary>
    public ComparerExp(Comparison<T> comparison)
      {
      _comparison = comparison ?? throw CheckPoint.ParameterIsNull(nameof(comparison));
      }


    #region IComparer<T> ==========================================================================================

    /// <summary>
    /// Explicit implementation: Compare is reachable only through an IComparer&lt;T&gt; reference,
    /// such as when passed to List.Sort.
    /// </summary>
    int IComparer<T>.Compare(T op1, T op2) => _comparison.Invoke(op1, op2);

    #endregion


    #region Private area ==========================================================================================

    private readonly Comparison<T> _comparison;

    #endregion
    }
  }
