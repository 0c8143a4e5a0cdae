using System;


namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// Class that prevent a piece of code to run recursively. 
  /// Usually in this kind of routines, methods allow subscribe event handlers, so recursion is quite probable.
  /// <code>
  /// NoRecursion _noRecursion = new NoRecursion();
  ///
  /// void OnSomething()
  ///  {
  ///  _noRecursion.Run(() => .....
  ///  }
  /// </code>
  /// </summary>
  public sealed class NoRecursion
    {
    private bool _entered; // Entered semaphore


    // Action implementation
    public void Run(Action fnAction)
      {
      // A nested call made while fnAction runs is dropped, not queued or deferred.
      if (_entered)
        return;

      try
        {
        _entered = true;
        fnAction();
        }
      finally
        {
        _entered = false;
        }
      }


    // Function implementation
    public T Run<T>(Func<T> fnAction)
      {
      // A dropped call returns default(T), such as null or 0, which cannot be told apart from a
      // real result.
      if (_entered)
        return default(T)!;

      try
        {
        _entered = true;
        return fnAction();
        }
      finally
        {
        _entered = false;
        }
      }
    }
  }
