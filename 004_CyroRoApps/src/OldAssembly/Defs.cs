/*
 * Declares UI-provider interfaces for the activity-record and tasks forms, an enum of form kinds,
 * and two data separator characters.
 */
using DevExpress.XtraBars;
using CyroRo.Apps.Adapters;
using System.Windows.Forms;

namespace CyroRo.Apps.OldAssembly
{
	public interface IFrmActivityRec : IUIProvider
	{
		IAdapterWorkItemsList AdapterWorkItems { get; }
		Soldetix.Auriga.Db.Types.DbDateWn GetContextDateForWorkItemCreation();
	}

	public interface IFrmTasks : IUIProvider
	{
		ITaskSelectionProvider AdapterTaskTreeView { get; }
		TaskTreeView TaskTreeView { get; }
	}

	/// <summary>
	/// None is first, so it is the value 0 and the default of an unset field.
	/// </summary>
	public enum MapleFormType
	{
		None,
		ProjectsCls,
		ProjectsExp,
		TasksCls,
		TasksExp,
	}

	static class SymbolsLocal
	{
		internal const char DataSeparatorSemicolon = ';';
		internal const char DataSeparatorComma = ',';
	}
}
