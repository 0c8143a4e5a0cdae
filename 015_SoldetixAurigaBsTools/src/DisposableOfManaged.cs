using Soldetix.Auriga.Bs.Core;
using System;

namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// This class provides a potent framework for implementing complex disposable classes, 
  /// It's specifically designed for classes that exclusively handle managed disposing resources: 
  /// <see href="https://docs.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose#the-system-idisposable-interface">Basic Dispose Pattern</see>
  ///  <para>Implement <see cref="DisposableOfManaged.DisposeManaged"/> and don't use <see cref="Disposer"/> and <see cref="DisposingTracker"/> in your class.</para>
  /// </summary>
  /// <remarks>See <see cref="DisposableOfNative"/> for a class that supports both managed and unmanaged disposing resources</remarks>
  public abstract class DisposableOfManaged : IDisposableExp
    {
    #region Public  & Internal area ================================================================================

    /// <summary>
    ///  Notify all subscribers when the current interface implementer begin to dispose.
    /// </summary>
    public event EventHandler? Disposing;

    /// <summary>
    ///   Gets whether the object has been disposed.
    /// </summary>
    public bool IsDisposed { get; private set; }

    /// <summary>
    /// Raises an event when objects begin to dispose.
    /// </summary>
    protected virtual void OnDisposing() => Disposing?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Implements primary Dispose
    /// </summary>
    public void Dispose()
      {
      if (IsDisposed) // Make sure we never reenter this
        return;

      // Subscribers are notified before IsDisposed is set, so during the event the object still
      // reports as alive and ThrowIfDisposed passes.
      OnDisposing();

      // Set before DisposeManaged so that a nested Dispose call from an override returns at the
      // guard above.
      IsDisposed = true;

      DisposeManaged();
      }

    /// <summary>
    /// Throws if the current class has already been disposed
    /// </summary>
    public void ThrowIfDisposed()
      {
      // GetType reports the most derived runtime type, not DisposableOfManaged.
      if (IsDisposed)
        throw Exceptions.ObjectDisposed(GetType());
      }

    /// <summary>
    /// Implements managed resource disposing
    /// </summary>
    protected virtual void DisposeManaged() { }
    #endregion
    }
  }
