/*
 * Declares the contract through which other code drives the main window: closing it, controlling
 * its taskbar and visibility, running GUI changes through SafelyUpdateGui, and reaching its
 * status-bar items, toolbar and menu buttons, and ribbon pages.
 */
namespace CyroRo.Apps
{
	using DevExpress.XtraBars;
	using DevExpress.XtraBars.Ribbon;
	using Soldetix.Auriga.Db.Types;
	using Soldetix.Builder.Framework.DvExpress;
	using System;
	using System.Windows.Forms;

	public interface IMainFormConnector
	{
		Form Form { get; }
		void CloseForm();
		void CloseFormFromTaskbar();
		void ShowTaskController();
		void ShowInTaskbarEx(bool showInTaskBar, bool formVisible);
		void SafelyUpdateGui(Action updateAction);
		BarPictureItem StatusBarUpdates { get; }
		BarStaticItem StatusBarDatabase { get; }
		BarSubItem StatusBarRestart { get; }
		BarSubItem RecentDatabases { get; }
		BarPictureItem StatusBarInfos { get; }
		BarButtonItem TbbJobPad { get; }
		BarButtonItem TbbTasks { get; }
		BarButtonItem TbbWorkItems { get; }
		BarButtonItem ExportWizard { get; }
		BarButtonItem DatabasePropertiesMenu { get; }
		BarButtonItem DatabaseBackupMenuItem { get;  }
		BarButtonItem DatabaseNew { get; }
		BarButtonItem CloseDatabaseToolStripMenuItem { get;  }
		RibbonPage PageQtt { get; }
		RibbonPage PageProjects { get; }
		RibbonPage PageTasks { get; }
		/// <summary>
		/// The only settable member, which lets callers switch the ribbon's active page.
		/// </summary>
		RibbonPage SelectedPage { get; set; }
	}
}
