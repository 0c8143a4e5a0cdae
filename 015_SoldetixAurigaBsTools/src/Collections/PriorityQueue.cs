/*
 * Holds values ordered by key, lowest key first, in a list kept sorted by binary-search insertion.
 * Dequeue releases the head only when its key is at or below the key given, so the caller's key
 * acts as a threshold.
 */
using System;
using System.Collections.Generic;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.Bs.Tools.Collections
{
  public class PriorityQueue<TK, TV> where TK : IComparable<TK>
                                    where TV : class
  {
    private readonly IComparer<ValueTuple<TK, TV>> _elemComparer =
      new ComparerExp<ValueTuple<TK, TV>>((e1, e2) => e1.Item1.CompareTo(e2.Item1));

    private readonly List<ValueTuple<TK, TV>> _elems = new List<ValueTuple<TK, TV>>();

    public bool IsEmpty
    {
      get { return _elems.Count == 0; }
    }

    public int Count
    {
      get { return _elems.Count; }
    }

    public void Enqueue(TK key, TV value)
    {
      var keyValue = new ValueTuple<TK, TV>(key, value);
      // With no equal key, the search returns the complement of the insertion point: keys [1,3]
      // plus 2 gives -2, ~(-2) is 1, and 2 goes between them. With equal keys any matching index
      // may come back, so equal keys are not kept first-in first-out.
      int ix = _elems.BinarySearch(keyValue, _elemComparer);
      if (ix < 0)
      {
        ix = ~ix;
      }
      _elems.Insert(ix, keyValue);
    } // Enqueue

    public TV Dequeue(TK key)
    {
      // Head key 5: Dequeue(4) returns null and Dequeue(5) removes and returns the head.
      if (_elems.Count <= 0 || _elems[0].Item1.CompareTo(key) > 0)
      {
        return null;
      }
      var result = _elems[0].Item2;
      _elems.RemoveAt(0);
      return result;
    } // Dequeue

    public bool PeekValue(out TV value)
    {
      if (_elems.Count > 0)
      {
        value = _elems[0].Item2;
        return true;
      }

      value = null;
      return false;
    } // PeekValue

    public bool PeekKey(out TK key)
    {
      if (_elems.Count > 0)
      {
        key = _elems[0].Item1;
        return true;
      }

      key = default(TK);
      return false;
    } // PeekKey

    /// <summary>
    /// Removes every entry that matches and returns how many were removed; the rest stay sorted.
    /// </summary>
    public int Remove(Func<TK, TV, bool> predicate)
    {
      if (predicate == null)
      {
        throw CheckPoint.ParameterIsNull("predicate");
      }
      return _elems.RemoveAll(e => predicate(e.Item1, e.Item2));
    } // Remove
  } // PriorityQueue<TK, TV>
} // Soldetix.Auriga.Bs.Tools.Collections
