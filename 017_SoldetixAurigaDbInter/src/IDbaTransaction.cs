using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Types;
using System;
using System.Data.Common;

namespace Soldetix.Auriga.Db.Inter {

  /// <summary>
  /// Schnittstelle für eine Session an einem Datenzugriff
  /// </summary>
  public interface IDbaTransaction : IDisposable {

    /// <summary>
    /// Fixieren der Ausführung an der Datenquelle
    /// </summary>
    void Commit();

  }

}
