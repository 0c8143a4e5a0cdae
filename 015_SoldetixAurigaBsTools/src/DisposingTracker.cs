using Soldetix.Auriga.Bs.Core;
using System;
using System.Collections.Generic;



namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// This class keeps track of resource objects that are attached to a main object. 
  /// When a registered <code>IDisposableExp</code> is disposed, it is removed from the internal collection and the callback is invoked with it. 
  /// When the tracker is disposed, it unsubscribes from every registered object and clears the internal collection.
  /// <para>Is recommended to call <seealso cref="DisposableOfManaged.Dispose" /> explicitly in this components:</para>
  /// <code>
  /// public partial class parentControl : Control
  ///   {
  ///   private void InitializeComponent()
  ///     {
  ///     this.Disposed += (o, e) => _disposeTracker.Dispose();
  ///     }
  ///
  ///   public void DisposeAll()
  ///     {
  ///     _disposeTracker.Dispose();
  ///     }
  ///   }
  /// </code>
  /// <para>See also <seealso cref="DisposableOfManaged"/> and <see cref="DisposableOfNative"/></para> 
  /// </summary>
  public sealed class DisposingTracker : DisposableOfManaged
    {
    /// <summary>
    /// The callback runs after the disposed object has been unsubscribed and removed from the set.
    /// </summary>
    public DisposingTracker(Action<IDisposableExp> callback)
      {
      _callback = callback ?? throw CheckPoint.ParameterIsNull(nameof(callback));
      }

    /// <summary>
    /// Objects that are not IDisposableExp and repeat registrations of the same instance are
    /// ignored, so each object is subscribed at most once.
    /// </summary>
    public void RegisterRef(object? obj)
      {
      ThrowIfDisposed();

      // Check if is IDisposableObject
      if (!(obj is IDisposableExp refObj))
        return; // Not interested

      // Make sure it is unique
      if (!_refs.Add(refObj))
        return; // Exists in the set already

      // Subscribe of other object disposal
      refObj.Disposing += OnRefDisposal;
      }


    #region Private area ==========================================================================================

    // Fields
    private readonly HashSet<IDisposableExp> _refs = new HashSet<IDisposableExp>(new ReferenceEqualityComparer<IDisposableExp>()); // Instances are compared by reference
    private readonly Action<IDisposableExp> _callback;

    // Handle reference disposal
    private void OnRefDisposal(object? sender, EventArgs e)
      {
      // Cast to resource
      IDisposableExp refObj = (IDisposableExp)sender!;

      // Unsubscribe
      refObj.Disposing -= OnRefDisposal;

      // Remove from set
      _refs.Remove(refObj);

      // Invoked last, after unsubscribe and removal, so the callback sees the tracker already free
      // of this object.
      _callback(refObj);
      }

    /// <summary>
    /// Unsubscribing here keeps registered objects from calling back into a disposed tracker; the
    /// callback is not invoked for them.
    /// </summary>
    protected override void DisposeManaged()
      {
      // Unsubscribe of everything
      foreach (IDisposableExp refr in _refs)
        refr.Disposing -= OnRefDisposal;

      // Clear the set
      _refs.Clear();

      base.DisposeManaged();
      }
    #endregion
    }
  }
