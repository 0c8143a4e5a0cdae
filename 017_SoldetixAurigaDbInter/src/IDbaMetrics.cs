namespace Soldetix.Auriga.Db.Inter {
  /// <summary>
  /// Schnittstelle für Beschränkungen des Datenbankzugriffs
  /// </summary>
  public interface IDbaMetrics {

    /// <summary>
    /// Flag gibt an, ob die Datenquelle ein Kennwort unterstützt
    /// </summary>
    bool SupportsPassword { get; }

    /// <summary>
    /// Maximallänge für Kennwörter
    /// </summary>
    int MaxPasswordLength { get; }

  }

}
