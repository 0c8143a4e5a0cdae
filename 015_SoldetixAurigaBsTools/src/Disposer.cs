using Soldetix.Auriga.Bs.Core;
using System;


namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// Helper class for making easier to dispose an object
  /// <para>See also <seealso cref="DisposableOfManaged"/> and <see cref="DisposableOfNative"/></para>
  /// </summary>
  public static class Disposer
    {
    /// <summary>
    /// Disposes <see cref="IDisposable"/> object by reference
    /// <code>Disposer.Dispose(ref _fontDialog);</code>
    /// </summary>
    /// <typeparam name="TDisposable">Object type</typeparam>
    /// <param name="obj">Object to be disposed</param>
    public static void Dispose<TDisposable>(ref TDisposable obj) where TDisposable : class, IDisposable
      {
      // Dispose
      obj?.Dispose();

      // Null
      obj = null!;
      }


    /// <summary>
    /// Disposes array of <see cref="IDisposable"/> objects by reference. 
    /// </summary>
    /// <typeparam name="TDisposable">Object type</typeparam>
    /// <param name="arr">The array of objects to be disposed</param>
    public static void Dispose<TDisposable>(ref TDisposable[]? arr) where TDisposable : class, IDisposable
      {
      // A null array is accepted. Each element is disposed and its slot set to null before the
      // array reference itself is cleared.
      if (arr != null)
        for (int i = 0; i < arr.Length; i++)
          Dispose(ref arr[i]);

      // Cleared even when null on entry, so the caller's field always ends up null.
      arr = null;
      }

    }
  }
