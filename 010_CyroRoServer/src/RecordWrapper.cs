/*
 * Turns database record objects into the DTOs the rest of the server hands out, with one Wrap
 * overload per record kind and a Clone that copies a project record field by field. Null handling
 * differs by kind: database and project records must be present and throw otherwise, while
 * setting, task and running records map null to null.
 */
namespace CyroRo.Server
{
  using CyroRo.Server.Recs;
  using Soldetix.Auriga.Bs.Core;
  using System;

  internal static class RecordWrapper
  {
    /// <summary>
    /// new Guid throws if the stored GUID value is not in a form it accepts, so a malformed row
    /// fails here rather than later.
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
      if (recordSetting == null) { return null; }

      return new DtoSetting()
      {
        Ident = recordSetting.ST_IDENT,
        Value = recordSetting.ST_VALUE
      };
    }

    #region Task
    /// <summary>
    /// Wraps a project record, a task of the tree; the favourite value is cast straight to the enum
    /// without range checks.
    /// </summary>
    internal static IDtoProject Wrap(RecordProject recordProject)
    {
      if (recordProject == null) { throw CheckPoint.ParameterIsNull("recordProject"); }

      // Reads the same twelve fields that Clone copies, so a new project column has to be added to
      // both methods.
      return new DtoProject()
      {
        DateCreated = recordProject.TSK_CREATED,
        Description = recordProject.TSK_DESCRIPTION,
        Id = recordProject.TSK_ID,
        InitInvoiced = recordProject.TSK_INIT_INVOICED,
        IsContainer = recordProject.TSK_CONTAINER,
        Favourite = (ProjectFavourite)recordProject.TSK_FAVOURITE.ValueNative,
        Order = recordProject.TSK_ORDER,
        ParentId = recordProject.TSK_PARENT_ID,
        Name = recordProject.TSK_NAME,
        Nickname = recordProject.TSK_NICKNAME,
        IsHidden = recordProject.TSK_HIDDEN,
        Rate = recordProject.TSK_RATE
      };
    }

    /// <summary>
    /// Builds a separate record holding the same twelve field values as the source; a null source
    /// gives null.
    /// </summary>
    internal static RecordProject Clone(RecordProject recordProject)
    {
      if (recordProject == null) { return null; }

      return new RecordProject()
      {
        TSK_CONTAINER = recordProject.TSK_CONTAINER,
        TSK_CREATED = recordProject.TSK_CREATED,
        TSK_DESCRIPTION = recordProject.TSK_DESCRIPTION,
        TSK_HIDDEN = recordProject.TSK_HIDDEN,
        TSK_ID = recordProject.TSK_ID,
        TSK_NAME = recordProject.TSK_NAME,
        TSK_NICKNAME = recordProject.TSK_NICKNAME,
        TSK_ORDER = recordProject.TSK_ORDER,
        TSK_PARENT_ID = recordProject.TSK_PARENT_ID,
        TSK_FAVOURITE = recordProject.TSK_FAVOURITE,
        TSK_RATE = recordProject.TSK_RATE,
        TSK_INIT_INVOICED = recordProject.TSK_INIT_INVOICED
      };
    }
    #endregion

    #region WorkItem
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
    /// Maps the project, start time, description, evidence, rate and invoice flag of a running
    /// entry; null gives null.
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
