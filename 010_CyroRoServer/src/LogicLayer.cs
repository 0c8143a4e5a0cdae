/*
 * Exposes the business rules for a time-tracking store whose data lives behind a SqlLayer: a tree
 * of projects, one job record that is either running or stopped, the work items that stopped jobs
 * turn into, one database record and stored settings. The six facet properties all return the same
 * object, so callers reach each area through its own interface, while the only state held here is
 * the sqlLayer reference. A typical operation checks its arguments, calls ThrowIfDisposed, reads
 * records, applies the rules, and writes inside a transaction committed only after every step
 * succeeded. It then reports each change to the NotificationCollector. Stopping a job writes the
 * elapsed span as a work item (subject to the short-job policy) and clears the start time but
 * keeps the job record, which StartPresent needs.
 */
namespace CyroRo.Server {
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Linq;
	using System.Security.Permissions;

	using Belsavo.Apps.Defs.UI;
	using CyroRo.Server.Recs;
	using Soldetix.Auriga.Bs.Core;
	using Soldetix.Auriga.Bs.Core.Collections;
	using Soldetix.Auriga.Bs.Core.Extensions;
	using Soldetix.Auriga.Bs.Tools;
	using Soldetix.Auriga.Bs.Tools.Collections;
	using Soldetix.Auriga.Db.Inter;
	using Soldetix.Auriga.Db.Types;

	/// <summary>
	/// Holds no cached data: every call reads the current records through sqlLayer, so two calls
	/// can see different results if the store changed in between.
	/// </summary>
	sealed class LogicLayer: DisposableOfManaged, ILogicLayer, ILogicLayerDatabase, ILogicLayerRunning, ILogicLayerProject, ILogicLayerWorkItem, ILogicLayerSettings {
		/// <summary>
		/// Set once by MakeInstance and cleared by DisposeManaged; operations guard against use
		/// after that with ThrowIfDisposed.
		/// </summary>
		SqlLayer sqlLayer;

		public bool DbEncrypted {
			get { return sqlLayer.Encrypted; }
		}

		public ILogicLayerDatabase Database {
			get { return this; }
		}

		public ILogicLayerRunning Running {
			get { return this; }
		}

		public ILogicLayerProject Project {
			get { return this; }
		}

		public ILogicLayerWorkItem WorkItem {
			get { return this; }
		}

		public ILogicLayerSettings Settings {
			get { return this; }
		}

		/// <summary>
		/// Private, so MakeInstance, which rejects a null layer, is the only way to build an
		/// instance.
		/// </summary>
		LogicLayer(SqlLayer sqlLayer) {
			this.sqlLayer = sqlLayer;
		}

		internal static LogicLayer MakeInstance(SqlLayer sqlLayer) {
			if(sqlLayer == null)
				throw CheckPoint.ParameterIsNull("sqlLayer");
			return new LogicLayer(sqlLayer);
		}

		/// <summary>
		/// Only drops the reference; the sql layer itself is not disposed here, so whoever created
		/// it still owns it.
		/// </summary>
		protected override void DisposeManaged() {
			sqlLayer = null;
			base.DisposeManaged();
		}

		#region Реализация ILogicLayerDatabase

		IDtoDatabase ILogicLayerDatabase.Get() {
			ThrowIfDisposed();
			return RecordWrapper.Wrap(sqlLayer.DatabaseQuery());
		}

		void ILogicLayerDatabase.SetSid(NotificationCollector nCollector, string databaseSid) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");

			ThrowIfDisposed();
			// The SID is normalised before the emptiness test, so input that normalises to an
			// empty string is rejected just like an empty one.
			databaseSid = databaseSid.Norm();
			if(databaseSid == string.Empty)
				throw ExceptionBusiness.Logic_DbSid_Empty();

			// Read-modify-write of the single database record; the notification carries the
			// updated record, not the old one.
			Recs.RecordDatabase database = sqlLayer.DatabaseQuery();
			database.DB_SID = (DbString)databaseSid;
			sqlLayer.DatabaseUpdate(database);
			nCollector.OpDatabaseChanged(RecordWrapper.Wrap(database));
		}

		#endregion

		#region Реализация ILogicLayerRunning

		IDtoRunning ILogicLayerRunning.Get() {
			ThrowIfDisposed();
			return GetRunning();
		}

		/// <summary>
		/// Cancelling discards the elapsed time: unlike a stop, no work item is created, and when
		/// nothing is running the call does nothing and sends no notification.
		/// </summary>
		void ILogicLayerRunning.Cancel(NotificationCollector nCollector, bool immediate) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");

			ThrowIfDisposed();
			Recs.RecordRunning runRecord = sqlLayer.RunningQuery();
			if(!runRecord.IsRunning()) {
				return;
			}

			// Clears the start time but keeps the job record, so StartPresent can later resume the
			// same project.
			CancelJobInternal(runRecord);
			// With immediate set the job is still cancelled, only the notification is left out.
			if(immediate)
				return;

			nCollector.OpJobStopped(RecordWrapper.Wrap(runRecord), false);
		}

		/// <summary>
		/// Stops any running job and starts a new one for stParams.ProjectId at the same instant,
		/// so no time falls between them.
		/// </summary>
		void ILogicLayerRunning.Start(NotificationCollector nCollector, StartTaskParams stParams, RxTask rxTask) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(stParams == null)
				throw CheckPoint.ParameterIsNull("stParams");
			if(rxTask == null)
				throw CheckPoint.ParameterIsNull("rxTask");

			if(stParams.ProjectId.IsNull) throw CheckPoint.ParameterDataTypeIsNull("ProjectId");

			ThrowIfDisposed();

			// A container project cannot carry a job; this throws before anything is written.
			VerifyProjectIsNotContainer(stParams.ProjectId, VerifyTaskIsNotContainerMode.StartJob);

			// Serves both as the stop time of the current job and the start time of the new one.
			DbTimeWn timeJobStopped = DbTimeWn.Now;
			// Continuous start applies only when no job is running: the new job is backdated to
			// the end of the latest work item. Example: last item finished 10:00, now 10:20, so
			// outGapLength is 20 minutes and the new job starts at 10:00. A finish time later than
			// now is refused, since the gap would be negative.
			if(!sqlLayer.RunningQuery().IsRunning() && stParams.Continuously) {
				DbTimeWn timeLastFinished = sqlLayer.WorkItemQueryLastFinishedTime();
				if(timeLastFinished.IsNull)
					throw ExceptionBusiness.Logic_CannotStartCont_NoWorkItem();

				if(timeLastFinished > timeJobStopped)
					throw ExceptionBusiness.Logic_CannotStartCont_LaterThenNow(timeLastFinished);

				rxTask.outGapLength = timeJobStopped - timeLastFinished;
				timeJobStopped = timeLastFinished;
			}

			DbIntWn idProjectStopped;
			// Stop and start share one transaction, so a failure while starting does not leave the
			// stopped job's work item committed on its own.
			using(IDbaTransaction dbTransaction = sqlLayer.OpenTransaction()) {
				StopJobInternal(timeJobStopped, rxTask, out idProjectStopped);
				StartJobInternal(stParams.ProjectId, stParams.Description, timeJobStopped, stParams.Evidence, stParams.Rate, stParams.Invoiced);
				dbTransaction.Commit();
			}

			// Оповещаем
			IDtoRunning running = GetRunning();
			if(idProjectStopped.IsNotNull) {
				nCollector.OpJobStopped(running, true);
			}
			nCollector.OpJobStarted(running);

			// OutAddedTask is filled by StopJobInternal only when the short-job policy let the
			// work item be written.
			if(rxTask.OutAddedTask != null)
				nCollector.OpWorkItemAdded(rxTask.OutAddedTask);
		}

		/// <summary>
		/// Resumes the stopped job record for its own project, starting now with the given
		/// description, no evidence, and the project's default rate and invoiced flag. It requires
		/// a job record that exists and is not running, which is what a stop or cancel leaves
		/// behind.
		/// </summary>
		void ILogicLayerRunning.StartPresent(NotificationCollector nCollector, DbString jobDescription) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");

			ThrowIfDisposed();

			// Проверки...
			Recs.RecordRunning recordJob = sqlLayer.RunningQuery();
			if(recordJob.ProjectId().IsNull)
				throw ExceptionFactory.LogicLayer_NoJobRecord("ILogicLayerJob.StartPresent");
			if(recordJob.IsRunning())
				throw ExceptionFactory.LogicLayer_JobAlreadyRunning("ILogicLayerJob.StartPresent");

			VerifyProjectIsNotContainer(recordJob.ProjectId(), VerifyTaskIsNotContainerMode.StartJob);

			Recs.RecordProject recordProj = sqlLayer.ProjectQuery(recordJob.ProjectId());

			StartJobInternal(recordJob.ProjectId(), jobDescription, DbTimeWn.Now, DbString.Null, recordProj.TSK_RATE, recordProj.TSK_INIT_INVOICED);
			nCollector.OpJobStarted(RecordWrapper.Wrap(sqlLayer.RunningQuery()));
		}

		/// <summary>
		/// Stops the running job at the current time without opening a transaction; with nothing
		/// running, no notification is sent.
		/// </summary>
		void ILogicLayerRunning.StopPresent(NotificationCollector nCollector, RxTask rxTask) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(rxTask == null)
				throw CheckPoint.ParameterIsNull("rxTask");

			ThrowIfDisposed();

			DbIntWn idProjectStopped;
			StopJobInternal(DbTimeWn.Now, rxTask, out idProjectStopped);
			if(idProjectStopped.IsNotNull)
				nCollector.OpJobStopped(GetRunning(), false);
			if(rxTask.OutAddedTask != null)
				nCollector.OpWorkItemAdded(rxTask.OutAddedTask);
		}
		#endregion

		#region Реализация ILogicLayerProject

		IDtoProject ILogicLayerProject.Get(DbIntWn taskId) {
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();
			return RecordWrapper.Wrap(sqlLayer.ProjectQuery(taskId));
		}

		/// <summary>
		/// ProjectEnumerate is called now, but wrapping into DTOs is deferred until the caller
		/// iterates the result.
		/// </summary>
		IEnumerable<IDtoProject> ILogicLayerProject.GetAll() {
			ThrowIfDisposed();
			return sqlLayer.ProjectEnumerate().Select<Recs.RecordProject, IDtoProject>(RecordWrapper.Wrap);
		}

		/// <summary>
		/// Unlike GetAll, wraps every child immediately and returns a frozen list, so iteration
		/// does not go back to the store.
		/// </summary>
		IFrozenCollection<IDtoProject> ILogicLayerProject.GetByParent(DbIntWn parentId) {
			ThrowIfDisposed();
			List<IDtoProject> projects = new List<IDtoProject>();
			foreach(Recs.RecordProject recordProject in sqlLayer.ProjectEnumerate(parentId)) {
				projects.Add(RecordWrapper.Wrap(recordProject));
			}
			return FrozenCollection.MakeInstance(projects);
		}

		/// <summary>
		/// Moves a project under a new parent (a null parent is accepted and reaches no ancestor
		/// check), appends it after the new siblings and makes it and its subtree hidden when the
		/// new parent is hidden.
		/// </summary>
		void ILogicLayerProject.ChangeParent(NotificationCollector nCollector, DbIntWn taskId, DbIntWn parentId) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();

			// Проверка зацикливания иерархии
			if(taskId == parentId)
				throw ExceptionFactory.LogicLayer_ReparentSelf(taskId);
			// Moving to the parent the project already has is rejected, not treated as a no-op.
			if(sqlLayer.ProjectQuery(taskId).TSK_PARENT_ID == parentId)
				throw ExceptionFactory.LogicLayer_ReparentSame(taskId);
			// Arguments are passed as (task, new parent): it returns true when the task is an
			// ancestor of the new parent. Example: A contains B, which contains C; moving A under
			// C walks C, B and finds A as B's parent, so the move is refused.
			if(IsSelfOrParentTask(taskId, parentId))
				throw ExceptionFactory.LogicLayer_ReparentChild(taskId, parentId);

			Recs.RecordProject taskRecord = sqlLayer.ProjectQuery(taskId);

			// Находим следующий номер и переносим
			DbIntWn taskOrder = GetNextTaskOrder(parentId);
			taskRecord.TSK_PARENT_ID = parentId;
			taskRecord.TSK_ORDER = taskOrder;
			// При переносе в скрытый родительский - станет тоже скрытым.
			bool needProsagateHidden = false;
			// Hidden state spreads only one way: a visible project moved under a hidden parent
			// becomes hidden, but a hidden one moved under a visible parent stays hidden.
			if(!taskRecord.TSK_HIDDEN.ValueNative && parentId.IsNotNull) {
				Recs.RecordProject tskParRec = sqlLayer.ProjectQuery(parentId);
				if(tskParRec.TSK_HIDDEN.ValueNative) {
					taskRecord.TSK_HIDDEN = true;
					needProsagateHidden = true;
				}
			}
			// Duplicate name or nickname reported by the store for the moved record becomes the
			// reparent-specific exception.
			UpdateTaskSqlWithEx(taskRecord, ExceptionBusiness.Logic_DuplicateTaskNameReparent, ExceptionBusiness.Logic_DuplicateTaskNicknameReparent);

			// Распространяем, если нужно
			if(needProsagateHidden) {
				// The root was already written above, so only descendants are updated; they pass
				// no exception providers, so a duplicate here raises the generic
				// unexpected-duplicate exception.
				foreach(DbIntWn taskFId in LoadTaskFamily(taskId, LoadTaskFamilyHint.WithoutRoot)) {
					Recs.RecordProject taskFRec = sqlLayer.ProjectQuery(taskFId);
					taskFRec.TSK_HIDDEN = true;
					UpdateTaskSqlWithEx(taskFRec);
				}
			}

			nCollector.OpTaskReparent(RecordWrapper.Wrap(taskRecord), needProsagateHidden);
		}

		/// <summary>
		/// Inserts one project with the caller's order value as given (no next-order lookup),
		/// inheriting the hidden flag from the parent, or visible at the root.
		/// </summary>
		void ILogicLayerProject.Create(NotificationCollector nCollector, DbIntWn parentTaskId, DbString taskName, DbString taskNickname, DbIntWn taskOrder, DbString taskDescription, DbBool isContainer, ProjectFavourite favourite, DbDecimalWn rate, DbBoolWn initInvoiced) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");

			ThrowIfDisposed();

			if(parentTaskId.IsNotNull && !(sqlLayer.ProjectCheck(parentTaskId)))
				throw ExceptionFactory.LogicLayer_ParentTaskNotFound(parentTaskId);
			// Pinned or favourite projects cannot be containers; the same rule is enforced again
			// in UpdateTask.
			if(isContainer.ValueNative && favourite != ProjectFavourite.Regular)
				throw ExceptionBusiness.Logic_PinnedAndFavCannotBeContainers();

			Recs.RecordProject parentRec = parentTaskId.IsNotNull ? sqlLayer.ProjectQuery(parentTaskId) : null;

			Recs.RecordProject taskRec = new Recs.RecordProject();
			taskRec.TSK_CREATED = DbTimeWn.Now;
			taskRec.TSK_NAME = taskName;
			taskRec.TSK_NICKNAME = taskNickname;
			taskRec.TSK_PARENT_ID = parentTaskId;
			taskRec.TSK_DESCRIPTION = taskDescription;
			taskRec.TSK_CONTAINER = isContainer;
			taskRec.TSK_FAVOURITE = (int)favourite;
			taskRec.TSK_HIDDEN = parentRec == null ? DbBool.False : parentRec.TSK_HIDDEN;
			taskRec.TSK_ORDER = taskOrder;
			taskRec.TSK_RATE = rate;
			taskRec.TSK_INIT_INVOICED = initInvoiced;

			// The store reports duplicates as a result value; any other result is taken as success
			// and the record is announced.
			switch(sqlLayer.ProjectAdd(taskRec)) {
				case ProjectAddModifyResult.DuplicateName:
					throw ExceptionBusiness.Logic_DuplicateTaskNameCreate(taskName.ValueNative);
				case ProjectAddModifyResult.DuplicateNickname:
					throw ExceptionBusiness.Logic_DuplicateTaskNicknameCreate(taskNickname.ValueNative);
			}

			nCollector.OpTaskAdded(RecordWrapper.Wrap(taskRec));
		}

		/// <summary>
		/// Replaces every editable field through UpdateTask; passing ratePolicy lets the call
		/// rewrite work-item rates even when no project field changed.
		/// </summary>
		void ILogicLayerProject.Update(NotificationCollector nCollector, DbIntWn taskId, DbString taskName, DbString taskNickname, DbString taskDescription, DbBool isContainer, ProjectFavourite favourite, DbBool isHidden, DbDecimalWn rate, PolicyChangeProjectRate ratePolicy, DbBoolWn initInvoiced) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();
			if(isContainer.ValueNative && favourite != ProjectFavourite.Regular)
				throw ExceptionBusiness.Logic_PinnedAndFavCannotBeContainers();

			// The delegate captures the parameters and is applied by UpdateTask to a clone, so the
			// original record stays available for comparison.
			UpdateTask(nCollector, taskId, delegate(Recs.RecordProject taskRecord) {
				taskRecord.TSK_NAME = taskName;
				taskRecord.TSK_NICKNAME = taskNickname;
				taskRecord.TSK_DESCRIPTION = taskDescription;
				taskRecord.TSK_CONTAINER = isContainer;
				taskRecord.TSK_FAVOURITE = (int)favourite;
				taskRecord.TSK_HIDDEN = isHidden;
				taskRecord.TSK_RATE = rate;
				taskRecord.TSK_INIT_INVOICED = initInvoiced;
			}, ratePolicy);
		}

		void ILogicLayerProject.SetPinnedFavFlag(NotificationCollector nCollector, DbIntWn taskId, ProjectFavourite favourite) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();

			// Uses the default ProjectOnly policy, so setting the value the project already has
			// returns early without writing or notifying.
			UpdateTask(nCollector, taskId, delegate(Recs.RecordProject taskRecord) {
				taskRecord.TSK_FAVOURITE = (int)favourite;
			});
		}

		void ILogicLayerProject.SetContainerFlag(NotificationCollector nCollector, DbIntWn taskId, DbBool fContainer) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();

			UpdateTask(nCollector, taskId, delegate(Recs.RecordProject taskRecord) {
				taskRecord.TSK_CONTAINER = fContainer;
			});
		}

		void ILogicLayerProject.SetHiddenFlag(NotificationCollector nCollector, DbIntWn taskId, DbBool fHidden) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();

			UpdateTask(nCollector, taskId, delegate(Recs.RecordProject taskRecord) {
				taskRecord.TSK_HIDDEN = fHidden;
			});
		}

		void ILogicLayerProject.Rename(NotificationCollector nCollector, DbIntWn taskId, DbString taskName) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");
			if(taskName.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskName");

			ThrowIfDisposed();

			UpdateTask(nCollector, taskId, delegate(Recs.RecordProject taskRecord) {
				taskRecord.TSK_NAME = taskName;
			});
		}

		/// <summary>
		/// Deletes a project with its whole subtree and all their work items in one transaction,
		/// refusing while the job runs on any project in that subtree.
		/// </summary>
		void ILogicLayerProject.Delete(NotificationCollector nCollector, DbIntWn taskId) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();

			// Reverse breadth-first order puts the deepest descendants first and the root last, so
			// children are removed before their parents.
			IFrozenCollection<DbIntWn> taskFamily = LoadTaskFamily(taskId, LoadTaskFamilyHint.ReverseOrder);

			// Проверка не удаляется ли задача под выполнением
			Recs.RecordRunning jobRecord = sqlLayer.RunningQuery();
			bool deleteJob = false;
			// A stopped job record pointing into the subtree is deleted with it, since it would
			// otherwise reference a missing project.
			if(jobRecord.ProjectId().IsNotNull && taskFamily.Contains(jobRecord.ProjectId())) {
				if(jobRecord.IsRunning()) {
					throw ExceptionBusiness.Logic_CannotDeleteTaskWhileRunning();
				}
				deleteJob = true;
			}

			using(IDbaTransaction dbTransaction = sqlLayer.OpenTransaction()) {
				if(deleteJob) {
					sqlLayer.RunningDelete();
				}

				// Each project's work items are removed before the project itself.
				foreach(DbIntWn taskFId in taskFamily) {
					sqlLayer.WorkItemDeleteByTask(taskFId);
					sqlLayer.ProjectDelete(taskFId);
				}

				dbTransaction.Commit();
			}

			if(deleteJob)
				nCollector.OpJobDeleted();

			nCollector.OpTaskDeleted(taskId, taskFamily);
		}

		/// <summary>
		/// Sorts the children of sortRootId, and with the recursive flag every level below it, by
		/// turning recursion into a breadth-first queue inside a single transaction.
		/// </summary>
		void ILogicLayerProject.Sort(NotificationCollector nCollector, DbIntWn sortRootId, ProjectSortOrder sortOrder) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");

			ThrowIfDisposed();
			CheckTaskSortOrder(sortOrder);

			// Раскрутим рекурсию в цикл и запишем через стейт-очередь
			Queue<DbIntWn> sortStateQueue = new Queue<DbIntWn>();
			sortStateQueue.Enqueue(sortRootId);
			bool anyTaskSorted = false;
			TaskSorter comparer = new TaskSorter(sortOrder);
			bool recursive = (sortOrder & ProjectSortOrder.RecursiveYes) == ProjectSortOrder.RecursiveYes;
			using(IDbaTransaction dbTransaction = sqlLayer.OpenTransaction()) {
				while(sortStateQueue.Count > 0) {
					DbIntWn parentId = sortStateQueue.Dequeue();
					// SortTaskInt enqueues the children of parentId when recursive, so the loop
					// ends once the deepest level has been processed.
					anyTaskSorted |= SortTaskInt(parentId, sortStateQueue, comparer, recursive);
				}
				dbTransaction.Commit();
			}

			// The notification is sent only if at least one level actually had to be reordered.
			if(anyTaskSorted)
				nCollector.OpTaskSorted(sortRootId, recursive);
		}

		/// <summary>
		/// Copies the subtree under sourceTaskId into targetTaskId. With the Root policy the source
		/// project itself is copied first under the name in strValue; with the other policies only
		/// its children become top-level copies, with name clashes against the target's children
		/// resolved or skipped.
		/// </summary>
		void ILogicLayerProject.PasteStructure(NotificationCollector nCollector, DbIntWn sourceTaskId, DbIntWn targetTaskId, PolicyPasteStructure policy, string strValue) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(sourceTaskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("sourceTaskId");
			// A value is required exactly when the policy uses one (the root's new name or the
			// rename suffix), and must be absent otherwise.
			if((policy == PolicyPasteStructure.SubSkip) ^ String.IsNullOrEmpty(strValue))
				throw CheckPoint.ParameterIsOutOfRange("strValue", "Invalid for policy");

			ThrowIfDisposed();

			TreeCollection<Recs.RecordProject> newTaskStructure = new TreeCollection<Recs.RecordProject>();
			// The tree collection acts as the root node; for the Root policy the source record is
			// added as its single child, and ReadTaskStructure then fills the children below that
			// node.
			ITreeNode<Recs.RecordProject> rootNode = newTaskStructure;
			if(policy == PolicyPasteStructure.Root) {
				Recs.RecordProject taskRec = sqlLayer.ProjectQuery(sourceTaskId);
				taskRec.TSK_NAME = strValue;
				rootNode = rootNode.Add(taskRec);
			}
			ReadTaskStructure(rootNode, sourceTaskId);

			bool asHidden = false;
			// Copies take the target's hidden flag, so pasting under a hidden project keeps the
			// hidden-subtree rule; pasting at the root gives visible copies.
			if(targetTaskId.IsNotNull)
				asHidden = sqlLayer.ProjectQuery(targetTaskId).TSK_HIDDEN.ValueNative;

			using(IDbaTransaction dbTransaction = sqlLayer.OpenTransaction()) {
				PasteTaskStructure(targetTaskId, newTaskStructure, asHidden, true, policy, strValue);
				dbTransaction.Commit();
			}

			nCollector.OpTaskStructurePaste(targetTaskId);
		}
		#endregion

		#region Реализация ILogicLayerWorkItem

		/// <summary>
		/// Streams matching work items to the callback one by one as the store reads them, passing
		/// the project, period and invoiced filters through unchanged.
		/// </summary>
		void ILogicLayerWorkItem.EnumerateAll(DbIntWn projectId, DbDateWn periodBegin, DbDateWn periodEnd, FilterByInvoiced filterByInvoiced, Action<IDtoTask> enumerateProc) {
			ThrowIfDisposed();

			if(enumerateProc == null)
				throw CheckPoint.ParameterIsNull("enumerateProc");

			sqlLayer.WorkItemEnumerateAll(delegate(Recs.RecordTask workitem) {
				enumerateProc(RecordWrapper.Wrap(workitem));
			}, projectId, periodBegin, periodEnd, filterByInvoiced);

		}

		IEnumerable<IDtoTask> ILogicLayerWorkItem.EnumerateByTask(DbIntWn taskId) {
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();

			return sqlLayer.WorkItemEnumerateByTask(taskId).Select<Recs.RecordTask, IDtoTask>(RecordWrapper.Wrap);
		}

		bool ILogicLayerWorkItem.AnyForTask(DbIntWn taskId) {
			if(taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();

			return sqlLayer.WorkItemExistsInTask(taskId);
		}

		IDtoTask ILogicLayerWorkItem.Get(DbIntWn workItemId) {
			if(workItemId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("workItemId");

			ThrowIfDisposed();

			return RecordWrapper.Wrap(sqlLayer.WorkItemQuery(workItemId));
		}

		/// <summary>
		/// Same as Create but discards the new id.
		/// </summary>
		void ILogicLayerWorkItem.CreateVoid(NotificationCollector nCollector, DbIntWn taskId, DbTimeWn startedOn, DbTimeWn finishedOn, DbString description, DbDecimalWn rate, DbBoolWn invoiced, DbString evidence) {
			((ILogicLayerWorkItem)this).Create(nCollector, taskId, startedOn, finishedOn, description, rate, invoiced, evidence);
		}

		/// <summary>
		/// A null taskId skips the container check, since VerifyProjectIsNotContainer returns early
		/// on null.
		/// </summary>
		DbIntWn ILogicLayerWorkItem.Create(NotificationCollector nCollector, DbIntWn taskId, DbTimeWn startedOn, DbTimeWn finishedOn, DbString description, DbDecimalWn rate, DbBoolWn invoiced, DbString evidence) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");

			ThrowIfDisposed();

			VerifyProjectIsNotContainer(taskId, VerifyTaskIsNotContainerMode.AddWorkItem);

			Recs.RecordTask taskRecord = new Recs.RecordTask {
				ACT_PRJ_ID = taskId, ACT_STARTED = startedOn, ACT_FINISHED = finishedOn,
				ACT_DESCRIPTION = description, ACT_INVOICED = invoiced, ACT_RATE = rate,
				ACT_EVIDENCE = evidence,
			};
			sqlLayer.WorkItemAdd(taskRecord);

			nCollector.OpWorkItemAdded(RecordWrapper.Wrap(taskRecord));

			// Read back after WorkItemAdd, so the returned id is whatever the add wrote into the
			// record.
			return taskRecord.ACT_ID;
		}

		void ILogicLayerWorkItem.Delete(NotificationCollector nCollector, DbIntWn workItemId) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(workItemId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("workItemId");

			ThrowIfDisposed();
			// The record is read before deletion so the notification can carry the deleted item's
			// data.
			IDtoTask wiLogic = RecordWrapper.Wrap(sqlLayer.WorkItemQuery(workItemId));
			sqlLayer.WorkItemDelete(workItemId);

			nCollector.OpWorkItemDeleted(wiLogic);
		}

		void ILogicLayerWorkItem.Delete(NotificationCollector nCollector, DbIntWn[] workItemIds) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(workItemIds == null)
				throw CheckPoint.ParameterDataTypeIsNull("workItemIds");

			ThrowIfDisposed();
			// All deletions share one transaction; an empty array still commits and still sends
			// the notification.
			using(IDbaTransaction dbTransaction = sqlLayer.OpenTransaction()) {
				foreach(DbIntWn workItemId in workItemIds) {
					sqlLayer.WorkItemDelete(workItemId);
				}
				dbTransaction.Commit();
			}

			nCollector.OpWorkItemsDeleted(workItemIds);
		}

		void ILogicLayerWorkItem.Update(NotificationCollector nCollector, DbIntWn workItemId, DbIntWn taskId, DbTimeWn startedOn, DbTimeWn finishedOn, string description, DbDecimalWn rate, DbBoolWn invoiced, DbString evidence) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(workItemId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("workItemId");

			ThrowIfDisposed();
			VerifyProjectIsNotContainer(taskId, VerifyTaskIsNotContainerMode.UpdateWorkItem);

			// The previous state is captured before the write so the notification can show both
			// versions.
			IDtoTask wiOld = ((ILogicLayerWorkItem)this).Get(workItemId);
			// A fresh record replaces every field, so values left null by the caller are written
			// as null.
			Recs.RecordTask taskRecord = new Recs.RecordTask {
				ACT_ID = workItemId, ACT_PRJ_ID = taskId, ACT_STARTED = startedOn, ACT_FINISHED = finishedOn,
				ACT_DESCRIPTION = description, ACT_RATE = rate, ACT_INVOICED = invoiced,
				ACT_EVIDENCE = evidence,
			};
			sqlLayer.WorkItemUpdate(taskRecord);

			nCollector.OpWorkItemUpdated(RecordWrapper.Wrap(taskRecord), wiOld);
		}

		/// <summary>
		/// Applies only the fields selected in flags to every listed work item in one transaction;
		/// the items are re-read from the store, so only their Id is taken from the DTOs.
		/// </summary>
		void ILogicLayerWorkItem.UpdateMany(NotificationCollector nCollector, IEnumerable<IDtoTask> enumWorkItems, ModifyWorkItemsFlags flags, DbIntWn taskId, DbString description, DbDecimalWn rate, DbBoolWn invoiced, DbString evidence) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");
			if(enumWorkItems == null)
				throw CheckPoint.ParameterDataTypeIsNull("enumWorkItems");

			if((flags & ModifyWorkItemsFlags.Task) == ModifyWorkItemsFlags.Task && taskId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("taskId");

			ThrowIfDisposed();
			// Checked after the argument checks, so an empty flag set still validates its input
			// but writes and notifies nothing.
			if(flags == ModifyWorkItemsFlags.None)
				return;

			// The container check runs whenever a task id is supplied, even if the Task flag is
			// not set.
			if(taskId.IsNotNull)
				VerifyProjectIsNotContainer(taskId, VerifyTaskIsNotContainerMode.UpdateManyWorkItem);

			using(IDbaTransaction dbTransaction = sqlLayer.OpenTransaction()) {
				Dictionary<DbIntWn, DbDecimalWn> mapProject = new Dictionary<DbIntWn, DbDecimalWn>();

				foreach(IDtoTask wiOld in enumWorkItems) {
					Recs.RecordTask taskRecord = sqlLayer.WorkItemQuery(wiOld.Id);
					if((flags & ModifyWorkItemsFlags.Task) == ModifyWorkItemsFlags.Task) {
						taskRecord.ACT_PRJ_ID = taskId;
					}
					if((flags & ModifyWorkItemsFlags.Description) == ModifyWorkItemsFlags.Description) {
						taskRecord.ACT_DESCRIPTION = description;
					}
					if((flags & ModifyWorkItemsFlags.Invoiced) == ModifyWorkItemsFlags.Invoiced) {
						taskRecord.ACT_INVOICED = invoiced;
					}
					if((flags & ModifyWorkItemsFlags.Evidence) == ModifyWorkItemsFlags.Evidence) {
						taskRecord.ACT_EVIDENCE = evidence;
					}
					// RateSpecific wins over RateDefault when both bits are set.
					if((flags & ModifyWorkItemsFlags.RateSpecific) == ModifyWorkItemsFlags.RateSpecific) {
						// Ставка из формы диалога
						taskRecord.ACT_RATE = rate;
					}
					else if((flags & ModifyWorkItemsFlags.RateDefault) == ModifyWorkItemsFlags.RateDefault) {
						// Ставка задачи
						if(!mapProject.ContainsKey(taskRecord.ACT_PRJ_ID)) {
							Recs.RecordProject taskRec = sqlLayer.ProjectQuery(taskRecord.ACT_PRJ_ID);
							mapProject.Add(taskRecord.ACT_PRJ_ID, taskRec.TSK_RATE);
						}
						taskRecord.ACT_RATE = mapProject[taskRecord.ACT_PRJ_ID];
					}

					sqlLayer.WorkItemUpdate(taskRecord);
				}

				dbTransaction.Commit();
			}

			nCollector.OpWorkItemUpdateMany();
		}

		DbTimeWn ILogicLayerWorkItem.GetLastFinishedTime() {
			ThrowIfDisposed();
			return sqlLayer.WorkItemQueryLastFinishedTime();
		}

		IDtoTask ILogicLayerWorkItem.GetLast() {
			ThrowIfDisposed();
			return RecordWrapper.Wrap(GetLastWorkItem());
		}

		/// <summary>
		/// Returns null when no work item has a finish time; otherwise looks the item up by the
		/// latest finish time.
		/// </summary>
		Recs.RecordTask GetLastWorkItem() {
			DbTimeWn lastFinished = sqlLayer.WorkItemQueryLastFinishedTime();
			if(!lastFinished.IsNotNull)
				return null;
			return sqlLayer.WorkItemQueryByFinishedTime(lastFinished);
		}

		/// <summary>
		/// Turns the latest finished work item back into a running job that starts at the item's
		/// original start, and returns the time since the item finished. Example: item finished at
		/// 14:00 and restarted at 14:15 returns 15 minutes, which the running job now covers.
		/// </summary>
		TimeSpan ILogicLayerWorkItem.Restart(NotificationCollector nCollector, DbIntWn rsWorkItemId) {
			if(nCollector == null)
				throw CheckPoint.ParameterIsNull("nCollector");

			if(rsWorkItemId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("rsWorkItemId");

			ThrowIfDisposed();

			if(sqlLayer.RunningQuery().IsRunning())
				throw ExceptionBusiness.Logic_CannotRestartWi_JobRunning();

			Recs.RecordTask wiLastRec = GetLastWorkItem();
			if(wiLastRec == null)
				throw ExceptionFactory.LogicLayer_NoLastWorkItem();

			Recs.RecordTask wiRec = sqlLayer.WorkItemQuery(rsWorkItemId); // Проверим что не потеряли запись.

			// Only the latest finished item can be restarted; the error reports both finish times.
			if(rsWorkItemId != wiLastRec.ACT_ID)
				throw ExceptionBusiness.Logic_CannotRestartWi_NoLast(wiRec.ACT_FINISHED, wiLastRec.ACT_FINISHED);

			// Deleting the item and starting the job share a transaction, so the time span cannot
			// be lost or counted twice.
			using(IDbaTransaction dbTransaction = sqlLayer.OpenTransaction()) {
				sqlLayer.WorkItemDelete(rsWorkItemId);
				StartJobInternal(wiRec.ACT_PRJ_ID, wiRec.ACT_DESCRIPTION, wiRec.ACT_STARTED, wiRec.ACT_EVIDENCE, wiRec.ACT_RATE, wiRec.ACT_INVOICED);
				dbTransaction.Commit();
			}

			nCollector.OpWorkItemDeleted(RecordWrapper.Wrap(wiRec));
			nCollector.OpJobStarted(GetRunning());

			return (DbTimeWn)DateTime.Now - wiRec.ACT_FINISHED;
		}
		#endregion

		#region Реализация ILogicLayerSettings

		/// <summary>
		/// Reads the single application-settings entry; returns DbString.Null when it was never
		/// saved.
		/// </summary>
		DbString ILogicLayerSettings.GetConfiguration() {
			return SettingsGet(SettingIds.AppSettings);
		}

		void ILogicLayerSettings.SaveConfiguration(string configStr) {
			SettingsSave(SettingIds.AppSettings, (DbString)configStr);
		}

		#endregion

		#region Реализация конкретных операций Task

		/// <summary>
		/// Applies modifierAction to a clone of the stored project, works out which fields changed,
		/// enforces the editing rules and writes the project, hidden propagation, job removal and
		/// work-item rate changes in one transaction before notifying.
		/// </summary>
		void UpdateTask(NotificationCollector nCollector, DbIntWn taskId, Action<Recs.RecordProject> modifierAction, PolicyChangeProjectRate ratePolicy = PolicyChangeProjectRate.ProjectOnly) {
			// Получаем данные и сначала сохраняем исходное состояние
			Recs.RecordProject oldTaskRecord = sqlLayer.ProjectQuery(taskId);
			Recs.RecordProject newTaskRecord = RecordWrapper.Clone(oldTaskRecord);
			modifierAction(newTaskRecord);
			TaskChangedFields fields = CompareTaskRecords(oldTaskRecord, newTaskRecord);
			// Nothing changed and no rate rewrite requested means no write and no notification.
			if(fields == TaskChangedFields.None && ratePolicy == PolicyChangeProjectRate.ProjectOnly)
				return;

			// Тут задачка проверить контракты - нельзя менять настройки
			if((fields & ~(TaskChangedFields.Name | TaskChangedFields.Nickname | TaskChangedFields.Description | TaskChangedFields.IsContainer | TaskChangedFields.Favourite | TaskChangedFields.IsHidden | TaskChangedFields.Rate | TaskChangedFields.InitInvoiced)) != 0)
				throw ExceptionFactory.LogicLayer_ProhibitedTaskFieldChange(fields & ~(TaskChangedFields.Name | TaskChangedFields.Nickname | TaskChangedFields.Description | TaskChangedFields.IsContainer | TaskChangedFields.Favourite | TaskChangedFields.IsHidden | TaskChangedFields.Rate | TaskChangedFields.InitInvoiced));
			if(newTaskRecord.TSK_CONTAINER.ValueNative) {
				if(newTaskRecord.TSK_FAVOURITE.ValueNative != (int)ProjectFavourite.Regular)
					throw ExceptionBusiness.Logic_PinnedAndFavCannotBeContainers();
			}

			// Все готовимся к проверке - а после этого обновим запись.
			bool nameChanged = (fields & TaskChangedFields.Name) == TaskChangedFields.Name;
			bool nicknameChanged = (fields & TaskChangedFields.Nickname) == TaskChangedFields.Nickname;

			Recs.RecordRunning runningRec = sqlLayer.RunningQuery();
			// When the project ends up a container, a job record pointing at it is deleted, since
			// containers cannot carry jobs.
			bool deleteJob = newTaskRecord.TSK_CONTAINER.ValueNative && newTaskRecord.TSK_ID == runningRec.ProjectId();
			if(newTaskRecord.TSK_CONTAINER.ValueNative) {
				// Only the transition into a container is checked: refused while it is the running
				// job's project or while it has work items.
				if(!oldTaskRecord.TSK_CONTAINER.ValueNative) {
					if(newTaskRecord.TSK_ID == runningRec.RunningProjectId())
						throw ExceptionBusiness.Logic_CannotMakeContainer_IsRunning();
					if(sqlLayer.WorkItemExistsInTask(newTaskRecord.TSK_ID))
						throw ExceptionBusiness.Logic_CannotMakeContainer_WorkItems();
				}
			}

			// При спасении с корня вообще нет проблем
			IFrozenCollection<DbIntWn> propgatedTaskIds = null;
			// A hidden-flag change is refused under a hidden parent, keeping every child of a
			// hidden project hidden; otherwise the new value is copied to all descendants.
			if((fields & TaskChangedFields.IsHidden) == TaskChangedFields.IsHidden) {
				// Попробуем спасти, если там ГОСПОДИН ЗАПРЕЩАЮ!=!, то уходим.
				if(newTaskRecord.TSK_PARENT_ID.IsNotNull) {
					if(sqlLayer.ProjectQuery(newTaskRecord.TSK_PARENT_ID).TSK_HIDDEN.ValueNative)
						throw ExceptionBusiness.Logic_CannotChangeHidden_ParentHidden(newTaskRecord.TSK_NAME.ValueNative);
				}
				// Проверили спасение - нужно распространять
				propgatedTaskIds = LoadTaskFamily(taskId, LoadTaskFamilyHint.WithoutRoot);
			}

			// Пишем
			using(IDbaTransaction dbTransaction = sqlLayer.OpenTransaction()) {
				if(fields != TaskChangedFields.None) {
					// Specific duplicate messages are used only for the name or nickname that
					// actually changed; a clash on an unchanged field gets the generic exception.
					UpdateTaskSqlWithEx(newTaskRecord, nameChanged ? ExceptionBusiness.Logic_DuplicateTaskNameUpdate : (Func<string, Exception>)null, nicknameChanged ? ExceptionBusiness.Logic_DuplicateTaskNicknameUpdate : (Func<string, Exception>)null);

					// Распространяем
					if(propgatedTaskIds != null) {
						foreach(DbIntWn taskFId in propgatedTaskIds) {
							Recs.RecordProject taskFRec = sqlLayer.ProjectQuery(taskFId);
							taskFRec.TSK_HIDDEN = newTaskRecord.TSK_HIDDEN;
							UpdateTaskSqlWithEx(taskFRec);
						}
					}

					if(deleteJob) {
						sqlLayer.RunningDelete();
					}
				}
				// The rate rewrite runs even when no project field changed; the third argument is
				// true for every policy other than AllItems.
				if(ratePolicy != PolicyChangeProjectRate.ProjectOnly) {
					sqlLayer.WorkItemUpdateTaskRate(newTaskRecord.TSK_ID, newTaskRecord.TSK_RATE, ratePolicy != PolicyChangeProjectRate.AllItems);
				}
				dbTransaction.Commit();
			}

			// Оповещаем что все изменилисб
			nCollector.OpTaskChanged(RecordWrapper.Wrap(newTaskRecord), fields);
			if(deleteJob)
				nCollector.OpJobDeleted();
			// A renamed project changes the displayed paths of its descendants, hence the separate
			// paths notification.
			if(nameChanged)
				nCollector.OpTasksPathsChanged(newTaskRecord.TSK_ID);
			if(ratePolicy != PolicyChangeProjectRate.ProjectOnly)
				nCollector.OpWorkItemsRate(newTaskRecord.TSK_ID);
		}

		/// <summary>
		/// Maps the store's duplicate results to exceptions; with no provider given, a duplicate is
		/// treated as unexpected. Any other result returns normally.
		/// </summary>
		void UpdateTaskSqlWithEx(Recs.RecordProject task, Func<string, Exception> exceptionProviderName = null, Func<string, Exception> exceptionPrividerNickname = null) {
			switch(sqlLayer.ProjectUpdate(task)) {
				case ProjectAddModifyResult.DuplicateName:
					throw exceptionProviderName != null ? exceptionProviderName(task.TSK_NAME.ValueNative) : ExceptionFactory.LogicLayer_UnexpectedDuplicateNameExc();
				case ProjectAddModifyResult.DuplicateNickname:
					throw exceptionPrividerNickname != null ? exceptionPrividerNickname(task.TSK_NICKNAME.ValueNative) : ExceptionFactory.LogicLayer_UnexpectedDuplicateNicknameExc();
			}
		}

		/// <summary>
		/// Sets one flag per differing field, so the result is None only when all compared fields
		/// are equal.
		/// </summary>
		TaskChangedFields CompareTaskRecords(Recs.RecordProject rec1, Recs.RecordProject rec2) {
			TaskChangedFields fields = TaskChangedFields.None;

			if(rec1.TSK_CREATED != rec2.TSK_CREATED)
				fields |= TaskChangedFields.DateCreated;
			if(rec1.TSK_DESCRIPTION != rec2.TSK_DESCRIPTION)
				fields |= TaskChangedFields.Description;
			if(rec1.TSK_NICKNAME != rec2.TSK_NICKNAME)
				fields |= TaskChangedFields.Nickname;
			if(rec1.TSK_ID != rec2.TSK_ID)
				fields |= TaskChangedFields.Id;
			if(rec1.TSK_CONTAINER != rec2.TSK_CONTAINER)
				fields |= TaskChangedFields.IsContainer;
			if(rec1.TSK_FAVOURITE != rec2.TSK_FAVOURITE)
				fields |= TaskChangedFields.Favourite;
			if(rec1.TSK_ORDER != rec2.TSK_ORDER)
				fields |= TaskChangedFields.Order;
			if(rec1.TSK_PARENT_ID != rec2.TSK_PARENT_ID)
				fields |= TaskChangedFields.ParentId;
			if(rec1.TSK_NAME != rec2.TSK_NAME)
				fields |= TaskChangedFields.Name;
			if(rec1.TSK_HIDDEN != rec2.TSK_HIDDEN)
				fields |= TaskChangedFields.IsHidden;
			if(rec1.TSK_RATE != rec2.TSK_RATE)
				fields |= TaskChangedFields.Rate;
			if(rec1.TSK_INIT_INVOICED != rec2.TSK_INIT_INVOICED)
				fields |= TaskChangedFields.InitInvoiced;

			return fields;
		}

		/// <summary>
		/// NaturalOrder and IncludeRoot are zero, so they are the defaults and cannot be tested
		/// for; only the ReverseOrder and WithoutRoot bits have an effect.
		/// </summary>
		[Flags]
		enum LoadTaskFamilyHint {
			NaturalOrder = 0x00,
			ReverseOrder = 0x01,
			IncludeRoot = 0x00,
			WithoutRoot = 0x02,
		}

		/// <summary>
		/// Loads all projects once into a parent-to-children map, then walks breadth-first from
		/// taskId by appending children to the list it is iterating. Example: A contains B and C, B
		/// contains D, giving A, B, C, D, or D, C, B, A with ReverseOrder.
		/// </summary>
		IFrozenCollection<DbIntWn> LoadTaskFamily(DbIntWn taskId, LoadTaskFamilyHint loadHints) {
			// Загружаем структуру в словарь
			Dictionary<DbIntWn, List<DbIntWn>> parentalRelation = new Dictionary<DbIntWn, List<DbIntWn>>();
			sqlLayer.ProjectEnumerate(delegate(Recs.RecordProject task) {
				List<DbIntWn> taskList;
				if(parentalRelation.ContainsKey(task.TSK_PARENT_ID)) {
					taskList = parentalRelation[task.TSK_PARENT_ID];
				}
				else {
					taskList = new List<DbIntWn>();
					parentalRelation[task.TSK_PARENT_ID] = taskList;
				}
				taskList.Add(task.TSK_ID);
			});

			// Составляем семейство, вообще говоря проблемное по памяти, но ничего не сделать.
			List<DbIntWn> taskFamily = new List<DbIntWn>();
			taskFamily.Add(taskId);
			for(int iT = 0; iT < taskFamily.Count; ++iT) {
				if(parentalRelation.ContainsKey(taskFamily[iT])) {
					foreach(DbIntWn taskChild in parentalRelation[taskFamily[iT]]) {
						taskFamily.Add(taskChild);
					}
				}
			}

			// Если корень не нужен - обрежем его
			if((loadHints & LoadTaskFamilyHint.WithoutRoot) != 0)
				taskFamily.RemoveAt(0);
			// Нужен обратный порядок
			if((loadHints & LoadTaskFamilyHint.ReverseOrder) != 0)
				taskFamily.Reverse();

			return FrozenCollection.MakeInstance(taskFamily);
		}
		#endregion

		#region Реализация операций Task.Sort

		// Протестируем упорядоченность узла, и при необходимости упорядочим его.
		// Результирующий порядок будет сдвинут на 1 от минимально возможного
		// Таким образом, перед корневым узлом всегда остаётся пустая позиция, и
		// более "ранние" (меньшие, чем результат работы данной функции) порядковые
		// номера остаются свободными и будут использоваться при добавлении
		// новых элементов. А в конце порядок продвигается на количество узлов, что бы все
		// номера ташились без дырок.
		bool SortTaskInt(DbIntWn taskId, Queue<DbIntWn> sortQueue, IComparer<Recs.RecordProject> comparer, bool recursive) {
			bool fOrderChanged = false;

			List<Recs.RecordProject> nodes = new List<Recs.RecordProject>();
			// The third argument requests the children in their stored order, which the pairwise
			// check below relies on.
			sqlLayer.ProjectEnumerate(nodes, taskId, true);

			// Проверяем всех, и если что - делаем
			if(nodes.Count >= 2) {
				// Stops at the first adjacent pair the comparer puts the other way round; a level
				// already in order is left untouched.
				for(int iN = 0; iN < nodes.Count - 1; ++iN) {
					if(comparer.Compare(nodes[iN], nodes[iN + 1]) > 0) {
						fOrderChanged = true;
						break;
					}
				}
			}

			if(fOrderChanged) {
				DbIntWn orderFirst = nodes[0].TSK_ORDER;
				DbIntWn orderLast = nodes[nodes.Count - 1].TSK_ORDER;
				// Example: three children with orders 1, 2, 3 need sorting; first order 1 is not
				// above the count 3, so numbering continues after the last as 4, 5, 6. A later
				// sort of that level sees 4 > 3 and renumbers from 1.
				DbIntWn orderShift = orderFirst.ValueNative > nodes.Count ? (DbIntWn)1 : orderLast + 1;

				nodes.Sort(comparer);
				foreach(Recs.RecordProject node in nodes) {
					node.TSK_ORDER = orderShift++;
					UpdateTaskSqlWithEx(node);
				}
			}

			// Перекидываем в очередь просмотра.
			if(recursive) {
				foreach(Recs.RecordProject node in nodes) {
					sortQueue.Enqueue(node.TSK_ID);
				}
			}

			return fOrderChanged;
		}
		#endregion

		#region Реализация операций Task.ChildParent

		#region Реализация изменения корневой принадлежности задач

		// Верификация массива родительских узлов за childId на предмет того, что бы заведомо не проводить зацикленного изменения корня
		bool IsSelfOrParentTask(DbIntWn parentId, DbIntWn childId) {
			// A null task counts as an ancestor of everything, and a task counts as its own
			// ancestor.
			if(parentId.IsNull || parentId == childId)
				return true;
			if(childId.IsNull)
				return false;

			// Climbs from childId towards the root; reaching a project without a parent means
			// parentId is not above it.
			while(childId.IsNotNull) {
				Recs.RecordProject projectRecord = sqlLayer.ProjectQuery(childId);
				if(projectRecord.TSK_PARENT_ID.IsNull)
					return false;
				if(projectRecord.TSK_PARENT_ID == parentId)
					return true;

				childId = projectRecord.TSK_PARENT_ID;
			}

			throw ExceptionFactory.LogicLayer_TaskCheckParent(parentId, childId);
		}

		// Находим последний ряд в дочерних узлах, что бы следующим действием поставить новый узел за ним
		DbIntWn GetNextTaskOrder(DbIntWn taskId) {
			List<Recs.RecordProject> nodes = new List<Recs.RecordProject>();
			sqlLayer.ProjectEnumerate(nodes, taskId);

			// Starting from zero, a parent with no children yields order 1. Example: sibling
			// orders 2, 7, 4 give 8.
			DbIntWn maxOrder = 0;
			foreach(Recs.RecordProject node in nodes) {
				if(node.TSK_ORDER.ValueNative > maxOrder.ValueNative)
					maxOrder = node.TSK_ORDER;
			}

			return maxOrder + 1;
		}
		#endregion
		#endregion

		#region Реализация операций Task.Transfer

		enum VerifyTaskIsNotContainerMode {
			StartJob,
			AddWorkItem,
			UpdateWorkItem,
			UpdateManyWorkItem,
		}

		/// <summary>
		/// A null id is accepted without a lookup; otherwise a container project throws with the
		/// message for the given mode.
		/// </summary>
		void VerifyProjectIsNotContainer(DbIntWn taskId, VerifyTaskIsNotContainerMode mode) {
			if(taskId.IsNull) return;

			Recs.RecordProject taskRecord = sqlLayer.ProjectQuery(taskId);
			if(taskRecord.TSK_CONTAINER.ValueNative) {
				switch(mode) {
					case VerifyTaskIsNotContainerMode.AddWorkItem:
						throw ExceptionBusiness.Logic_CannotAddWorkItem_ContainerTask(taskRecord.TSK_NAME.ValueNative);
					case VerifyTaskIsNotContainerMode.UpdateWorkItem:
						throw ExceptionBusiness.Logic_Cannot_UpdateWorkItem_ContainerTask(taskRecord.TSK_NAME.ValueNative);
					case VerifyTaskIsNotContainerMode.UpdateManyWorkItem:
						throw ExceptionBusiness.Logic_Cannot_UpdateManyWorkItem_ContainerTask(taskRecord.TSK_NAME.ValueNative);
					case VerifyTaskIsNotContainerMode.StartJob:
						throw ExceptionBusiness.Logic_CannotStart_ContainerTask(taskRecord.TSK_NAME.ValueNative);
					default:
						throw CheckPoint.SwitchCaseMissing(mode);
				}
			}
		}
		#endregion

		#region Реализация операций Run.Task

		/// <summary>
		/// Builds a complete new job record, so fields from any earlier job are replaced, not
		/// merged.
		/// </summary>
		void StartJobInternal(DbIntWn runProjectId, DbString runDescription, DbTimeWn runStartTime, DbString runEvidence, DbDecimalWn runRate, DbBoolWn runInvoiced) {
			if(runProjectId.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("jobTaskId");
			if(runStartTime.IsNull)
				throw CheckPoint.ParameterDataTypeIsNull("jobStartTime");

			Recs.RecordRunning jobRecord = new Recs.RecordRunning {
				RUN_PRJ_ID = runProjectId,
				RUN_STARTED = runStartTime,
				RUN_DESCRIPTION = runDescription,
				RUN_EVIDENCE = runEvidence,
				RUN_RATE = runRate,
				RUN_INVOICED = runInvoiced,
			};
			// At most one job record is kept: it is updated if one exists and added otherwise.
			if(sqlLayer.RunningQuery() != null)
				sqlLayer.RunningUpdate(jobRecord);
			else
				sqlLayer.RunningAdd(jobRecord);
		}

		/// <summary>
		/// Does nothing when no job is running, leaving idProjectStopped null; callers use that to
		/// decide whether to notify.
		/// </summary>
		void StopJobInternal(DbTimeWn timeJobStopped, RxTask rxTask, out DbIntWn idProjectStopped) {

			// Останавливаем
			idProjectStopped = DbIntWn.Null;
			Recs.RecordRunning jobRecord = sqlLayer.RunningQuery();
			if(!jobRecord.IsRunning()) {
				return;
			}

			// Подготоваливаемся - создаем запись о WorkItem
			Recs.RecordTask taskRecord = new Recs.RecordTask {
				ACT_PRJ_ID = jobRecord.RUN_PRJ_ID,
				ACT_STARTED = jobRecord.RUN_STARTED,
				ACT_FINISHED = timeJobStopped,
				ACT_DESCRIPTION = jobRecord.RUN_DESCRIPTION,
				ACT_INVOICED = jobRecord.RUN_INVOICED,
				ACT_RATE = jobRecord.RUN_RATE,
				ACT_EVIDENCE = jobRecord.RUN_EVIDENCE,
			};

			// Управление политикой, если не нужно писать в БД - перекинем это далее.
			if(ApplyShortJobPolicy(taskRecord, rxTask)) {
				sqlLayer.WorkItemAdd(taskRecord);
				rxTask.OutAddedTask = RecordWrapper.Wrap(taskRecord);
			}

			idProjectStopped = jobRecord.RUN_PRJ_ID;
			CancelJobInternal(jobRecord);
		}

		/// <summary>
		/// Throws when there is no job record or it is not running; a null start time is what marks
		/// a job as stopped.
		/// </summary>
		void CancelJobInternal(Recs.RecordRunning recordRunning) {
			if(recordRunning == null || recordRunning.RUN_STARTED.IsNull) {
				throw ExceptionFactory.LogicLayer_JobNotRunning();
			}
			// Only the start time is cleared, so the project, description, rate and evidence
			// remain for StartPresent.
			recordRunning.RUN_STARTED = DbTimeWn.Null;
			sqlLayer.RunningUpdate(recordRunning);
		}

		bool ApplyShortJobPolicy(Recs.RecordTask workItem, RxTask rxTask) {
			if(workItem == null) {
				throw CheckPoint.ParameterIsNull("rxTask");
			}
			if(workItem.ACT_STARTED.IsNull) {
				throw CheckPoint.ParameterDataTypeIsNull("task.ACT_STARTED");
			}
			if(workItem.ACT_FINISHED.IsNull) {
				throw CheckPoint.ParameterDataTypeIsNull("task.ACT_FINISHED");
			}

			// RegisterAll writes every job; otherwise jobs shorter than inShortJobThreshold
			// seconds are held back. Example: threshold 60 and a 45-second job returns false and
			// fills OutShortTask, with the abandon flag set only under SilentAbandon.
			if(rxTask.inPolicyShortJob == PolicyShortJobServer.RegisterAll)
				return true;

			TimeSpan lengthJob = workItem.ACT_FINISHED - workItem.ACT_STARTED;
			if(lengthJob.TotalSeconds >= rxTask.inShortJobThreshold)
				return true;

			rxTask.OutShortTask = RecordWrapper.Wrap(workItem);
			rxTask.outShortWotkItemAbandon = rxTask.inPolicyShortJob == PolicyShortJobServer.SilentAbandon;
			return false;
		}

		IDtoRunning GetRunning() {
			return RecordWrapper.Wrap(sqlLayer.RunningQuery());
		}
		#endregion

		#region Реализация PasteTaskStructure

		/// <summary>
		/// Depth-first copy of the stored hierarchy: all children of taskId are added under the
		/// node in stored order, then each child's own subtree is read below it.
		/// </summary>
		void ReadTaskStructure(ITreeNode<Recs.RecordProject> iterator, DbIntWn taskId) {
			foreach(Recs.RecordProject task in sqlLayer.ProjectEnumerate(taskId, true)) {
				iterator.Add(task);
			}

			foreach(ITreeNode<Recs.RecordProject> node in iterator.GetChildren()) {
				ReadTaskStructure(node, node.Item.TSK_ID);
			}
		}

		/// <summary>
		/// Inserts copies of the node's children under targetId, then recurses with each new
		/// record's id as the next target.
		/// </summary>
		void PasteTaskStructure(DbIntWn targetId, ITreeNode<Recs.RecordProject> sourceNodesRoot, bool asHidden, bool firstLevel, PolicyPasteStructure policy, string duplicateSuffix) {
			List<Recs.RecordProject> presentNodes = null;
			DbIntWn orderEnd = 0;
			// Only the first level is appended after the target's existing children; deeper levels
			// start numbering from 1 because their parents are new.
			if(firstLevel) {
				presentNodes = new List<Recs.RecordProject>();
				sqlLayer.ProjectEnumerate(presentNodes, targetId, true);
				if(presentNodes.Count > 0)
					orderEnd = presentNodes[presentNodes.Count - 1].TSK_ORDER;
			}

			foreach(ITreeNode<Recs.RecordProject> srcNode in sourceNodesRoot.GetChildren()) {
				string nodeName = srcNode.Item.TSK_NAME.ValueNative;
				// Name clashes are resolved only at the first level and not for the Root policy,
				// whose single root keeps the given name; a null name means the node and its
				// subtree are skipped.
				if(firstLevel && policy != PolicyPasteStructure.Root) {
					nodeName = PasteTaskStructure_GetName(nodeName, presentNodes, duplicateSuffix);
					if(nodeName == null)
						continue;
					if(nodeName.Length > 64)
						throw ExceptionBusiness.Logic_LongName_PasteStruct(64);
				}

				// Copies keep description, container flag, rate and invoiced default, but get a
				// new creation time, no nickname and no favourite mark.
				Recs.RecordProject taskRecord = new Recs.RecordProject {
					TSK_CREATED = DbTimeWn.Now,
					TSK_NAME = nodeName,
					TSK_NICKNAME = DbString.Null,
					TSK_PARENT_ID = targetId,
					TSK_DESCRIPTION = srcNode.Item.TSK_DESCRIPTION,
					TSK_CONTAINER = srcNode.Item.TSK_CONTAINER,
					TSK_FAVOURITE = (int)ProjectFavourite.Regular,
					TSK_HIDDEN = asHidden,
					TSK_ORDER = ++orderEnd,
					TSK_RATE = srcNode.Item.TSK_RATE,
					TSK_INIT_INVOICED = srcNode.Item.TSK_INIT_INVOICED,
				};
				switch(sqlLayer.ProjectAdd(taskRecord)) {
					case ProjectAddModifyResult.DuplicateName:
						throw ExceptionBusiness.Logic_DuplicateTaskNamePasteStruct(nodeName);
					case ProjectAddModifyResult.DuplicateNickname:
						throw ExceptionFactory.LogicLayer_ProjectNicknameDuplicatePasteStructure();
				}

				// Рекурсия
				PasteTaskStructure(taskRecord.TSK_ID, srcNode, asHidden, false, policy, duplicateSuffix);
			}
		}

		/// <summary>
		/// Returns the name unchanged if no existing child has it, null if it clashes and the
		/// suffix is empty, and otherwise the first free variant. Example: with Plan and Plan copy
		/// present and suffix " copy", the result is Plan copy1.
		/// </summary>
		string PasteTaskStructure_GetName(string name, List<Recs.RecordProject> presentNodes, string duplicateSuffix) {
			if(!presentNodes.Exists(delegate (Recs.RecordProject pn) { return pn.TSK_NAME.ValueNative == name; })) {
				return name;
			}
			if(duplicateSuffix.IsEmpty())
				return null;
			// Циклим пока не будет найден нужный суффикс
			for(int iT = 0; ; ++iT) {
				string nameRenamed = name + duplicateSuffix + (iT > 0 ? iT.ToString() : string.Empty);
				if(!presentNodes.Exists(delegate (Recs.RecordProject pn) { return pn.TSK_NAME.ValueNative == nameRenamed; })) {
					return nameRenamed;
				}
			}
		}

		#endregion

		#region Реализация Settings
		/// <summary>
		/// A missing setting gives DbString.Null, not an exception.
		/// </summary>
		DbString SettingsGet(string idStr) {
			if(string.IsNullOrEmpty(idStr))
				throw CheckPoint.ParameterStrIsNullOrEmpty("idStr");

			ThrowIfDisposed();

			Recs.RecordSetting setting = sqlLayer.SettingQuery((DbString)idStr);
			if(setting == null)
				return DbString.Null;

			return setting.ST_VALUE;
		}

		void SettingsSave(string idStr, DbString valueStr) {
			if(string.IsNullOrEmpty(idStr))
				throw CheckPoint.ParameterStrIsNullOrEmpty("idStr");

			ThrowIfDisposed();

			// Adds the entry if the id is new and overwrites it otherwise.
			sqlLayer.SettingAddOrUpdate((DbString)idStr, valueStr);
		}
		#endregion

		#region Реализация вспомогательных функций

		/// <summary>
		/// A sort order is valid only with one known sort key, at most one container placement, an
		/// optional recursive flag and no other bits.
		/// </summary>
		void CheckTaskSortOrder(ProjectSortOrder sortOrder) {
			// Masking with MaskBy isolates the key bits, so a value that combines two keys matches
			// none of the four allowed values and is rejected.
			ProjectSortOrder by = sortOrder & ProjectSortOrder.MaskBy;
			if(by != ProjectSortOrder.ByName && by != ProjectSortOrder.ByNameRev &&
					by != ProjectSortOrder.ByTime && by != ProjectSortOrder.ByTimeRev)
				throw ExceptionFactory.LogicLayer_TaskOrder(sortOrder);

			if((sortOrder & ProjectSortOrder.MaskContainer) == ProjectSortOrder.MaskContainer || (sortOrder & ~ProjectSortOrder.MaskAll) != 0)
				throw ExceptionFactory.LogicLayer_TaskOrder(sortOrder);
		}
		#endregion
	}
}
