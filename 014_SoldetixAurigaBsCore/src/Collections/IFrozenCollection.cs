/*
 * Read-only sequence that also exposes its element count, covariant in T.
 */
using System.Collections.Generic;

namespace Soldetix.Auriga.Bs.Core.Collections
{
  public interface IFrozenCollection<out T> : IEnumerable<T>
  {
    int Count { get; }
  }
}
