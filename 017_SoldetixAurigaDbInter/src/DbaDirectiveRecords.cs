/*
 * Wraps an expected record count as a directive, built only through ForNumber or the shared One
 * because the constructor is private.
 */
namespace Soldetix.Auriga.Db.Inter {
  public sealed class DbaDirectiveRecords : IDbaDirective {

    public uint ExpectedNumberOfRecords { get; }

    private DbaDirectiveRecords(uint expectedNumberOfRecords) { ExpectedNumberOfRecords = expectedNumberOfRecords; }

    public static IDbaDirective ForNumber(uint number) { return new DbaDirectiveRecords(number); }

    /// <summary>
    /// Shared instance expecting one record; ForNumber(1) instead builds a separate object with the
    /// same count.
    /// </summary>
    public static readonly IDbaDirective One = new DbaDirectiveRecords(1);

  }

}
