namespace Soldetix.Auriga.Db.Inter {
  /// <summary>
  /// Marker of a directive that a command checks while it runs, e.g. the expected number of
  /// records (<see cref="DbaDirectiveRecords"/>) or a unique-key violation (<see cref="DbaDirectiveUnique"/>).
  /// </summary>
  public interface IDbaDirective {
  }

}
