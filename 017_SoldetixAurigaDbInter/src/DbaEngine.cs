namespace Soldetix.Auriga.Db.Inter {
  /// <summary>
  /// Wahl der Daten-Quelle für die Daten
  /// </summary>
  public enum DbaEngine : int {

    /// <summary>
    /// Microsoft SQL Server Compact Edition
    /// </summary>
    MsSqlCompact,

  }

}
