/*
 * Tree node holding an item, with Add taking an item and returning a node, and child enumeration.
 */
using System.Collections.Generic;

namespace Soldetix.Auriga.Bs.Core.Collections
{
  public interface ITreeNode<T>
  {
    T Item { get; }

    ITreeNode<T> Add(T item);
    IEnumerable<ITreeNode<T>> GetChildren();
  } // class
} // namespace
