/*
 * Maps each DbaEngine to its password limits through Instance, whose table is built on first
 * access; the Compact engine reports password support with a 40-character maximum.
 */
using Soldetix.Auriga.Bs.Core;
using System;

namespace Soldetix.Auriga.Db.Inter {

  public static class DbaMetrics {

    public static IIndexerExp<DbaEngine, IDbaMetrics> Instance { get { return _inner.Value; } }

    private sealed class DbaMetricsSQLCE : IDbaMetrics {
      int IDbaMetrics.MaxPasswordLength { get { return 40; } }
      bool IDbaMetrics.SupportsPassword { get { return true; } }
    }

    private static IndexerExp<DbaEngine, IDbaMetrics> CreateMetrics() {
      return new IndexerExp<DbaEngine, IDbaMetrics>(false, false)
      {
        [DbaEngine.MsSqlCompact] = new DbaMetricsSQLCE()
      };
    }

    /// <summary>
    /// Lazy defers CreateMetrics until Instance is first read and, in its default thread-safe mode,
    /// runs it at most once.
    /// </summary>
    private static readonly Lazy<IIndexerExp<DbaEngine, IDbaMetrics>> _inner = new Lazy<IIndexerExp<DbaEngine, IDbaMetrics>>(CreateMetrics);

  }

}
