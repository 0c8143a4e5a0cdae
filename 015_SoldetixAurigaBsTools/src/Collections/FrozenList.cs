using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Soldetix.Auriga.Bs.Core.Collections;

namespace Soldetix.Auriga.Bs.Tools.Collections
{
  public static class FrozenList
  {
    /// <summary>
    /// A null collection gives an empty list.
    /// </summary>
    public static IFrozenList<T1> Make<T1>(IEnumerable<T1> collection = null)
    {
      return new FrozenList<T1>(collection);
    }
  } // FrozenList

  /// <summary>
  /// An implementation of an immutable list wrapping a IList or IEnumerable.
  /// The first access triggers the conversion of the IEnumerable to a List.
  /// </summary>
  /// <typeparam name="T">The type of collection to encapsulate</typeparam>
  internal sealed class FrozenList<T> : IFrozenList<T>
  {
    private readonly IEnumerable<T> _oryginal;
    private IList<T> _list;
    
    internal FrozenList(IEnumerable<T> oryginal)
    {
      _oryginal = oryginal;
    } // FrozenList_1

    /// <summary>
    /// The source is resolved on first access and then cached. An IList source is used directly, so
    /// later changes to it show through. Any other sequence is copied once, and a later change to
    /// the source is not seen. No locking is done on the first access.
    /// </summary>
    private IList<T> GetWrapper()
    {
      if (_list != null)
      {
        return _list;
      }

      if (_oryginal is IList<T> list)
      {
        return _list = list;
      }

      return _oryginal == null ? _list = new T[0] 
                               : _list = _oryginal.ToList();
    } // GetWrapper

    #region IEnumerable<T> Members
    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
      return GetWrapper().GetEnumerator();
    } // IEnumerable<T>.Generic::IEnumerable<T>.GetEnumerator

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetWrapper().GetEnumerator();
    } // IEnumerable.GetEnumerator
    #endregion IEnumerable<T> Members

    #region IFrozenCollection<T> Members
    int IFrozenCollection<T>.Count
    {
      get { return GetWrapper().Count; }
    } // IFrozenCollection<T>.Count
    #endregion IFrozenCollection<T> Members

    #region IFrozenList<T> Members
    T IFrozenList<T>.this[int index]
    {
      get { return GetWrapper()[index]; }
    } // IFrozenList<T>.this[]
    #endregion IFrozenList<T> Members
  } // FrozenList_1
} // Soldetix.Auriga.Bs.Tools.Collections
