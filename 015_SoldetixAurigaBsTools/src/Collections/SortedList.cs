/*
 * Keeps items sorted with a comparison wrapped in ComparerExp. Add inserts at the binary-search
 * position and returns it. UpdateItem replaces an item and moves it only when it breaks order with
 * its neighbours. SetComparison switches the order and re-sorts. AsFrozen gives a read-only view
 * of the same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.Bs.Tools.Collections
{
  public sealed class SortedList<T> : IEnumerable<T>
  {
    private readonly List<T> _sortedList;

    private IComparer<T> _comparer;

    public SortedList(Comparison<T> comparison)
    {
      _sortedList = new List<T>();
      _comparer = new ComparerExp<T>(comparison);
    } // SortedList

    public T this[int index]
    {
      get { return _sortedList[index]; }
    }

    public int Count
    {
      get { return _sortedList.Count; }
    }

    public int Add(T item)
    {
      // A negative result is the complement of the insertion point; for [1,5] adding 3 gives -2,
      // so the insert goes at index 1.
      int index = _sortedList.BinarySearch(item, _comparer);
      if (index < 0)
      {
        index = ~index;
      }
      _sortedList.Insert(index, item);
      return index;
    } // Add

    public int UpdateItem(int index, T item)
    {
      // Check if it should be moved to other position.
      bool moveFlag = false;
      // Only the immediate neighbours are checked, which is enough while the rest is sorted.
      // Example: [1,4,7] with UpdateItem(1, 8) finds 8 > 7, removes index 1 and re-adds 8 at index
      // 2. The index must be within range.
      if (index > 0)
      {
        moveFlag = _comparer.Compare(_sortedList[index-1], item) > 0;
      }

      if (!moveFlag && (index < _sortedList.Count - 1))
      {
        moveFlag |= _comparer.Compare(item, _sortedList[index+1]) > 0;
      }

      if (moveFlag)
      {
        _sortedList.RemoveAt(index);
        return Add(item);
      }
      _sortedList[index] = item;
      return index;
    } // UpdateItem

    public int FindIndex(Predicate<T> predicate)
    {
      if (predicate == null)
      {
        throw CheckPoint.ParameterIsNull("predicate");
      }
      return _sortedList.FindIndex(predicate);
    } // FindIndex

    public void SetComparison(Comparison<T> comparison)
    {
      if (comparison == null)
      {
        throw CheckPoint.ParameterIsNull("comparison");
      }
      _comparer = new ComparerExp<T>(comparison);
      // The list must be re-sorted at once, because Add's binary search assumes the order of the
      // current comparer.
      _sortedList.Sort(_comparer);  
    } // SetComparison

    public void RemoveAt(int index)
    {
      _sortedList.RemoveAt(index);
    } // RemoveAt

    public void Sort()
    {
      // List.Sort is not stable, so equal items may change places.
      _sortedList.Sort(_comparer);
    } // Sort

    public FrozenCollection<T> AsFrozen()
    {
      // The view wraps the internal list itself, so later Add or RemoveAt calls show through it.
      return FrozenCollection.MakeInstance(_sortedList);
    } // AsFrozen

    #region IEnumerable<T>
    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
      return _sortedList.GetEnumerator();
    } // IEnumerable<T>.GetEnumerator

    IEnumerator IEnumerable.GetEnumerator()
    {
      return _sortedList.GetEnumerator();
    } // IEnumerable.GetEnumerator

    #endregion IEnumerable<T>
  } // SortedList
} // Soldetix.Auriga.Bs.Tools.Collections
