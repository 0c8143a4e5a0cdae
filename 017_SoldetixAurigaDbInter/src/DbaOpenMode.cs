namespace Soldetix.Auriga.Db.Inter {
  /// <summary>
  /// Art des Zugriffs auf die Datenquelle
  /// </summary>
  public enum DbaOpenMode : int {

    /// <summary>
    /// Unbestimmt, muss vertiefend bestimmt werden
    /// </summary>
    Unspecified,

    /// <summary>
    /// Datenquelle wird nur-lesend geöffnet
    /// </summary>
    ReadOnly,

    /// <summary>
    /// Datenquelle wird les-schreibend geöffnet
    /// </summary>
    ReadWrite,

    /// <summary>
    /// Datenquelle wird exklusiv geöffnet, für Verwaltungszwecke
    /// </summary>
    Exclusive,

  }

}
