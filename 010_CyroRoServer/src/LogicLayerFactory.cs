/*
 * Manages one database connection and the logic layer built on top of it. The static factory hands
 * out a host. Open gets the engine's database object, opens it exclusively or shared, builds a SQL
 * layer over it and a logic layer over that, then checks the stored schema version, and undoes
 * every step if any of them fails. Close and disposal tear down in reverse order: the logic layer
 * first, then the connection. OpenForRestore gives the caller a separate exclusive connection,
 * while Logic, IsOpen and GetDatabase expose the host's current state.
 */
namespace CyroRo.Server
{
  using Soldetix.Auriga.Bs.Core;
  using Soldetix.Auriga.Bs.Tools;
  using Soldetix.Auriga.Bs.Tools.Extensions;
  using Soldetix.Auriga.Db.Inter;
  using Soldetix.Auriga.Db.Core;
  using System.IO;

  public static class LogicLayerFactory
  {
    /// <summary>
    /// Each call returns a new host with nothing open; the caller owns it and must dispose it.
    /// </summary>
    public static ILogicLayerHost MakeInstance()
    {
      return new LogicLayerHost();
    }
  }

  internal sealed class LogicLayerHost : DisposableOfManaged, ILogicLayerHost
  {
    internal LogicLayerHost()
    {
      construct();
    }


    private void construct()
    {
      _dbsDatabase = null;
      sqlLayer = null;
      logicLayer = null;
    }

    /// <summary>
    /// CloseCore runs first so the logic layer is released while its connection is still open;
    /// after that the database object itself is disposed, which CloseCore only closes.
    /// </summary>
    protected override void DisposeManaged()
    {
      CloseCore();

      Disposer.Dispose<LogicLayer>(ref logicLayer);
      Disposer.Dispose<IDbaDatabase>(ref _dbsDatabase);
      sqlLayer = null;
      base.DisposeManaged();
    }

    #region operation

    /// <summary>
    /// Rejecting a second Open keeps the current connection from being replaced and leaked. Only
    /// the error kinds TranslateOpenException knows become business exceptions; any other failure
    /// is rethrown unchanged, and OpenCore has already released its partial state.
    /// </summary>
    public void Open(string databaseLocation, string databasePassword, bool sharedAccess)
    {
      base.ThrowIfDisposed();

      if (IsOpen)
      {
        throw ExceptionFactory.Business_AlreadyOpen(DbLocation);
      }
      
      try
      {
        OpenCore(databaseLocation, databasePassword, sharedAccess);
      }
      catch (AurigaException ex)
      {
        TranslateOpenException(ex, Path.GetFileName(databaseLocation));
        throw;
      }
    }

    /// <summary>
    /// For an error it does not recognise it returns normally, so the caller's rethrow keeps the
    /// original exception; the messages get only the file name, not the full path.
    /// </summary>
    private void TranslateOpenException(AurigaException ex, string filename)
    {
      if (ex.Is(ExceptionsDbCommon.InvalidPassword))
      {
        throw ExceptionBusiness.MsSqlCompactInvalidPassword();
      }

      if (ex.Is(ExceptionsDbCommon.FileSharingViolation))
      {
        throw ExceptionBusiness.MsSqlCompactSharingViolation(ex, filename);
      }

      if (ex.Is(ExceptionsDbCommon.FileAccessDenied))
      {
        throw ExceptionBusiness.MsSqlCompactAccessDenied(ex, filename);
      }
    }

    /// <summary>
    /// Returns a separate exclusive connection that the caller owns and must dispose;
    /// the host's own state is not touched.
    /// </summary>
    public IDbaDatabase OpenForRestore(string databaseLocation, string databasePassword)
    {
      base.ThrowIfDisposed();

      // A restore connection is only handed out while the host itself has nothing open.
      if (IsOpen)
      {
        throw ExceptionFactory.Business_AlreadyOpen(DbLocation);
      }

      var db = default(IDbaDatabase);

      try
      {
        db = DbaDrivers.Ptr.GetDriver(DbaEngine.MsSqlCompact).GetDatabase();
        db.Open(new DbaSpecification(databaseLocation, DbaOpenMode.Exclusive, databasePassword));
      }
      catch
      {
        // The half-opened database is released before rethrowing, so the caller gets either an
        // open connection or an exception, never a dangling object.
        Disposer.Dispose(ref db);
        throw;
      }
      return db;
    }

    public void Close()
    {
      base.ThrowIfDisposed();
      CloseCore();
    }

    /// <summary>
    /// Does nothing when nothing is open. The database object is closed but kept, so a later
    /// OpenCore can reopen it without asking the driver again.
    /// </summary>
    private void CloseCore()
    {
      if (IsOpen)
      {
        Disposer.Dispose<LogicLayer>(ref logicLayer);
        sqlLayer = null;
        _dbsDatabase.Close();
      }
    }
    #endregion

    private void OpenCore(string databaseLocation, string databasePassword, bool sharedAccess)
    {
      try
      {
        // The driver is asked only when there is no database object; after Close the existing
        // object is reopened.
        if (_dbsDatabase == null)
        {
          _dbsDatabase = DbaDrivers.Ptr.GetDriver(DbaEngine.MsSqlCompact).GetDatabase();
        }

        // Non-shared access opens exclusive; shared access uses the default mode.
        _dbsDatabase.Open(new DbaSpecification(databaseLocation, sharedAccess ? DbaOpenMode.Unspecified : DbaOpenMode.Exclusive, databasePassword));

        // The build order matters: the logic layer sits on the SQL layer, and CheckDatabaseVersion
        // reads through Logic, which throws until logicLayer is set.
        sqlLayer = SqlLayer.MakeInstance(_dbsDatabase);
        logicLayer = LogicLayer.MakeInstance(sqlLayer);

        CheckDatabaseVersion();
      }
      catch
      {
        // Any failure, including a version mismatch after a successful open, tears down all three
        // layers so no half-built state remains.
        Disposer.Dispose<LogicLayer>(ref logicLayer);
        Disposer.Dispose(ref _dbsDatabase);
        sqlLayer = null;
        throw;
      }
    }

    private void CheckDatabaseVersion()
    {
      var expectedVersion = Belsavo.Apps.Defs.ApkDbVersion.GetVersion();
      var db = Logic.Database.Get();

      var actualVersion = default(System.Version);
      // The parse result is ignored; an unparsable value leaves actualVersion null, and the
      // IsEmpty check is the only guard before the comparison.
      System.Version.TryParse(db.DbVersion, out actualVersion);
      if (actualVersion.IsEmpty())
      {
        throw ExceptionFactory.LogicLayer_NoDbVersion();
      }
        
      // Version equality compares every component, so a stored "3.1" does not match an expected
      // 3.1.0, because the missing build part counts as -1 rather than 0.
      if (actualVersion != expectedVersion)
      {
        throw new InvalidDbVersionException(expectedVersion, actualVersion);
      }
    }


    /// <summary>
    /// Throws instead of returning a closed or null connection.
    /// </summary>
    IDbaDatabase ILogicLayerHost.GetDatabase()
    {
      if (!IsOpen)
      {
        throw ExceptionFactory.Business_DatabaseNotOpen();
      }
      return _dbsDatabase;
    }

    public bool IsOpen
    {
      get
      {
        return _dbsDatabase != null && _dbsDatabase.IsOpen;
      }
    }

    public string DbLocation
    {
      get
      {
        if (_dbsDatabase == null)
        {
          return string.Empty;
        }
        return _dbsDatabase.Source;
      }
    }

    public bool DbEncrypted
    {
      // Returns false when nothing is open, where Logic would throw.
      get { return logicLayer != null && logicLayer.DbEncrypted; }
    }

    public ILogicLayer Logic
    {
      get
      {
        if (logicLayer == null)
        {
          throw ExceptionFactory.Business_NoLogicLayer();
        }
        return logicLayer;
      }
    }

    #region fields
    /// <summary>
    /// The three fields are set together in OpenCore and cleared together on failure, close and
    /// disposal; sqlLayer is only dropped, never disposed, by the host.
    /// </summary>
    private IDbaDatabase _dbsDatabase;
    private SqlLayer sqlLayer;
    private LogicLayer logicLayer;
    #endregion
  }
}
