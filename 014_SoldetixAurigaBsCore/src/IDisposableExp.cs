/*
 * IDisposable that also exposes whether disposal happened and a Disposing event.
 */
using System;

namespace Soldetix.Auriga.Bs.Core
{

  public interface IDisposableExp : IDisposable
  {

    bool  IsDisposed { get; }

    event EventHandler Disposing;

  } // class

} // namespace
