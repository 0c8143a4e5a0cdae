/*
 * Read-write indexer contract, contravariant in its index type.
 */
namespace Soldetix.Auriga.Bs.Core
{

  public interface IIndexerExp<in TIndex, TValue>
  {
    TValue  this[TIndex index] { get; set;}
  } // class

} // namespace
