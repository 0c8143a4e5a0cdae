/*
 * Forms a tree whose root holds no item. Add on the root or on any node creates a child, appends
 * it and returns it, so callers build deeper levels from the returned node. The root and nodes
 * share the static helpers, and each child list is created only on the first Add.
 */
using System.Collections.Generic;
using Soldetix.Auriga.Bs.Core.Collections;

namespace Soldetix.Auriga.Bs.Tools.Collections
{
  // See also:
  // CLR via C#, second edition
  // Section 2.3.12

  /// <summary>
  /// CLass implements collection of nodes which can be hierarchically bonded 
  /// together also.
  /// </summary>
  public sealed class TreeCollection<T> : ITreeNode<T>
  {
    /// <summary>
    /// Stays null until the first Add, so childless nodes allocate no list.
    /// </summary>
    private List<Node> _children;

    T ITreeNode<T>.Item
    {
      // The root carries no item of its own and always reports default(T).
      get { return default(T); }
    }

    ITreeNode<T> ITreeNode<T>.Add(T item)
    {
      return AddItemImpl(ref _children, item);
    } // ITreeNode.ChildAdd

    IEnumerable<ITreeNode<T>> ITreeNode<T>.GetChildren()
    {
      return GetNodesImpl(_children);
    } // ITreeNode.GetChildren

    /// <summary>
    /// Lazy iterator over the live list; it yields nothing when the list is null.
    /// </summary>
    private static IEnumerable<ITreeNode<T>> GetNodesImpl(ICollection<Node> nodes)
    {
      if (nodes != null)
      {
        foreach (var n in nodes)
        {
          yield return n;
        }
      }
    } // GetNodesImpl

    /// <summary>
    /// The list is passed by ref so a newly created list is stored in the caller's field.
    /// </summary>
    private static ITreeNode<T> AddItemImpl(ref List<Node> nodes, T item)
    {
      if (nodes == null)
      {
        nodes = new List<Node>();
      }
      var node = new Node(item);
      nodes.Add(node);
      return node;
    } // AddItemImpl

    // Node type:
    private class Node : ITreeNode<T>
    {
      private readonly T _item;
      private List<Node> _children;

      T ITreeNode<T>.Item
      {
        get { return _item; }
      }

      internal Node(T item)
      {
        _item = item;
      } // Node

      ITreeNode<T> ITreeNode<T>.Add(T item)
      {
        return TreeCollection<T>.AddItemImpl(ref _children, item);
      } // ITreeNode.ChildAdd

      IEnumerable<ITreeNode<T>> ITreeNode<T>.GetChildren()
      {
        return TreeCollection<T>.GetNodesImpl(_children);
      } // ITreeNode.GetChildren
    } // Node
  } // TreeCollection
} // Soldetix.Auriga.Bs.Tools.Collections
