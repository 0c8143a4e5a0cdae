namespace CyroRo.Server
{
  using CyroRo.Server.Recs;
  using Soldetix.Auriga.Bs.Core;
  using System;

  /// <summary>
  /// Converts stored records into DTOs; null handling differs per record type.
  /// </summary>
  internal static class RecordWrapper
  {
    /// <summary>
    /// A missing database record throws instead of returning null because version and identity are
    /// required.
    /// </summary>
    internal static IDtoDatabase Wrap(RecordDatabase recordDatabase)
    {
      if (recordDatabase == null) { throw CheckPoint.ParameterIsNull("recordDatabase"); }
      
      return new DtoDatabase()
      {
        DbVersion = recordDatabase.DB_VER.ValueNative,
        DbSid = recordDatabase.DB_SID.ValueNative,
        DbGuid = new Guid(recordDatabase.DB_GUID.ValueNative)
      };
    }

    internal static IDtoSetting Wrap(RecordSetting recordSetting)
    {
      // Null means the setting is absent, so callers get null rather than an exception.
      if (recordSetting == null) { return null; }

      return new DtoSetting()
      {
        Ident = recordSetting.ST_IDENT,
        Value = recordSetting.ST_VALUE
      };
    }

    #region Task
    /// <summary>
    /// Despite the Task names, this wraps a project record; the favourite value is cast straight to
    /// the enum without range checks.
    /// </summary>
    internal static IDtoProject Wrap(RecordProject recordTask)
    {
      if (recordTask == null) { throw CheckPoint.ParameterIsNull("recordTask"); }

      return new DtoProject()
      {
        DateCreated = recordTask.TSK_CREATED,
        Description = recordTask.TSK_DESCRIPTION,
        Id = recordTask.TSK_ID,
        InitInvoiced = recordTask.TSK_INIT_INVOICED,
        IsContainer = recordTask.TSK_CONTAINER,
        Favourite = (ProjectFavourite)recordTask.TSK_FAVOURITE.ValueNative,
        Order = recordTask.TSK_ORDER,
        ParentId = recordTask.TSK_PARENT_ID,
        Name = recordTask.TSK_NAME,
        Nickname = recordTask.TSK_NICKNAME,
        IsHidden = recordTask.TSK_HIDDEN,
        Rate = recordTask.TSK_RATE
      };
    }

    /// <summary>
    /// Field-by-field copy; any new column on RecordProject must also be added here.
    /// </summary>
    internal static RecordProject Clone(RecordProject recordTask)
    {
      if (recordTask == null) { return null; }

      return new RecordProject()
      {
        TSK_CONTAINER = recordTask.TSK_CONTAINER,
        TSK_CREATED = recordTask.TSK_CREATED,
        TSK_DESCRIPTION = recordTask.TSK_DESCRIPTION,
        TSK_HIDDEN = recordTask.TSK_HIDDEN,
        TSK_ID = recordTask.TSK_ID,
        TSK_NAME = recordTask.TSK_NAME,
        TSK_NICKNAME = recordTask.TSK_NICKNAME,
        TSK_ORDER = recordTask.TSK_ORDER,
        TSK_PARENT_ID = recordTask.TSK_PARENT_ID,
        TSK_FAVOURITE = recordTask.TSK_FAVOURITE,
        TSK_RATE = recordTask.TSK_RATE,
        TSK_INIT_INVOICED = recordTask.TSK_INIT_INVOICED
      };
    }
    #endregion

    #region WorkItem
    /// <summary>
    /// The Task region name and Act-prefixed columns describe the task DTO produced here.
    /// </summary>
    internal static IDtoTask Wrap(RecordTask recordWorkItem)
    {
      if (recordWorkItem == null) { return null; }

      return new DtoTask()
      {
        Id = recordWorkItem.ACT_ID,
        ProjectId = recordWorkItem.ACT_PRJ_ID,
        Description = recordWorkItem.ACT_DESCRIPTION,
        Started = recordWorkItem.ACT_STARTED,
        Finished = recordWorkItem.ACT_FINISHED,
        Rate = recordWorkItem.ACT_RATE,
        Invoiced = recordWorkItem.ACT_INVOICED,
        Evidence = recordWorkItem.ACT_EVIDENCE
      };
    }
    #endregion

    /// <summary>
    /// Null means no timer is running.
    /// </summary>
    internal static IDtoRunning Wrap(RecordRunning recordJob)
    {
      if (recordJob == null) { return null; }

      return new DtoRunning()
      {
        ProjectId = recordJob.RUN_PRJ_ID,
        Started = recordJob.RUN_STARTED,
        Description = recordJob.RUN_DESCRIPTION,
        Evidence = recordJob.RUN_EVIDENCE,
        Rate = recordJob.RUN_RATE,
        Invoiced = recordJob.RUN_INVOICED
      };
    }
  }
}
