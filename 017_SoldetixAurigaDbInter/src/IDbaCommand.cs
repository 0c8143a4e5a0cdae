using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Types;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Soldetix.Auriga.Db.Inter {
  /// <summary>
  /// Befehlsschnittstelle um mit der Datenquelle zu arbeiten
  /// </summary>
  public interface IDbaCommand : IDisposableExp {

    /// <summary>
    /// Anfügen eines Parameters
    /// </summary>
    /// <typeparam name="T1">Typ des Parameters</typeparam>
    /// <param name="parameterName">Name des Parameters</param>
    /// <param name="parameterValue">Wert des Typs</param>
    /// <returns>Nachfolgend verwendbares Objekt</returns>
    DbParameter AddParam<T1>(string parameterName, T1 parameterValue) where T1 : struct, IDbType;

    /// <summary>
    /// Ausführen einer SQL anweisung
    /// </summary>
    /// <param name="directives">Ausnahmeregelungen</param>
    /// <returns>Directive</returns>
    IDbaDirective RunQuery(params IDbaDirective[] directives);

    /// <summary>
    /// Runs the command text without any directives, unlike RunQuery, which takes directives and
    /// returns one.
    /// </summary>
    void RunBatchQuery();

    /// <summary>
    /// Wert der ersten Zeile enthält
    /// Ausführung einer SQL-Anweisung mit ExecuteScalar()
    /// </summary>
    /// <typeparam name="T1">Typ des erwarteten Objekts</typeparam>
    /// <returns>Zu erwartender Typ</returns>
    T1 GetScalar<T1>();

    /// <summary>
    /// Wert der ersten Zeile enthält
    /// Ausführung einer SQL-Anweisung mit ExecuteScalar()
    /// </summary>
    /// <returns>Zu erwartenden Wert</returns>
    object GetScalar();

    /// <summary>
    /// Ausführen einer Abfrage mittel SELECT
    /// </summary>
    /// <param name="selectFirstRecord">Flag, mit Löschen des Records wird der erste Record ausgelesen</param>
    /// <returns>Lesezugriff</returns>
    /// <remarks>
    /// Es existiert eine Sonderregelung bei dem Datenbankprovider System.Data.SqlServerCe, wenn die Datenbank frisch angelegt wurde,
    /// löscht der Command SELECT TOP (1) * FROM [TABELLE] im Gegensatz zu anderen Providern nicht den ersten Datenatz. Um dies zu
    /// vereinfachen, wird im obigen Fall SELECT * FROM [TABELLE] verwendet, welches dann aber korrekterweise den Record/ die Records löscht.
    /// </remarks>
    IDataReader Select(bool selectFirstRecord = false);

  }

}
