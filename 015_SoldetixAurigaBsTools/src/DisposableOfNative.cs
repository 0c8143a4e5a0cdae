using Soldetix.Auriga.Bs.Core;
using System;


namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// This class provides a potent framework for implementing complex disposable classes, 
  /// It's specifically designed for classes that exclusively handle both managed and unmanaged disposing resources: 
  /// <see href="https://docs.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose#the-system-idisposable-interface">Basic Dispose Pattern</see>
  ///  <para>Implement <see cref="DisposableOfNative.DisposeManaged"/>, <see cref="DisposableOfNative.DisposeNative"/> and not use <see cref="Disposer"/> and <see cref="DisposingTracker"/> in your class</para>
  /// </summary>
  /// <remarks>See <see cref="DisposableOfManaged"/> for a class that supports only managed disposing resources</remarks>
  public abstract class DisposableOfNative : IDisposableExp
    {
    #region Public  & Internal area ================================================================================

    /// <summary>
    /// Notify all subscribers when the current interface implementer begin to dispose.
    /// </summary>
    public event EventHandler? Disposing;

    /// <summary>
    ///   Gets whether the object has been disposed.
    /// </summary>
    public bool IsDisposed { get; private set; }
    #endregion
    // Finalizer


    #region Public  & Internal area ================================================================================
#pragma warning disable 
    /// <summary>
    /// Release unmanaged objects.
    /// </summary>
    ~DisposableOfNative() => DisposeNative();
#pragma warning restore
    /// <summary>
    /// Raises an event when objects begin to dispose.
    /// </summary>
    protected virtual void OnDisposing() => Disposing?.Invoke(this, EventArgs.Empty);


    /// <summary>
    /// Implements the common dispose pattern
    /// </summary>
    public void Dispose()
      {
      if (IsDisposed) // Make sure we never reenter this
        return;

      // Subscribers are notified before IsDisposed is set, so during the event the object still
      // reports as alive and ThrowIfDisposed passes.
      OnDisposing();

      // Set before the disposal steps so a reentrant Dispose from an override or handler returns
      // at the guard.
      IsDisposed = true;

      DisposeManaged();
      // Native resources go after managed ones. The finalizer calls only DisposeNative, where
      // other managed objects may already be finalized.
      DisposeNative();
      // Without this, the finalizer would run DisposeNative a second time after an explicit
      // Dispose.
      GC.SuppressFinalize(this);
      }


    /// <summary>
    /// Throws if the object is disposed
    /// </summary>
    public void ThrowIfDisposed()
      {
      if (IsDisposed)
        throw Exceptions.ObjectDisposed(GetType());
      }

    /// <summary>
    /// Called to dispose managed resources
    /// </summary>
    protected virtual void DisposeManaged() { }

    /// <summary>
    /// Called to dispose unmanaged (native) resources
    /// </summary>
    protected virtual void DisposeNative() { }
    #endregion
    }
  }
