/*
 * Wraps one database handle in typed operations on work items, the running job, projects (tasks),
 * the database info record and settings. Most methods first validate their input, then load stored
 * SQL text by query name through LoadCommand, bind typed parameters and run the command. Reads
 * build records from the reader through RecordFactory. Inserts of work items and projects read the
 * generated identity back into the record's key field. Project inserts and updates turn
 * unique-constraint failures into ProjectAddModifyResult values instead of throwing. The iterator
 * methods keep their command and reader open until the caller finishes enumerating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Belsavo.Apps.Defs.UI;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools.IO;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;
using CyroRo.Server.Library;
using CyroRo.Server.Recs;

namespace CyroRo.Server
{
    /// <summary>
    /// Instances come only from MakeInstance, since the constructor is private. Every operation
    /// goes through the one handle held in _dbsDatabase.
    /// </summary>
    public sealed class SqlLayer
    {
        /// <summary>
        /// Passes the wrapped database's encryption flag through; nothing in this class reads it.
        /// </summary>
        public bool Encrypted
        {
            get
            {
                return _dbsDatabase.IsEncrypted;
            }
        }

        /// <summary>
        /// Delegates to the wrapped database and does not keep the returned transaction.
        /// </summary>
        public IDbaTransaction OpenTransaction()
        {
            return _dbsDatabase.OpenTransaction();
        }

        private SqlLayer(IDbaDatabase _dbsDatabase)
        {
            this._dbsDatabase = _dbsDatabase;
        }

        /// <summary>
        /// Rejects a null database up front, so later methods use _dbsDatabase without checking it.
        /// </summary>
        public static SqlLayer MakeInstance(IDbaDatabase _dbsDatabase)
        {
            if (_dbsDatabase == null) throw CheckPoint.ParameterIsNull("_dbsDatabase");
            return new SqlLayer(_dbsDatabase);
        }

        /// <summary>
        /// Throws on the first rule that fails: a null record, a null key (checked only when
        /// checkRecordKey is set, as for updates), a null project link or time, or a start after
        /// the finish. The helpers it calls always throw, so no check after a failed one runs; that
        /// is why workitem can be dereferenced after the null test. Example: started 10:00 and
        /// finished 09:30 raises the business-rule exception, while equal times pass.
        /// </summary>
        private void WorkItemVerify(RecordTask workitem, bool checkRecordKey)
        {
            if (workitem == null) RaiseExceptionOnNullRecord("WORKITEM");
            if (checkRecordKey)
            {
                if (workitem.ACT_ID.IsNull) RaiseExceptionOnNullField("WORKITEM.ACT_ID");
            }
            if (workitem.ACT_PRJ_ID.IsNull) RaiseExceptionOnNullField("WORKITEM.ACT_TSK_ID");
            if (workitem.ACT_STARTED.IsNull) RaiseExceptionOnNullField("WORKITEM.ACT_STARTED");
            if (workitem.ACT_FINISHED.IsNull) RaiseExceptionOnNullField("WORKITEM.ACT_FINISHED");
            if (workitem.ACT_STARTED.ValueNative > workitem.ACT_FINISHED.ValueNative)
                RaiseExceptionOnBusinessRule("WORKITEM.ACT_STARTED > WORKITEM.ACT_FINISHED");
        }

        public void WorkItemAdd(RecordTask workitem)
        {
            WorkItemVerify(workitem, false);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemAdd)))
            {
                cmd.AddParam<DbIntWn>("@ActTskId", workitem.ACT_PRJ_ID);
                cmd.AddParam<DbTimeWn>("@ActStarted", workitem.ACT_STARTED);
                cmd.AddParam<DbTimeWn>("@ActFinished", workitem.ACT_FINISHED);
                cmd.AddParam<DbString>("@ActDescription", workitem.ACT_DESCRIPTION);
                cmd.AddParam<DbDecimalWn>("@ActRate", workitem.ACT_RATE);
                cmd.AddParam<DbBoolWn>("@ActInvoiced", workitem.ACT_INVOICED);
                cmd.AddParam<DbString>("@ActEvidence", workitem.ACT_EVIDENCE);
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
            // Runs after the using block has disposed the command; the identity is asked of the
            // database itself.
            workitem.ACT_ID = (DbIntWn)_dbsDatabase.GetIdentity();
        }

        public void WorkItemUpdate(RecordTask workitem)
        {
            WorkItemVerify(workitem, true);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemUpdate)))
            {
                cmd.AddParam<DbIntWn>("@ActId", workitem.ACT_ID);
                cmd.AddParam<DbIntWn>("@ActTskId", workitem.ACT_PRJ_ID);
                cmd.AddParam<DbTimeWn>("@ActStarted", workitem.ACT_STARTED);
                cmd.AddParam<DbTimeWn>("@ActFinished", workitem.ACT_FINISHED);
                cmd.AddParam<DbString>("@ActDescription", workitem.ACT_DESCRIPTION);
                cmd.AddParam<DbDecimalWn>("@ActRate", workitem.ACT_RATE);
                cmd.AddParam<DbBoolWn>("@ActInvoiced", workitem.ACT_INVOICED);
                cmd.AddParam<DbString>("@ActEvidence", workitem.ACT_EVIDENCE);
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
        }

        /// <summary>
        /// A null id is rejected before any SQL runs; one record is built from the reader.
        /// </summary>
        public RecordTask WorkItemQuery(DbIntWn workItemRecordId)
        {
            if (workItemRecordId.IsNull) RaiseExceptionOnNullRecordId("WORKITEM");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemQuery)))
            {
                cmd.AddParam<DbIntWn>("@ActId", workItemRecordId);
                using (IDataReader reader = cmd.Select(true))
                {
                    return RecordFactory.MakeInstanceOfWorkItem(reader);
                }
            }
        }

        /// <summary>
        /// Looks up a work item by its finish time. A null time throws through CheckPoint rather
        /// than through the record-id helper.
        /// </summary>
        public RecordTask WorkItemQueryByFinishedTime(DbTimeWn lastFinishedTime)
        {
            if (lastFinishedTime.IsNull) throw CheckPoint.ParameterDataTypeIsNull("lastFinishedTime");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemQueryByFinishedTime)))
            {
                cmd.AddParam<DbTimeWn>("@ActFinished", lastFinishedTime);
                using (IDataReader reader = cmd.Select(true))
                {
                    return RecordFactory.MakeInstanceOfWorkItem(reader);
                }
            }
        }

        /// <summary>
        /// Builds the SQL by appending AND clauses to the stored text, so that text must end in a
        /// WHERE condition they can extend. Open dates are filled in first, then the optional
        /// project and invoiced clauses are added, each paired with its parameter below. Rows reach
        /// the callback one at a time while the reader is still open.
        /// </summary>
        public void WorkItemEnumerateAll(Action<RecordTask> workItemEnumProc, DbIntWn projectId, DbDateWn periodBegin, DbDateWn periodEnd, FilterByInvoiced filterByInvoiced)
        {
            if (workItemEnumProc == null) throw CheckPoint.ParameterIsNull("workItemEnumProc");
            // Example: begin null and end null become 1900-01-01 and 2099-12-31. A supplied end is
            // advanced by one through DbDateWn's + operator.
            WorkItemAlignFilteringDates(ref periodBegin, ref periodEnd);
            string commandText = LoadCommand(SqlQueryName.WorkItemEnumerateAll);
            // This clause and the @PrjId parameter below use the same IsNotNull test, so they are
            // always added together. The column compared is ACT_TSK_ID.
            if (projectId.IsNotNull) commandText = commandText + " AND AC.ACT_TSK_ID = @PrjId";
            // Two groups of filters exist. NonInvoicable and Invoiceable test whether ACT_INVOICED
            // is null. Invoiced and NotInvoiced compare its value through @Invoiced. Any other
            // filter value adds no invoiced condition.
            if (filterByInvoiced == FilterByInvoiced.NonInvoicable) commandText += " AND AC.ACT_INVOICED IS NULL";
            if (filterByInvoiced == FilterByInvoiced.Invoiceable) commandText += " AND AC.ACT_INVOICED IS NOT NULL";
            if (filterByInvoiced == FilterByInvoiced.Invoiced || filterByInvoiced == FilterByInvoiced.NotInvoiced)
                commandText += " AND AC.ACT_INVOICED = @Invoiced";
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(commandText))
            {
                cmd.AddParam<DbDateWn>("@DateFrom", periodBegin);
                cmd.AddParam<DbDateWn>("@DateTo", periodEnd);
                if (projectId.IsNotNull) cmd.AddParam<DbIntWn>("@PrjId", projectId);
                // Example: Invoiced binds @Invoiced to true and NotInvoiced binds it to false.
                // Repeating the clause's condition keeps the SQL text and its parameters in step.
                if (filterByInvoiced == FilterByInvoiced.Invoiced || filterByInvoiced == FilterByInvoiced.NotInvoiced)
                    cmd.AddParam<DbBool>("@Invoiced", (DbBool)(filterByInvoiced == FilterByInvoiced.Invoiced));
                using (IDataReader reader = cmd.Select(false))
                {
                    while (reader.Read()) workItemEnumProc(RecordFactory.MakeInstanceOfWorkItem(reader));
                }
            }
        }

        /// <summary>
        /// An iterator, so nothing runs, not even the null check, until the caller starts
        /// enumerating. The command and reader stay open between yields and are disposed when
        /// enumeration ends or the enumerator is disposed; foreach does this even when the caller
        /// stops early.
        /// </summary>
        public IEnumerable<RecordTask> WorkItemEnumerateByTask(DbIntWn taskId)
        {
            if (taskId.IsNull) throw CheckPoint.ParameterIsNull("taskId");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemEnumerateByTask)))
            {
                cmd.AddParam<DbIntWn>("@TskId", taskId);
                using (IDataReader reader = cmd.Select(false))
                {
                    while (reader.Read()) yield return RecordFactory.MakeInstanceOfWorkItem(reader);
                }
            }
        }

        /// <summary>
        /// A null key throws before the command is built.
        /// </summary>
        public void WorkItemDelete(DbIntWn workItemId)
        {
            if (workItemId.IsNull) RaiseExceptionOnNullRecordId("WORKITEM");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemDelete)))
            {
                cmd.AddParam<DbIntWn>("@ActId", workItemId);
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
        }

        /// <summary>
        /// Passes no record-count directive to RunQuery, unlike the single-row deletes, because a
        /// task may have any number of work items, including none.
        /// </summary>
        public void WorkItemDeleteByTask(DbIntWn taskId)
        {
            if (taskId.IsNull) RaiseExceptionOnNullRecordId("TASK");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemDeleteByTask)))
            {
                cmd.AddParam<DbIntWn>("@ActTskId", taskId);
                cmd.RunQuery();
            }
        }

        /// <summary>
        /// Returns the stored query's scalar, read as bool.
        /// </summary>
        public bool WorkItemExistsInTask(DbIntWn taskId)
        {
            if (taskId.IsNull) RaiseExceptionOnNullRecordId("TASK");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemExistsInTask)))
            {
                cmd.AddParam<DbIntWn>("@ActTskId", taskId);
                return cmd.GetScalar<bool>();
            }
        }

        /// <summary>
        /// Returns the scalar as DbTimeWn. A caller passing it on to WorkItemQueryByFinishedTime
        /// must test IsNull first, because that method throws on null.
        /// </summary>
        public DbTimeWn WorkItemQueryLastFinishedTime()
        {
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemQueryLastFinishedTime)))
            {
                return cmd.GetScalar<DbTimeWn>();
            }
        }

        public int WorkItemCount()
        {
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemCount)))
            {
                return cmd.GetScalar<int>();
            }
        }

        public void WorkItemUpdateTaskRate(DbIntWn taskId, DbDecimalWn taskRate, bool onlyNonInvoiced)
        {
            if (taskId.IsNull) RaiseExceptionOnNullRecordId("TASK");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.WorkItemUpdateTaskRate)))
            {
                cmd.AddParam<DbIntWn>("@TskId", taskId);
                cmd.AddParam<DbDecimalWn>("@TskRate", taskRate);
                cmd.AddParam<DbBoolWn>("@Invoiced", (onlyNonInvoiced ? DbBoolWn.False : DbBoolWn.Null));
                cmd.RunQuery();
            }
        }

        /// <summary>
        /// Works on ref arguments, so the caller's values are replaced. Null bounds fall back to
        /// sqlMinQueryDate and sqlMaxQueryDate. Only a supplied end is shifted by one; the default
        /// maximum is used as it is.
        /// </summary>
        private void WorkItemAlignFilteringDates(ref DbDateWn filterDateFrom, ref DbDateWn filterDateTo)
        {
            if (filterDateFrom.IsNull) filterDateFrom = sqlMinQueryDate;
            if (filterDateTo.IsNull)
                filterDateTo = sqlMaxQueryDate;
            else
                filterDateTo = (filterDateTo + 1);
        }

        /// <summary>
        /// Only RUN_PRJ_ID is required; the start time, texts, rate and invoiced flag may all be
        /// null.
        /// </summary>
        private static void RunningVerify(RecordRunning running)
        {
            if (running == null) RaiseExceptionOnNullRecord("RUNNING");
            if (running.RUN_PRJ_ID.IsNull) RaiseExceptionOnNullField("RUNNING.RUN_PRJ_ID");
        }

        /// <summary>
        /// No record-id parameter is bound, so the stored JobUpdate text decides which row changes.
        /// </summary>
        public void RunningUpdate(RecordRunning running)
        {
            RunningVerify(running);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.JobUpdate)))
            {
                cmd.AddParam<DbIntWn>("@RunPrjId", running.RUN_PRJ_ID);
                cmd.AddParam<DbTimeWn>("@RunStarted", running.RUN_STARTED);
                cmd.AddParam<DbString>("@RunDescription", running.RUN_DESCRIPTION);
                cmd.AddParam<DbString>("@RunEvidence", running.RUN_EVIDENCE);
                cmd.AddParam<DbDecimalWn>("@RunRate", running.RUN_RATE);
                cmd.AddParam<DbBoolWn>("@RunInvoiced", running.RUN_INVOICED);
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
        }

        /// <summary>
        /// Binds the same parameters as RunningUpdate and reads no identity back afterwards, unlike
        /// WorkItemAdd and ProjectAdd.
        /// </summary>
        public void RunningAdd(RecordRunning running)
        {
            RunningVerify(running);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.JobAdd)))
            {
                cmd.AddParam<DbIntWn>("@RunPrjId", running.RUN_PRJ_ID);
                cmd.AddParam<DbTimeWn>("@RunStarted", running.RUN_STARTED);
                cmd.AddParam<DbString>("@RunDescription", running.RUN_DESCRIPTION);
                cmd.AddParam<DbString>("@RunEvidence", running.RUN_EVIDENCE);
                cmd.AddParam<DbDecimalWn>("@RunRate", running.RUN_RATE);
                cmd.AddParam<DbBoolWn>("@RunInvoiced", running.RUN_INVOICED);
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
        }

        /// <summary>
        /// Reads at most the first row and returns null when there is none, so callers must handle
        /// the case where no job is running.
        /// </summary>
        public RecordRunning RunningQuery()
        {
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.JobQuery)))
            {
                using (IDataReader reader = cmd.Select(false))
                {
                    return reader.Read() ? RecordFactory.MakeInstanceOfJob(reader) : null;
                }
            }
        }

        /// <summary>
        /// Takes no id, so the stored JobDelete text decides which rows are removed.
        /// </summary>
        public void RunningDelete()
        {
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.JobDelete)))
            {
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
        }

        /// <summary>
        /// Works like WorkItemVerify: the key is required only for updates, while order, created
        /// time and name are always required. It is static because it needs no database handle.
        /// </summary>
        private static void ProjectVerify(RecordProject project, bool checkRecordKey)
        {
            if (project == null) RaiseExceptionOnNullRecord("PROJECT IS NULL");
            if (checkRecordKey)
            {
                if (project.TSK_ID.IsNull) RaiseExceptionOnNullField("PROJECT.TSK_ID");
            }
            if (project.TSK_ORDER.IsNull) RaiseExceptionOnNullField("PROJECT.TSK_ORDER");
            if (project.TSK_CREATED.IsNull) RaiseExceptionOnNullField("PROJECT.TSK_CREATED");
            if (project.TSK_NAME.IsNull) RaiseExceptionOnNullField("PROJECT.TSK_NAME");
        }

        public ProjectAddModifyResult ProjectAdd(RecordProject project)
        {
            ProjectVerify(project, false);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.TaskAdd)))
            {
                cmd.AddParam<DbIntWn>("@TskParentId", project.TSK_PARENT_ID);
                cmd.AddParam<DbIntWn>("@TskOrder", project.TSK_ORDER);
                cmd.AddParam<DbString>("@TskName", project.TSK_NAME);
                cmd.AddParam<DbString>("@TskNickname", project.TSK_NICKNAME);
                // Example: a null TSK_NICKNAME binds a Base64 string read from the database, while
                // a set TSK_NICKNAME binds DbString.Null.
                cmd.AddParam<DbString>("@TskNicknameUq", (project.TSK_NICKNAME.IsNotNull ? DbString.Null : (DbString)GetNextUniqueString()));
                cmd.AddParam<DbString>("@TskDescription", project.TSK_DESCRIPTION);
                cmd.AddParam<DbTimeWn>("@TskCreated", project.TSK_CREATED);
                cmd.AddParam<DbInt>("@TskFavourite", project.TSK_FAVOURITE);
                cmd.AddParam<DbBool>("@TskHidden", project.TSK_HIDDEN);
                cmd.AddParam<DbBool>("@TskContainer", project.TSK_CONTAINER);
                cmd.AddParam<DbDecimalWn>("@TskRate", project.TSK_RATE);
                cmd.AddParam<DbBoolWn>("@TskInitInvoiced", project.TSK_INIT_INVOICED);
                // RunQuery returns the directive that failed, or null on success. The two
                // unique-constraint directives are matched by reference to the static fields, and
                // any other failed directive is thrown as unexpected.
                IDbaDirective crd = cmd.RunQuery(DbaDirectiveRecords.One, _qsDataDirectiveTaskDupName, _qsDataDirectiveTaskDupNickname);
                if (crd != null)
                {
                    if (crd == _qsDataDirectiveTaskDupName) return ProjectAddModifyResult.DuplicateName;
                    if (crd == _qsDataDirectiveTaskDupNickname) return ProjectAddModifyResult.DuplicateNickname;
                    throw ExceptionFactory.DatabaseLayer_UnexpectedFailedDirective();
                }
            }
            // Reached only when no directive failed, so the identity read here is the one from
            // this insert.
            project.TSK_ID = (DbIntWn)(_dbsDatabase.GetIdentity());
            return ProjectAddModifyResult.Ok;
        }

        public ProjectAddModifyResult ProjectUpdate(RecordProject project)
        {
            ProjectVerify(project, true);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.TaskUpdate)))
            {
                cmd.AddParam<DbIntWn>("@TskId", project.TSK_ID);
                cmd.AddParam<DbIntWn>("@TskParentId", project.TSK_PARENT_ID);
                cmd.AddParam<DbIntWn>("@TskOrder", project.TSK_ORDER);
                cmd.AddParam<DbString>("@TskName", project.TSK_NAME);
                cmd.AddParam<DbString>("@TskNickname", project.TSK_NICKNAME);
                cmd.AddParam<DbString>("@TskNicknameUq", (project.TSK_NICKNAME.IsNotNull ? DbString.Null : (DbString)GetNextUniqueString()));
                cmd.AddParam<DbString>("@TskDescription", project.TSK_DESCRIPTION);
                cmd.AddParam<DbInt>("@TskFavourite", project.TSK_FAVOURITE);
                cmd.AddParam<DbBool>("@TskHidden", project.TSK_HIDDEN);
                cmd.AddParam<DbBool>("@TskContainer", project.TSK_CONTAINER);
                cmd.AddParam<DbDecimalWn>("@TskRate", project.TSK_RATE);
                cmd.AddParam<DbBoolWn>("@TskInitInvoiced", project.TSK_INIT_INVOICED);
                IDbaDirective crd = cmd.RunQuery(DbaDirectiveRecords.One, _qsDataDirectiveTaskDupName, _qsDataDirectiveTaskDupNickname);
                if (crd != null)
                {
                    if (crd == _qsDataDirectiveTaskDupName) return ProjectAddModifyResult.DuplicateName;
                    if (crd == _qsDataDirectiveTaskDupNickname) return ProjectAddModifyResult.DuplicateNickname;
                    throw ExceptionFactory.DatabaseLayer_UnexpectedFailedDirective();
                }
            }
            return ProjectAddModifyResult.Ok;
        }

        /// <summary>
        /// A null id throws before any SQL runs.
        /// </summary>
        public void ProjectDelete(DbIntWn projectId)
        {
            if (projectId.IsNull) RaiseExceptionOnNullRecordId("TASK");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.TaskDelete)))
            {
                cmd.AddParam<DbIntWn>("@TskId", projectId);
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
        }

        /// <summary>
        /// Builds a single RecordProject from the reader, in the same way WorkItemQuery builds a
        /// work item.
        /// </summary>
        public RecordProject ProjectQuery(DbIntWn projectId)
        {
            if (projectId.IsNull) RaiseExceptionOnNullRecordId("TASK");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.TaskQuery)))
            {
                cmd.AddParam<DbIntWn>("@TskId", projectId);
                using (IDataReader reader = cmd.Select(true))
                {
                    return RecordFactory.MakeInstanceOfTask(reader);
                }
            }
        }

        /// <summary>
        /// Returns true when the scalar comes back non-null as DbIntWn, and false when it is null.
        /// </summary>
        public bool ProjectCheck(DbIntWn projectId)
        {
            if (projectId.IsNull) RaiseExceptionOnNullRecordId("TASK");
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.TaskCheck)))
            {
                cmd.AddParam<DbIntWn>("@TskId", projectId);
                return cmd.GetScalar<DbIntWn>().IsNotNull;
            }
        }

        /// <summary>
        /// Runs the callback on each row of the lazy ProjectEnumerate(), so the reader stays open
        /// while each callback runs.
        /// </summary>
        public void ProjectEnumerate(Action<RecordProject> projectEnumProc)
        {
            if (projectEnumProc == null) throw CheckPoint.ParameterIsNull("projectEnumProc");
            foreach (RecordProject project in ProjectEnumerate()) projectEnumProc(project);
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so existing entries are kept.
        /// </summary>
        public void ProjectEnumerate(IList<RecordProject> projectList)
        {
            if (projectList == null) throw CheckPoint.ParameterIsNull("projectList");
            foreach (RecordProject project in ProjectEnumerate()) projectList.Add(project);
        }

        /// <summary>
        /// Lazy over all tasks: the command runs on the first MoveNext, and the reader is disposed
        /// when enumeration ends or the enumerator is disposed.
        /// </summary>
        public IEnumerable<RecordProject> ProjectEnumerate()
        {
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.TaskEnumerate)))
            {
                using (IDataReader reader = cmd.Select(false))
                {
                    while (reader.Read()) yield return RecordFactory.MakeInstanceOfTask(reader);
                }
            }
        }

        /// <summary>
        /// Shortcut for the unordered form of the overload below.
        /// </summary>
        public IEnumerable<RecordProject> ProjectEnumerate(DbIntWn parentId)
        {
            return ProjectEnumerate(parentId, false);
        }
    
        public IEnumerable<RecordProject> ProjectEnumerate(DbIntWn parentId, bool ordered)
        {
            SqlQueryName sqlQueryName = (ordered ? SqlQueryName.TaskEnumerateOrdered : SqlQueryName.TaskEnumerateByParent);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(sqlQueryName)))
            {
                cmd.AddParam<DbIntWn>("@ParentId", parentId);
                using (IDataReader reader = cmd.Select(false))
                {
                    while (reader.Read()) yield return RecordFactory.MakeInstanceOfTask(reader);
                }
            }
        }

        public void ProjectEnumerate(IList<RecordProject> projectList, DbIntWn parentId)
        {
            ProjectEnumerate(projectList, parentId, false);
        }

        /// <summary>
        /// The list is checked before enumeration starts, and the lazy results are then appended.
        /// </summary>
        public void ProjectEnumerate(IList<RecordProject> projectList, DbIntWn parentId, bool ordered)
        {
            if (projectList == null) throw CheckPoint.ParameterIsNull("projectList");
            foreach (RecordProject project in ProjectEnumerate(parentId, ordered)) projectList.Add(project);
        }

        public int ProjectCount()
        {
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.TaskCount)))
            {
                return cmd.GetScalar<int>();
            }
        }

        /// <summary>
        /// Reads the single database info record.
        /// </summary>
        public RecordDatabase DatabaseQuery()
        {
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.DatabaseQuery)))
            {
                using (IDataReader reader = cmd.Select(true))
                {
                    return RecordFactory.MakeInstanceOfDatabase(reader);
                }
            }
        }

        /// <summary>
        /// Writes the SID, version and GUID fields as one record. The database argument must not be
        /// null, because its fields are read without a check.
        /// </summary>
        public void DatabaseUpdate(RecordDatabase database)
        {
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.DatabaseUpdate)))
            {
                cmd.AddParam<DbString>("@DbSid", database.DB_SID);
                cmd.AddParam<DbString>("@DbVersion", database.DB_VER);
                cmd.AddParam<DbString>("@DbGuid", database.DB_GUID);
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
        }

        /// <summary>
        /// Guards only against a null setting key.
        /// </summary>
        private void SettingVerify(DbString stIdent)
        {
            if (stIdent.IsNull) RaiseExceptionOnNullRecordId("SETTING");
        }

        public RecordSetting SettingQuery(DbString stIdent)
        {
            SettingVerify(stIdent);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.SettingQuery)))
            {
                cmd.AddParam<DbString>("@StIdent", stIdent);
                using (IDataReader reader = cmd.Select(false))
                {
                    return (reader.Read() ? RecordFactory.MakeInstanceOfSetting(reader) : null);
                }
            }
        }

        /// <summary>
        /// Runs two separate commands: SettingCheck first, then an update when the key exists or an
        /// insert when it does not. Each step verifies the key again.
        /// </summary>
        public void SettingAddOrUpdate(DbString stIdent, DbString stValue)
        {
            SettingVerify(stIdent);
            if (SettingCheck(stIdent))
                SettingUpdate(stIdent, stValue);
            else
                SettingAdd(stIdent, stValue);
        }

        /// <summary>
        /// Returns true when the scalar is non-null, and false when it comes back null.
        /// </summary>
        public bool SettingCheck(DbString stIdent)
        {
            SettingVerify(stIdent);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.SettingCheck)))
            {
                cmd.AddParam<DbString>("@StIdent", stIdent);
                return cmd.GetScalar<DbIntWn>().IsNotNull;
            }
        }

        /// <summary>
        /// Private and reached only through SettingAddOrUpdate, after SettingCheck has returned
        /// false.
        /// </summary>
        private void SettingAdd(DbString stIdent, DbString stValue)
        {
            SettingVerify(stIdent);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.SettingAdd)))
            {
                cmd.AddParam<DbString>("@StIdent", stIdent);
                cmd.AddParam<DbString>("@StValue", stValue);
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
        }

        private void SettingUpdate(DbString stIdent, DbString stValue)
        {
            SettingVerify(stIdent);
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand(LoadCommand(SqlQueryName.SettingUpdate)))
            {
                cmd.AddParam<DbString>("@StIdent", stIdent);
                cmd.AddParam<DbString>("@StValue", stValue);
                cmd.RunQuery(DbaDirectiveRecords.One);
            }
        }

        /// <summary>
        /// These helpers return void but always throw. Callers rely on that, though the compiler
        /// cannot tell, and carry straight on into code that assumes the checked value is present.
        /// </summary>
        private static void RaiseExceptionOnNullRecord(string tableName)
        {
            throw ExceptionFactory.DatabaseLayer_NullRecord(tableName);
        }

        private static void RaiseExceptionOnNullField(string fieldName)
        {
            throw ExceptionFactory.DatabaseLayer_NullField(fieldName);
        }

        private static void RaiseExceptionOnBusinessRule(string businessRule)
        {
            throw ExceptionFactory.DatabaseLayer_BusinessRule(businessRule);
        }

        private static void RaiseExceptionOnNullRecordId(string tableName)
        {
            throw ExceptionFactory.DatabaseLayer_NullRecordId(tableName);
        }

        internal static void RaiseExceptionOnStringInitExceedsMaxChars(string record, string field, int actualLength, int maxLength)
        {
            throw ExceptionFactory.StringInitExceedsMaxChars(record, field, actualLength, maxLength);
        }

        /// <summary>
        /// Loads the SQL text for a query name from resources through ResourceLoader, passing "sql"
        /// as the second argument. Every command text except the inline one in GetNextUniqueString
        /// starts here.
        /// </summary>
        private static string LoadCommand(SqlQueryName sqlQueryName)
        {
            return ResourceLoader.LoadString(sqlQueryName, "sql");
        }

        private string GetNextUniqueString()
        {
            using (IDbaCommand cmd = _dbsDatabase.CreateCommand("SELECT @@DBTS"))
            {
                using (IDataReader reader = cmd.Select(true))
                {
                    return Convert.ToBase64String((byte[])(reader.GetValue(0)));
                }
            }
        }

        /// <summary>
        /// Shared directives that ProjectAdd and ProjectUpdate match by reference against
        /// RunQuery's result. Their constraint names must match the unique indexes in the database.
        /// </summary>
        private static readonly IDbaDirective _qsDataDirectiveTaskDupName = DbaDirectiveUnique.ForConstraint("IX_NAME_UQ");
        private static readonly IDbaDirective _qsDataDirectiveTaskDupNickname = DbaDirectiveUnique.ForConstraint("IX_NICKNAME_UQ");

        /// <summary>
        /// The only instance state; it is set once by the constructor.
        /// </summary>
        private readonly IDbaDatabase _dbsDatabase;

        /// <summary>
        /// Fallback bounds for open-ended date filters in WorkItemAlignFilteringDates.
        /// </summary>
        private static readonly DbDateWn sqlMinQueryDate = (DbDateWn)new DateTime(1900, 1, 1);
        private static readonly DbDateWn sqlMaxQueryDate = (DbDateWn)new DateTime(2099, 12, 31);
    }
}
