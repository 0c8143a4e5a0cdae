/*
 * Contracts of the server's logic layer. ILogicLayerHost opens and closes a database and, once it
 * is open, exposes ILogicLayer. Its five properties group the operations on the database record,
 * the running job, projects, work items and settings. Reads return the IDto interfaces. Most
 * state-changing methods take a caller-supplied NotificationCollector; SaveConfiguration is the
 * exception.
 */
namespace CyroRo.Server {
	using System;
	using System.Collections.Generic;

	using Soldetix.Auriga.Db.Types;
	using Soldetix.Auriga.Bs.Core.Collections;
	using Belsavo.Apps.Defs.UI;

	public interface ILogicLayer {
		ILogicLayerDatabase				Database			{ get; }
		ILogicLayerRunning				Running				{ get; }
		ILogicLayerProject				Project				{ get; }
		ILogicLayerWorkItem				WorkItem			{ get; }
		ILogicLayerSettings				Settings			{ get; }
	}

	public interface ILogicLayerDatabase {
		IDtoDatabase	Get();

		void			SetSid(NotificationCollector nCollector, string databaseSid);
	}

	/// <summary>
	/// As an IDisposable, the host should be disposed by whoever creates it.
	/// </summary>
	public interface ILogicLayerHost : IDisposable {
		bool					IsOpen			{ get; }
		string					DbLocation		{ get; }
		bool					DbEncrypted		{ get; }

		ILogicLayer				Logic			{ get; } // only valid if open

		void Close();
		/// <summary>
		/// Open takes the location, the password and a shared-access flag; Logic may be read only
		/// after this call.
		/// </summary>
		void Open(string databaseLocation, string databasePassword, bool sharedAccess);

		/// <summary>
		/// Unlike Open, OpenForRestore takes no shared-access flag and returns the lower-level
		/// IDbaDatabase directly, the same type GetDatabase returns.
		/// </summary>
		Soldetix.Auriga.Db.Inter.IDbaDatabase OpenForRestore(string databaseLocation, string databasePassword);
		Soldetix.Auriga.Db.Inter.IDbaDatabase GetDatabase();
	}

	public interface ILogicLayerProject {
		IDtoProject					Get(DbIntWn taskId);

		IEnumerable<IDtoProject>	GetAll();
		/// <summary>
		/// GetAll returns a plain IEnumerable, while GetByParent returns an IFrozenCollection of
		/// the projects under parentId.
		/// </summary>
		IFrozenCollection<IDtoProject> GetByParent(DbIntWn parentId);

		void						Delete(NotificationCollector nCollector, DbIntWn taskId);
		/// <summary>
		/// sortOrder is a ProjectSortOrder flag set, so one call chooses the sort key, where
		/// containers go and whether to recurse.
		/// </summary>
		void						Sort(NotificationCollector nCollector, DbIntWn sortRootId, ProjectSortOrder sortOrder);

		void						Rename(NotificationCollector nCollector, DbIntWn taskId, DbString taskName);
		void						SetPinnedFavFlag(NotificationCollector nCollector, DbIntWn taskId, ProjectFavourite favourite);
		void						SetContainerFlag(NotificationCollector nCollector, DbIntWn taskId, DbBool fContainer);

		/// <summary>
		/// Create takes an order but no hidden flag. Hiding goes through SetHiddenFlag or Update,
		/// and moving goes through ChangeParent.
		/// </summary>
		void						Create(NotificationCollector nCollector,
			DbIntWn				parentTaskId,
			DbString			taskName,
			DbString			taskNickname,
			DbIntWn				taskOrder,
			DbString			taskDescription,
			DbBool				isContainer,
			ProjectFavourite	favourite,
			DbDecimalWn			rate,
			DbBoolWn			initInvoiced);

		/// <summary>
		/// Update takes isHidden and a ratePolicy (ProjectOnly, InvoicedOnly or AllItems) but no
		/// order or parent, which have their own methods.
		/// </summary>
		void						Update(NotificationCollector nCollector,
			DbIntWn				taskId,
			DbString			taskName,
			DbString			taskNickname,
			DbString			taskDescription,
			DbBool				isContainer,
			ProjectFavourite	favourite,
			DbBool				isHidden,
			DbDecimalWn			rate,
			PolicyChangeProjectRate ratePolicy,
			DbBoolWn			initInvoiced);

		void						SetHiddenFlag(NotificationCollector nCollector, DbIntWn taskId, DbBool fHidden);
		void						ChangeParent(NotificationCollector nCollector, DbIntWn taskId, DbIntWn newParentId);

		void						PasteStructure(NotificationCollector nCollector, DbIntWn sourceTaskId, DbIntWn targetTaskId, PolicyPasteStructure policy, string txtValue);
	}

	public interface ILogicLayerRunning {
		IDtoRunning					Get();

		/// <summary>
		/// rxTask works both ways: the caller sets inPolicyShortJob and inShortJobThreshold, and
		/// the Out/out fields are read after the call.
		/// </summary>
		void						Start(NotificationCollector nCollector, StartTaskParams stParams, RxTask rxTask);
		void						StartPresent(NotificationCollector nCollector, DbString jobDescription);

		void						StopPresent(NotificationCollector nCollector, RxTask rxTask);

		void						Cancel(NotificationCollector nCollector, bool immediate);
	}

	public interface ILogicLayerSettings {
		DbString					GetConfiguration();
		void						SaveConfiguration(string valueStr);
	}

	public interface ILogicLayerWorkItem {
		IDtoTask					Get(DbIntWn workItemId);
		IDtoTask					GetLast();
		DbTimeWn					GetLastFinishedTime();

		IEnumerable<IDtoTask>		EnumerateByTask(DbIntWn taskId);

		bool						AnyForTask(DbIntWn taskId);

		TimeSpan					Restart(NotificationCollector nCollector, DbIntWn workItemId);

		void						Delete(NotificationCollector nCollector, DbIntWn workItemId);

		DbIntWn						Create(NotificationCollector nCollector,
			DbIntWn		taskId,
			DbTimeWn	startedOn,
			DbTimeWn	finishedOn,
			DbString	description,
			DbDecimalWn	rate,
			DbBoolWn	invoiced,
			DbString	evidence);

		/// <summary>
		/// Same parameters as Create, but no new id comes back.
		/// </summary>
		void						CreateVoid(NotificationCollector nCollector,
			DbIntWn		taskId,
			DbTimeWn	startedOn,
			DbTimeWn	finishedOn,
			DbString	description,
			DbDecimalWn	rate,
			DbBoolWn	invoiced,
			DbString	evidence);

		void						Update(NotificationCollector nCollector,
			DbIntWn		workItemId,
			DbIntWn		taskId,
			DbTimeWn	startedOn,
			DbTimeWn	finishedOn,
			string		description,
			DbDecimalWn rate,
			DbBoolWn	invoiced,
			DbString	evidence);

		void						Delete(NotificationCollector nCollector, DbIntWn[] workItemIds);

		/// <summary>
		/// ModifyWorkItemsFlags has one bit for each value argument below, with two bits for rate
		/// (RateDefault and RateSpecific).
		/// </summary>
		void						UpdateMany(NotificationCollector nCollector, IEnumerable<IDtoTask> enumWorkItems,
			ModifyWorkItemsFlags	flags,
			DbIntWn					taskId,
			DbString				description,
			DbDecimalWn				rate,
			DbBoolWn				invoiced,
			DbString				evidence);

		/// <summary>
		/// Results are pushed one at a time to enumerateProc instead of being returned. The period
		/// bounds are DbDateWn and the invoiced filter uses FilterByInvoiced.
		/// </summary>
		void EnumerateAll(DbIntWn projectId/*null for all*/, DbDateWn periodBegin, DbDateWn periodEnd, FilterByInvoiced filterByInvoiced, Action<IDtoTask> enumerateProc);
	}
}
