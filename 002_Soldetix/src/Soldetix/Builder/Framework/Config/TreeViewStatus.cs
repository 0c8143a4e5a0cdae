using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Soldetix.Builder.Framework;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Bs.Tools.Extensions;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Builder.Framework.Config
{
  /// <summary>
  /// TreeView status management
  /// </summary>
  /// <typeparam name="TKey">Indentifier of the tree node</typeparam>
  [Category("Design")]
  [DisplayName("TreeView")]
  [Description("Tree View Status")]
  public class TreeViewStatus<TKey> where TKey : struct, IEquatable<TKey>
  {
    /// <summary>
    /// List of expanded tree nodes
    /// </summary>
    public List<TKey> ExpandedNodes { get; private set; }

    /// <summary>
    /// Current selected node
    /// </summary>
    public TKey SelectedNode { get; private set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public TreeViewStatus()
    {
      // Null until Deserialize or SaveStatus runs; RestoreTree then expands nothing.
      this.ExpandedNodes = null;
      // The default key, used when no node was ever selected.
      this.SelectedNode = new TKey();
    }

    /// <summary>
    /// Deserializes after reading back from config file
    /// </summary>
    /// <param name="selected">Selected node</param>
    /// <param name="expanded">List of expanded nodes</param>
    public void Deserialize(TKey selected, List<TKey> expanded)
    {
      this.SelectedNode = selected;
      // A null list from the config file becomes an empty list, so a deserialized instance never
      // holds null.
      this.ExpandedNodes = expanded != null ? expanded : new List<TKey>();
    }

    /// <summary>
    /// Restore treeview control from stored tree view status
    /// </summary>
    /// <param name="treeView">TreeView instance to restore to</param>
    /// <param name="keyToNodeMapper">Key to tree node instance of stored key</param>
    public void RestoreTree(TreeView treeView, Func<TKey, TreeNode> keyToNodeMapper)
    {
      // Expanding runs before selecting, so EnsureVisible sees the final expanded state.
      if (this.ExpandedNodes != null)
      {
        foreach (var key in this.ExpandedNodes)
        {
          // Keys with no matching node, for example deleted items, are skipped.
          TreeNode treeNode = keyToNodeMapper(key);
          if (treeNode != null)
          {
            treeNode.Expand();
          }
        }
      }

      TreeNode selectedTreeNode = keyToNodeMapper(this.SelectedNode);
      if (selectedTreeNode != null)
      {
        treeView.SelectedNode = selectedTreeNode;
        selectedTreeNode.EnsureVisible();
      }
    }

    /// <summary>
    /// Save tree view control status
    /// </summary>
    /// <param name="treeView">TreeView to read from</param>
    /// <param name="nodeToKeyMapper">Tree node to key mapper</param>
    public void SaveStatus(TreeView treeView, Func<TreeNode, TKey> nodeToKeyMapper)
    {
      // The mapper also receives a null node when nothing is selected.
      this.SelectedNode = nodeToKeyMapper(treeView.SelectedNode);
      // A new list replaces the old one, so nodes collapsed since the last save drop out.
      this.ExpandedNodes = new List<TKey>();

      this.SaveStatus(treeView.Nodes, nodeToKeyMapper);
    }

    /// <summary>
    /// Recursive status save
    /// </summary>
    /// <param name="treeNodeCollection">Node collection to start</param>
    /// <param name="nodeToKeyMapper">Tree node to key mapper</param>
    private void SaveStatus(TreeNodeCollection treeNodeCollection, Func<TreeNode, TKey> nodeToKeyMapper)
    {
      // Depth-first, parents before children; collapsed parents are still walked, so expanded
      // children below them are kept.
      foreach (TreeNode n in treeNodeCollection)
      {
        if (n.IsExpanded)
        {
          this.ExpandedNodes.Add(nodeToKeyMapper(n));
        }

        if (n.Nodes.Count > 0)
        {
          SaveStatus(n.Nodes, nodeToKeyMapper);
        }
      }
    }

    /// <summary>
    /// Clone from another treeview status
    /// </summary>
    /// <param name="source">Instance to clone from</param>
    public void CloneFrom(TreeViewStatus<TKey> source)
    {
      if (source == null)
      {
        // Unlike ListViewStatus.CloneFrom, a null source is rejected here rather than clearing the
        // state.
        throw CheckPoint.ParameterIsNull("source");
      }

      this.SelectedNode = source.SelectedNode;
      this.ExpandedNodes = source.ExpandedNodes.CloneShallow();
    }

    /// <summary>
    /// Compare tree view status with another one
    /// </summary>
    /// <param name="op">Instance to compare to</param>
    /// <returns>True: Instances are equal</returns>
    public bool CompareIsEqual(TreeViewStatus<TKey> op)
    {
      if (op == null)
      {
        return false;
      }

      // Equality needs the same selected node and the same expanded list, in the same order.
      if (!this.SelectedNode.Equals(op.SelectedNode))
      {
        return false;
      }

      if (!this.ExpandedNodes.AreEqual(op.ExpandedNodes))
      {
        return false;
      }

      return true;
    }
  }
}
