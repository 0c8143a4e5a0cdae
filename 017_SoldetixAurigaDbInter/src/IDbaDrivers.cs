namespace Soldetix.Auriga.Db.Inter {
  /// <summary>
  /// Managementklasse für Anbindung an die Treiber für die Datenbanken
  /// </summary>
  public interface IDbaDrivers {

    /// <summary>
    /// Anbinden/ Hinzufügen des Treiber für eine Datenbankzuweisung
    /// </summary>
    /// <param name="engine">Datenquelle für den Anschluss</param>
    /// <param name="driver">Schnittstelle für den Anschluss</param>
    /// <remarks>Wenn es eine Datenquelle mit der Schlüsselnummer eine Verweis auf einem
    /// Treiber gibt, wird der Eintrag überschrieben</remarks>
    void AddDriver(DbaEngine engine, IDbaDriver driver);

    /// <summary>
    /// Ermitteln der Schnittstelle für die Datenbanken
    /// </summary>
    /// <param name="engine">Datenquelle</param>
    /// <returns>Treiber für die angefragte Datenquelle</returns>
    IDbaDriver GetDriver(DbaEngine engine);

  }

}
