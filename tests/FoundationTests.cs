/*
 * Unit tests of the foundation libraries: nullable database integers and their conversion,
 * splitting a script into commands, the priority queue, the sorted and frozen lists, string and
 * range extenders, and the service register and manager. Each test builds its own objects and
 * checks results through public calls, so no state is shared between tests.
 */
using System;
using System.Linq;
using Soldetix.Auriga.App.Services;
using Soldetix.Auriga.Bs.Tools.Collections;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Db.Core;
using Soldetix.Auriga.Db.Types;
using Xunit;

namespace ObvaVia.Tests
{
  public class DbTypesTests
  {
    [Fact]
    public void NullPropagatesThroughArithmeticButNotThroughTheEx()
    {
      DbIntWn three = 3;
      // The ordinary + yields Null when either side is Null, while AddEx and SubEx here act as if
      // Null were zero: Null AddEx 3 gives 3 and Null SubEx 3 gives -3.
      Assert.True((DbIntWn.Null + three).IsNull);
      Assert.Equal(3, DbIntWn.AddEx(DbIntWn.Null, three).ValueNative);
      Assert.Equal(-3, DbIntWn.SubEx(DbIntWn.Null, three).ValueNative);
      DbIntWn nothing = DbIntWn.Null;
      Assert.True(nothing == DbIntWn.Null);
      // Null equals Null but not Zero, and an ordering comparison with Null throws rather than
      // returning false.
      Assert.False(DbIntWn.Null == DbIntWn.Zero);
      Assert.ThrowsAny<Exception>(() => DbIntWn.Null < three);
    }

    [Fact]
    public void FromObjectConvertsDbNullAndWholeDecimalsOnly()
    {
      Assert.True(DbIntWn.FromObject(DBNull.Value).IsNull);
      // A decimal converts only when it has no fractional part, so 7.0m gives 7. Both 7.25m and
      // the string "7" throw.
      Assert.Equal(7, DbIntWn.FromObject(7.0m).ValueNative);
      Assert.ThrowsAny<Exception>(() => DbIntWn.FromObject(7.25m));
      Assert.ThrowsAny<Exception>(() => DbIntWn.FromObject("7"));
    }
  }

  public class DbaCommandSplitterTests
  {
    [Fact]
    public void SplitsOnBackslashTrimsAndDropsEmptyPieces()
    {
      // Backslashes separate the commands. The double backslash and the lone one after it leave an
      // empty piece and a blank piece in the middle, and a trailing empty piece at the end; these
      // are dropped and each kept piece is trimmed.
      var parts = DbaCommandSplitter.Split(" CREATE TABLE a (x int) \\\\ \\ INSERT INTO a VALUES (1)\\").ToArray();
      Assert.Equal(new[] { "CREATE TABLE a (x int)", "INSERT INTO a VALUES (1)" }, parts);
      // Empty input yields no commands, while null throws.
      Assert.Empty(DbaCommandSplitter.Split(""));
      Assert.ThrowsAny<Exception>(() => DbaCommandSplitter.Split(null));
    }
  }

  public class CollectionsTests
  {
    [Fact]
    public void PriorityQueueDequeuesOnlyDueHeadInKeyOrder()
    {
      var queue = new PriorityQueue<int, string>();
      queue.Enqueue(20, "b");
      queue.Enqueue(10, "a");
      queue.Enqueue(30, "c");
      // Dequeue returns the head only when it is due by the given key. At 5 nothing is due. At 25,
      // keys 10 and 20 come out in key order and key 30 stays.
      Assert.Null(queue.Dequeue(5));
      Assert.Equal("a", queue.Dequeue(25));
      Assert.Equal("b", queue.Dequeue(25));
      Assert.Null(queue.Dequeue(25));
      // Remove takes a predicate over key and value and returns how many entries it removed.
      Assert.Equal(1, queue.Remove((k, v) => v == "c"));
      Assert.True(queue.IsEmpty);
    }

    [Fact]
    public void SortedListKeepsOrderOnAddUpdateAndNewComparison()
    {
      var list = new Soldetix.Auriga.Bs.Tools.Collections.SortedList<int>((a, b) => a.CompareTo(b));
      foreach (var i in new[] { 5, 1, 3 })
        list.Add(i);
      Assert.Equal(new[] { 1, 3, 5 }, list.ToArray());
      // The item at index 0 (value 1) becomes 9, and the returned 2 is where 9 lands once 3, 5, 9
      // are re-sorted.
      Assert.Equal(2, list.UpdateItem(0, 9));
      Assert.Equal(new[] { 3, 5, 9 }, list.ToArray());
      // A new comparison re-sorts the items already held, here into descending order.
      list.SetComparison((a, b) => b.CompareTo(a));
      Assert.Equal(new[] { 9, 5, 3 }, list.ToArray());
    }

    [Fact]
    public void FrozenListWrapsListsButCopiesOtherSequencesOnce()
    {
      var source = new System.Collections.Generic.List<int> { 1, 2 };
      // A List is wrapped, so the later Add shows through it; the projected sequence is copied, so
      // the copy still holds 1, 2 after the source gains 3.
      var wrapped = FrozenList.Make(source);
      var copied = FrozenList.Make(source.Select(i => i));
      Assert.Equal(2, copied.Count());
      source.Add(3);
      Assert.Equal(new[] { 1, 2, 3 }, wrapped.ToArray());
      Assert.Equal(new[] { 1, 2 }, copied.ToArray());
      Assert.Empty(FrozenList.Make<int>());
    }
  }

  public class ExtenderTests
  {
    [Fact]
    public void StringExtendersShortenFlattenAndEscape()
    {
      // Shortening "abcdefghij" to 6 keeps "..." plus the last three characters. Consecutive line
      // breaks collapse into one space. Escape doubles the inner quote and wraps the text in
      // quotes. FixRange clamps 12 to the upper bound 10.
      Assert.Equal("...hij", "abcdefghij".ShortenEllipsisOnBegin(6));
      Assert.Equal("a b", "a\r\n\r\nb".ToSingleLine());
      Assert.Equal("'ab''c'", "ab'c".Escape('\''));
      Assert.True("Abc".EqualsCaseInsensitive("aBC"));
      Assert.Equal(10, 12.FixRange(1, 10));
    }

    [Fact]
    public void AreEqualComparesArraysElementWise()
    {
      // AreEqual compares by element and position, so the same items in another order are unequal.
      Assert.True(new[] { 1, 2 }.AreEqual(new[] { 1, 2 }));
      Assert.False(new[] { 1, 2 }.AreEqual(new[] { 2, 1 }));
    }
  }

  public class ServicesTests
  {
    public interface IThing { }
    public class Thing : IThing { }

    [Fact]
    public void RegisterRefusesDuplicatesAndManagerReportsMissingServices()
    {
      var monitor = UnitFactory.GetMonitor();
      var register = UnitFactory.GetServiceRegister(monitor);
      register.Register<IThing, Thing>();
      // Registering the same interface a second time throws.
      Assert.ThrowsAny<Exception>(() => register.Register<IThing, Thing>());

      using (var manager = UnitFactory.GetServiceManager(register, monitor))
      {
        // The manager hands out one instance per service. An unregistered service yields null when
        // doNotThrow is set and throws otherwise.
        Assert.Same(manager.Get<IThing>(), manager.Get<IThing>());
        Assert.Null(manager.Get<IDisposable>(doNotThrow: true));
        Assert.ThrowsAny<Exception>(() => manager.Get<IDisposable>());
      }
    }
  }
}
