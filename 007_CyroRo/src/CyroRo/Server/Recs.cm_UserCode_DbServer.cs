using System.Data;
using CyroRo.Server.Recs;
using Soldetix.Auriga.Db.Types;

// This code implements a factory for building record object instances from data rows.

namespace CyroRo.Server {
    /// <summary>
    /// Builds typed records from query rows by column name, so column order in a query never
    /// matters but every column read here must be present in the result set.
    /// </summary>
    static class RecordFactory {

        /// <summary>
        /// Column names must match the stored schema exactly; renaming a column requires changing
        /// only the constant here, not the builder methods.
        /// </summary>
        const string Database_FldName_DbVersion = "DB_VERSION";
        const string Database_FldName_DbSid = "DB_SID";
        const string Database_FldName_DbGuid = "DB_GUID";

        const string Setting_FldName_StIdent = "ST_IDENT";
        const string Setting_FldName_StValue = "ST_VALUE";

        /// <summary>
        /// The running-job table names its project column RUN_TSK_ID, while the record exposes it
        /// as RUN_PRJ_ID.
        /// </summary>
        const string Job_FldName_PrjId = "RUN_TSK_ID";
        const string Job_FldName_Started = "RUN_STARTED";
        const string Job_FldName_Description = "RUN_DESCRIPTION";
        const string Job_FldName_Evidence = "RUN_EVIDENCE";
        const string Job_FldName_Rate = "RUN_RATE";
        const string Job_FldName_Invoiced = "RUN_INVOICED";

        const string WorkItem_FldName_ActId = "ACT_ID";
        /// <summary>
        /// ACT_TSK_ID is read into the record's ACT_PRJ_ID property.
        /// </summary>
        const string WorkItem_FldName_TaskId = "ACT_TSK_ID";
        const string WorkItem_FldName_Started = "ACT_STARTED";
        const string WorkItem_FldName_Finished = "ACT_FINISHED";
        const string WorkItem_FldName_Description = "ACT_DESCRIPTION";
        const string WorkItem_FldName_Rate = "ACT_RATE";
        const string WorkItem_FldName_Invoiced = "ACT_INVOICED";
        const string WorkItem_FldName_Evidence = "ACT_EVIDENCE";

        const string Task_FldName_TskId = "TSK_ID";
        const string Task_FldName_TskParentId = "TSK_PARENT_ID";
        const string Task_FldName_Order = "TSK_ORDER";
        const string Task_FldName_Name = "TSK_NAME";
        const string Task_FldName_Nickname = "TSK_NICKNAME";
        const string Task_FldName_Description = "TSK_DESCRIPTION";
        const string Task_FldName_Created = "TSK_CREATED";
        const string Task_FldName_Favourite = "TSK_FAVOURITE";
        const string Task_FldName_Hidden = "TSK_HIDDEN";
        const string Task_FldName_Container = "TSK_CONTAINER";
        const string Task_FldName_Rate = "TSK_RATE";
        const string Task_FldName_InitInvoiced = "TSK_INIT_INVOICED";

        // Build a record object from the specified data reader record, which must already be 
        // positioned at the start of valid record data.

        internal static RecordDatabase MakeInstanceOfDatabase(IDataReader dataReader) {
            // Each string setter enforces its column length, so an oversized stored value throws
            // here, during building, rather than when the record is used.
            return new RecordDatabase {
                DB_SID = DbString.FromObject(dataReader[Database_FldName_DbSid]),
                DB_GUID = DbString.FromObject(dataReader[Database_FldName_DbGuid]),
                DB_VER = DbString.FromObject(dataReader[Database_FldName_DbVersion]),
            };
        }

        // Build a record object from the specified data reader record, which must already be 
        // positioned at the start of valid record data.

        internal static RecordSetting MakeInstanceOfSetting(IDataReader dataReader) {
            return new RecordSetting {
                ST_IDENT = DbString.FromObject(dataReader[Setting_FldName_StIdent]),
                ST_VALUE = DbString.FromObject(dataReader[Setting_FldName_StValue]),
            };
        }

        // Build a record object from the specified data reader record, which must already be 
        // positioned at the start of valid record data.

        internal static RecordRunning MakeInstanceOfJob(IDataReader dataReader) {
            // The running job has nullable start, rate and invoiced values; a null start is what
            // marks the job as not running.
            return new RecordRunning {
                RUN_PRJ_ID = DbIntWn.FromObject(dataReader[Job_FldName_PrjId]),
                RUN_STARTED = DbTimeWn.FromObject(dataReader[Job_FldName_Started]),
                RUN_DESCRIPTION = DbString.FromObject(dataReader[Job_FldName_Description]),
                RUN_EVIDENCE = DbString.FromObject(dataReader[Job_FldName_Evidence]),
                RUN_RATE = DbDecimalWn.FromObject(dataReader[Job_FldName_Rate]),
                RUN_INVOICED = DbBoolWn.FromObject(dataReader[Job_FldName_Invoiced]),
            };
        }

        // Build a record object from the specified data reader record, which must already be 
        // positioned at the start of valid record data.

        internal static RecordTask MakeInstanceOfWorkItem(IDataReader dataReader) {
            // Column-name and record-type naming differ here: the work-item columns fill a
            // RecordTask.
            return new RecordTask {
                ACT_ID = DbIntWn.FromObject(dataReader[WorkItem_FldName_ActId]),
                ACT_PRJ_ID = DbIntWn.FromObject(dataReader[WorkItem_FldName_TaskId]),
                ACT_STARTED = DbTimeWn.FromObject(dataReader[WorkItem_FldName_Started]),
                ACT_FINISHED = DbTimeWn.FromObject(dataReader[WorkItem_FldName_Finished]),
                ACT_DESCRIPTION = DbString.FromObject(dataReader[WorkItem_FldName_Description]),
                ACT_RATE = DbDecimalWn.FromObject(dataReader[WorkItem_FldName_Rate]),
                ACT_INVOICED = DbBoolWn.FromObject(dataReader[WorkItem_FldName_Invoiced]),
                ACT_EVIDENCE = DbString.FromObject(dataReader[WorkItem_FldName_Evidence]),
            };
        }

        // Build a record object from the specified data reader record, which must already be 
        // positioned at the start of valid record data.

        internal static RecordProject MakeInstanceOfTask(IDataReader dataReader) {
            // Favourite, hidden and container are read with non-nullable types, unlike the other
            // columns, so those columns are expected to hold a value in every row.
            return new RecordProject() {
                TSK_ID = DbIntWn.FromObject(dataReader[Task_FldName_TskId]),
                TSK_PARENT_ID = DbIntWn.FromObject(dataReader[Task_FldName_TskParentId]),
                TSK_NAME = DbString.FromObject(dataReader[Task_FldName_Name]),
                TSK_NICKNAME = DbString.FromObject(dataReader[Task_FldName_Nickname]),
                TSK_DESCRIPTION = DbString.FromObject(dataReader[Task_FldName_Description]),
                TSK_CREATED = DbTimeWn.FromObject(dataReader[Task_FldName_Created]),
                TSK_FAVOURITE = DbInt.FromObject(dataReader[Task_FldName_Favourite]),
                TSK_HIDDEN = DbBool.FromObject(dataReader[Task_FldName_Hidden]),
                TSK_CONTAINER = DbBool.FromObject(dataReader[Task_FldName_Container]),
                TSK_ORDER = DbIntWn.FromObject(dataReader[Task_FldName_Order]),
                TSK_RATE = DbDecimalWn.FromObject(dataReader[Task_FldName_Rate]),
                TSK_INIT_INVOICED = DbBoolWn.FromObject(dataReader[Task_FldName_InitInvoiced]),
            };
        }
    }
}
