using System;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.Db.Inter {

  /// <summary>
  /// Führt eine vollständige Spezifikation der Daten-Quelle zusammen
  /// </summary>
  public sealed class DbaSpecification {

    /// <summary>
    /// Ressource definiert die Daten-Quelle
    /// </summary>
    public string Location { get; }

    /// <summary>
    /// Kennwort für den Zugriff auf die Daten-Quelle
    /// </summary>
    public string Password { get; private set; }

    /// <summary>
    /// Art des Datenzugriffs (normal, nur-lesend, ...)
    /// </summary>
    public DbaOpenMode Mode { get; }

    /// <summary>
    /// Location and password pass through Norm, so a null argument is normalised rather than stored
    /// as given; the mode defaults to Unspecified.
    /// </summary>
    public DbaSpecification(string dbLocation, DbaOpenMode mode = DbaOpenMode.Unspecified, string dbPassword = null) {
      Location = dbLocation.Norm();
      Password = dbPassword.Norm();
      Mode = mode;
    }

    /// <summary>
    /// Löschen des Kennworts
    /// </summary>
    public void ClearPassword() { Password = String.Empty; }

  }

}
