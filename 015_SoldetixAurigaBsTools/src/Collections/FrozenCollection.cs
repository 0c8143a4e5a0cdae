/*
 * Gives read-only views over an existing list, queue or stack, plus one shared empty view per
 * element type. Each MakeInstance overload rejects a null source and wraps it in a private
 * subclass. The subclass hands the same source to the abstract base, which serves enumeration from
 * it, while Contains and Count go straight to the typed source. Views keep a reference to the
 * source, so later changes to it show through.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Collections;

namespace Soldetix.Auriga.Bs.Tools.Collections
{
  public static class FrozenCollection
  {
    private sealed class OverEmpty<T> : FrozenCollection<T>
    {
      /// <summary>
      /// One shared object per T; the parameterless MakeInstance returns it every time.
      /// </summary>
      internal static readonly OverEmpty<T> Instance = new OverEmpty<T>();

      public override bool Contains(T item)
      {
        return false;
      }

      public override int Count
      {
        get { return 0; }
      }

      /// <summary>
      /// Passes an empty sequence so the base null check succeeds and enumeration yields nothing.
      /// </summary>
      private OverEmpty()
        : base(Enumerable.Empty<T>())
      { }
    } // OverEmpty<T>

    private sealed class OverStack<T> : FrozenCollection<T>
    {
      private readonly Stack<T> _stack;

      public override bool Contains(T item)
      {
        // Uses the default equality comparer for T, the same as the queue and list views.
        return _stack.Contains(item);
      }

      public override int Count
      {
        get { return _stack.Count; }
      }

      internal OverStack(Stack<T> stack)
        : base(stack)
      {
        _stack = stack;
      }
    } // OverStack<T>

    private sealed class OverQueue<T> : FrozenCollection<T>
    {
      private readonly Queue<T> _queue;

      public override bool Contains(T item)
      {
        return _queue.Contains(item);
      }

      public override int Count
      {
        get { return _queue.Count; }
      }

      internal OverQueue(Queue<T> queue)
        : base(queue)
      {
        _queue = queue;
      }
    } // OverQueue<T>

    private sealed class OverList<T> : FrozenCollection<T>
    {
      private readonly IList<T> _list;

      public override bool Contains(T item)
      {
        return _list.Contains(item);
      }

      public override int Count
      {
        get { return _list.Count; }
      }

      internal OverList(IList<T> list)
        : base(list)
      {
        _list = list;
      }
    } // OverList<T>

    public static FrozenCollection<T> MakeInstance<T>()
    {
      return OverEmpty<T>.Instance;
    } // MakeInstance

    /// <summary>
    /// A null source is rejected here by name, before the base constructor could reject it under
    /// its own parameter name.
    /// </summary>
    public static FrozenCollection<T> MakeInstance<T>(IList<T> list)
    {
      if (list == null)
      {
        throw CheckPoint.ParameterIsNull("list");
      }
      return new OverList<T>(list);
    } // MakeInstance

    public static FrozenCollection<T> MakeInstance<T>(Queue<T> queue)
    {
      if (queue == null)
      {
        throw CheckPoint.ParameterIsNull("queue");
      }
      return new OverQueue<T>(queue);
    } // MakeInstance

    public static FrozenCollection<T> MakeInstance<T>(Stack<T> stack)
    {
      if (stack == null)
      {
        throw CheckPoint.ParameterIsNull("stack");
      }
      return new OverStack<T>(stack);
    } // MakeInstance
  } // FrozenCollection

  /// <summary>
  /// Base class of an immutable collection wrapping an IEnumerable.
  /// </summary>
  /// <typeparam name="T">The type of collection to encapsulate</typeparam>
  public abstract class FrozenCollection<T> : IFrozenCollection<T>
  {
    private readonly IEnumerable<T> _enumerable;

    /// <summary>
    /// Throws on null, so the stored sequence is never null; subclasses pass the same object they
    /// keep for Contains and Count.
    /// </summary>
    protected FrozenCollection(IEnumerable<T> enumerable)
    {
      _enumerable = enumerable ?? throw CheckPoint.ParameterIsNull("enumerable");
    } // FrozenCollection_1

    public abstract bool Contains(T item);

    public abstract int Count { get; }

    #region IEnumerable<T> Members
    /// <summary>
    /// Enumeration order is the source's own: top first for a stack, front first for a queue.
    /// </summary>
    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
      return _enumerable.GetEnumerator();
    } // IEnumerable<T>.Generic::IEnumerable<T>.GetEnumerator

    IEnumerator IEnumerable.GetEnumerator()
    {
      return _enumerable.GetEnumerator();
    } // IEnumerable.GetEnumerator
    #endregion IEnumerable<T> Members
  } // FrozenCollection
} // Soldetix.Auriga.Bs.Tools.Collections
