/*
 * Read-only collection with indexed access, covariant in its element type.
 */
namespace Soldetix.Auriga.Bs.Core.Collections
{
  public interface IFrozenList<out T> : IFrozenCollection<T>
  {
    T this[int index] { get; }
  }
}
