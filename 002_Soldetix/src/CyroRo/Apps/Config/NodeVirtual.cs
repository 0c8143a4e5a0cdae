/*
 * Declares one typed configuration item per stored key and binds each to this node in the
 * constructor, so the items exist as soon as the node does. Class items are created without a
 * default, while the struct and string items carry one that applies until a value is stored.
 * GetFile supplies the path of the file the node belongs to.
 */
using System;

using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Config;
using Soldetix.Builder.Serialization;
using CyroRo.Apps.Config.Specific;

namespace CyroRo.Apps.Config
{
	/// <summary>
	/// Settings the program keeps by itself (window placement, recent databases, last choices,
	/// the last update check), stored in their own file beside the user settings.
	/// </summary>
	internal sealed class NodeVirtual
		: ConfigurationNodeFile
	{
		/// <summary>
		/// Key names written to the settings file; renaming one loses the value saved under it.
		/// </summary>
		private const string _WindowMain = "windowmain";
		private const string _WindowHelpWindow = "windowhelpwindow";
		private const string _WindowWorkItemsClmWidth = "windowworkitemsclmwidth";
		private const string _OperationsClipboardCls = "operationsclipboardcls";
		private const string _OperationsPasteStructurePolicy = "operationspastestructurepolicy";
		private const string _OperationsPasteStructureSuffix = "operationspastestructuresuffix";
		private const string _DatabaseRecentDbsClassic = "databaserecentdbsclassic";
		private const string _UpdatesLastUpdateCheck = "updateslastupdatecheck";

		internal NodeVirtual( IQsSerializer serializer )
			: base( serializer )
		{
			// Window placements and column widths are class items and are given only this node and
			// a key.
			WindowMain = new ConfigurationItemClass<CvWindow>( this, _WindowMain );
			WindowHelpWindow = new ConfigurationItemClass<CvHelpWindow>( this, _WindowHelpWindow );
			WindowWorkItemsClmWidth = new ConfigurationItemClass<CvWiColumnsWidth>( this, _WindowWorkItemsClmWidth );
			//
			OperationsClipboardCls =
				new ConfigurationItemStruct<WorkItemCopyToClipboard>(
					this,
					_OperationsClipboardCls,
					WorkItemCopyToClipboard.TotalClassic
				);
			// Root is the paste policy and an empty string the suffix used while nothing is
			// stored.
			OperationsPasteStructurePolicy =
				new ConfigurationItemStruct<Belsavo.Apps.Defs.UI.PolicyPasteStructure>(
					this,
					_OperationsPasteStructurePolicy,
					Belsavo.Apps.Defs.UI.PolicyPasteStructure.Root
				);
			OperationsPasteStructureSuffix =
				new ConfigurationItemString( this, _OperationsPasteStructureSuffix, "" );
			//
			DatabaseRecentDbsClassic = new ConfigurationItemClass<CvRecentDatabases>( this, _DatabaseRecentDbsClassic );
			//
			UpdatesLastUpdateCheck =
				new ConfigurationItemStruct<DbTimeWn>( this, _UpdatesLastUpdateCheck, DbTimeWn.Null );
		}

		/// <summary>
		/// Set once in the constructor; the private setters keep other code from swapping an item
		/// for another.
		/// </summary>
		internal ConfigurationItemClass<CvWindow> WindowMain { get; private set; }
		internal ConfigurationItemClass<CvHelpWindow> WindowHelpWindow { get; private set; }
		internal ConfigurationItemClass<CvWiColumnsWidth> WindowWorkItemsClmWidth { get; private set; }
		internal ConfigurationItemStruct<WorkItemCopyToClipboard> OperationsClipboardCls { get; private set; }
		internal ConfigurationItemStruct<Belsavo.Apps.Defs.UI.PolicyPasteStructure> OperationsPasteStructurePolicy { get; private set; }
		internal ConfigurationItemString OperationsPasteStructureSuffix { get; private set; }
		internal ConfigurationItemClass<CvRecentDatabases> DatabaseRecentDbsClassic { get; private set; }
		internal ConfigurationItemStruct<DbTimeWn> UpdatesLastUpdateCheck { get; private set; }

		protected override string GetFile()
		{
			// The path is taken from LocationManager, so the file's place is decided there and not
			// in this class.
			return LocationManager.FileSettingsAuto;
		}
	}
}
