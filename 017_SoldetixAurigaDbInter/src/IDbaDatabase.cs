using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Types;
using System;
using System.Data.Common;

namespace Soldetix.Auriga.Db.Inter {

  /// <summary>
  /// Datenzugriff einer Datenquelle
  /// </summary>
  public interface IDbaDatabase : IDisposableExp {

    /// <summary>
    /// Flag validiert ob die Datenquelle verschlüsselt ist
    /// </summary>
    bool IsEncrypted { get; }

    /// <summary>
    /// Flag überprüft ob Datenquelle geöffnet ist
    /// </summary>
    bool IsOpen { get; }

    /// <summary>
    /// Verweis auf die Datenquelle mit der gearbeitet wird
    /// </summary>
    string Source { get; }

    /// <summary>
    /// Öffnen einer Datenquelle
    /// </summary>
    /// <param name="dbSpecification">Zusammengefasster Verweis auf eine Datenbank (Datei/ Server)</param>
    void Open(DbaSpecification dbSpecification);

    /// <summary>
    /// Schließen einer Datenquelle
    /// </summary>
    void Close();

    /// <summary>
    /// Letzter verwendeter Int32 Bezeichner einer Datenabfrage
    /// </summary>
    /// <returns>Letzte verwendete Identifier</returns>
    DbInt GetIdentity();

    /// <summary>
    /// Erstellt einen Datenzugriff auf
    /// </summary>
    /// <param name="commandText">Anweisung die an die Datenbank gesendet wird</param>
    /// <returns>Schnittstelle zum Datenzugriff</returns>
    IDbaCommand CreateCommand(string commandText);

    /// <summary>
    /// Erstellen einer Session
    /// </summary>
    /// <returns>Session</returns>
    IDbaTransaction OpenTransaction();

  }

}
