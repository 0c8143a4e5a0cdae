using System.Data.Common;

namespace Soldetix.Auriga.Db.Inter {
  /// <summary>
  /// Schnittstelle zu einem Treiber für eine angebundene Datenbank
  /// </summary>
  public interface IDbaDriver {

    /// <summary>
    /// Ermitteln einer Datenbankschnittstelle
    /// </summary>
    /// <returns>Datenbank für die Anbindung an einen Treiber</returns>
    /// <remarks>Diese Schnittstelle ist nicht singelton aufgebaut, somit wird bei jedem
    /// Aufruf der Property "neue" Instanz erstellt.</remarks>
    IDbaDatabase GetDatabase();

    /// <summary>
    /// Kennwort ändern
    /// </summary>
    /// <param name="dbSpecification">Datenquelle</param>
    /// <param name="newPassword">Neues Kennwort</param>
    void ChangePassword(DbaSpecification dbSpecification, string newPassword);

    /// <summary>
    /// Erstellt eine genormte SQL-Datenbank Datei am angegeben Ordner
    /// </summary>
    /// <param name="dbSpecification">Datenquelle</param>
    void CreateDatabase(DbaSpecification dbSpecification);

    /// <summary>
    /// Löschen einer Datenbank in der SQL-Datenbank am angegeben Ordner
    /// </summary>
    /// <param name="dbSpecification">Datenquelle</param>
    void DeleteDatabase(DbaSpecification dbSpecification);

  }

}
