/*
 * Writes tracked work to a delimited text file, one row per selected task in summary mode or one
 * row per work item otherwise. The constructor copies the last export settings, picks the
 * separator and turns the chosen period into a date range. Execute opens the file, runs the export
 * and deletes the file if anything throws. Every text value is quoted, while session counts are
 * written bare. All writer helpers use the stream that Execute opens, so they work only inside
 * Execute.
 */
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Resources;

using CyroRo.Apps.Config.Export;
using Soldetix.Auriga.Db.Types;
using System;
using CyroRo.Server;
using CyroRo.Apps.Config;
using CyroRo.Apps.Extensions;

namespace CyroRo.Apps.OldAssembly.Export {
	internal class ExportDataOpCls 
	{
		Form                  parentDialog;
		string                exportFileName;
		ExportColumnsCls      exportColumns; 
		CvExportCls exportSettings;
		char                 mSeparator;
		ResourceManager       resourceManager;
		StreamWriter          streamWriter;
		DateTime              dateEffFrom;
		DateTime              dateEffTo;


		internal ExportDataOpCls( Form parentDialog, string exportFileName, ExportColumnsCls exportColumns )
		{
			this.parentDialog  = parentDialog;
			this.exportFileName = exportFileName;
			this.exportColumns = exportColumns;
			this.exportSettings = ConfigProxy.Export.LastCls;
			resourceManager = null;
			streamWriter    = null;
			// Any output format other than SeparatorComma gives the semicolon separator.
			mSeparator = (this.exportSettings.ExportedOutputFmt == StxExportedOutputFormatting.SeparatorComma) ? SymbolsLocal.DataSeparatorComma : SymbolsLocal.DataSeparatorSemicolon;

			dateEffFrom = this.exportSettings.TimePeriodFromEx.ValueNative.Date;
			// The end is moved to the start of the next day, so the whole last day is covered: a
			// period of 1 to 3 March gives 1 March 00:00 up to 4 March 00:00.
			dateEffTo = this.exportSettings.TimePeriodToEx.ValueNative.Date.AddDays(1);
		}


		public void Execute()
		{	try
			{
				// Passing false replaces any existing file. Only an IOException is wrapped in the
				// business exception; other failures to open propagate unchanged.
				streamWriter = new StreamWriter(exportFileName,false,Encoding.Default);
			}
			catch ( System.IO.IOException e )
			{
				throw ExceptionBusiness.CannotSaveExportFile(exportFileName,e);
			}
			// If any step throws, the writer is closed and the partly written file is deleted
			// before the exception is rethrown, so a failed export leaves no output file.
			try
			{
				ExecuteExport();
				streamWriter.Flush();
				streamWriter.Close();
				streamWriter = null;
			}
			catch
			{
				streamWriter.Close();
				streamWriter = null;
				System.IO.File.Delete(exportFileName);
				throw;
			}
		}

		void ExecuteExport()
		{
			if ( exportSettings.ExportHeaderRow )
			{	ExportHeaderRow();
			}
			foreach ( DbIntWn taskId in ClientCtx.VTasks.EnumerateTaskIds() )
			{
				// A task is exported when all tasks are chosen or when its id is in TaskSelection.
				// With a selection mode and a null selection, no task rows are written.
				if ( exportSettings.ExportedTasks == StxExportedTasks.All || ( (exportSettings.TaskSelection != null) && (System.Array.IndexOf(exportSettings.TaskSelection,taskId) != -1) ) )
				{
					string taskPath = ClientCtx.VTasks.GetTaskPath(taskId);
					string nickname = ClientCtx.VTasks.GetTaskNickname(taskId);
					ExecuteExport(taskId,taskPath,nickname);
				}
			}
		}

		/// <summary>
		/// Returns the columns each mode can fill: summary rows have no start, end, rate, invoiced,
		/// evidence or description columns, and detail rows have no session count.
		/// </summary>
		ExportColumnsCls MaxColumns( bool summary )
		{	if ( summary )
			{	return 
					ExportColumnsCls.TaskName              |
					ExportColumnsCls.SessionCount          |
					ExportColumnsCls.ActivityDuration      |
					ExportColumnsCls.ActivityDurationQnt   |
					ExportColumnsCls.ActivityValue         |
					ExportColumnsCls.ActivityValueQnt      | 
					ExportColumnsCls.ProjectNickname       ;
			}
			else
			{	return 
					ExportColumnsCls.TaskName              |
					ExportColumnsCls.ActivityStart         |
					ExportColumnsCls.ActivityEnd           |
					ExportColumnsCls.ActivityDuration      |
					ExportColumnsCls.ActivityDurationQnt   | 
					ExportColumnsCls.ActivityRate          | 
					ExportColumnsCls.ActivityValue         |
					ExportColumnsCls.ActivityValueQnt      | 
					ExportColumnsCls.ActivityInvoiced      |
					ExportColumnsCls.ActivityEvidence      |
					ExportColumnsCls.ActivityDescription   | 
					ExportColumnsCls.ProjectNickname       ;
			}
		}

		void ExecuteExport( DbIntWn taskId, string taskPath, string nickname )
		{	if ( exportSettings.ExportedWorkItems == StxExportedWorkItems.Summary )
			{
				ExportColumnsCls maxColumns = MaxColumns(true);
				// The AND keeps only allowed flags, so any requested column outside the mode's set
				// makes the result differ and the export throws before this task's row is written.
				if ( (exportColumns & maxColumns) != exportColumns )
				{	
					throw new System.InvalidOperationException("ExportDataOp.ExecuteExport :: Invalid ExportColumns - 004");
				}
                var wilp = new WorkItemsProcessor(exportSettings);
                wilp.SetupForTask(taskId);
                // In summary mode a task with no sessions gets no row at all.
                if (wilp.GetSessionCount() > 0)
				{	
					// The task path starts every row without checking the TaskName flag.
					AppendEx(taskPath);

					if ( (exportColumns & ExportColumnsCls.ProjectNickname) != 0 )
					{	AppendExSeparator();
						AppendEx(nickname);
					}
					if ( (exportColumns & ExportColumnsCls.SessionCount) != 0 )
					{	AppendExSeparator();
                        AppendEx(wilp.GetSessionCount());
					}
					if ( (exportColumns & ExportColumnsCls.ActivityDuration) != 0 )
					{	AppendExSeparator();
                        AppendExDuration(wilp.GetTotalDurationExact());
					}
					if ( (exportColumns & ExportColumnsCls.ActivityDurationQnt) != 0 )
					{	AppendExSeparator();
                        AppendExDuration(wilp.GetTotalDurationQnt());
					}
					if ( (exportColumns & ExportColumnsCls.ActivityValue) != 0 )
					{	AppendExSeparator();
                        AppendExRate(wilp.GetTotalValueExact());
					}
					if ( (exportColumns & ExportColumnsCls.ActivityValueQnt) != 0 )
					{	AppendExSeparator();
                        AppendExRate(wilp.GetTotalValueQnt());
					}
					AppendExLine();
				}
			}
			else
			{
				ExportColumnsCls maxColumns = MaxColumns(false);
				if ( (exportColumns & maxColumns) != exportColumns )
				{	throw new System.InvalidOperationException("ExportDataOp.ExecuteExport :: Invalid ExportColumns - 006.");
				}
                var wip = new WorkItemsProcessor(exportSettings);
                wip.SetupForTask(taskId);
                foreach (IDtoTask dtoItem in wip.GetWorkItems())
				{	
					AppendEx(taskPath);

					if ( (exportColumns & ExportColumnsCls.ProjectNickname) != 0 )
					{	AppendExSeparator();
						AppendEx(nickname);
					}
					// Start and finish times are written for every detail row whether or not their
					// column flags are set.
					AppendExSeparator();
					AppendEx(dtoItem.Started);
					AppendExSeparator();
					AppendEx(dtoItem.Finished);

					if ( (exportColumns & ExportColumnsCls.ActivityDuration) != 0 )
					{	AppendExSeparator();
						// Duration and value figures are computed against the effective range set
						// in the constructor.
						AppendExDuration(dtoItem.Duration((DbDateWn)dateEffFrom, (DbDateWn)dateEffTo));
					}
					if ( (exportColumns & ExportColumnsCls.ActivityDurationQnt) != 0 )
					{	AppendExSeparator();
						AppendExDuration(dtoItem.DurationQuant((DbDateWn)dateEffFrom, (DbDateWn)dateEffTo));
					}
					if ( (exportColumns & ExportColumnsCls.ActivityRate) != 0 )
					{	AppendExSeparator();
						AppendExRate(dtoItem.Rate);
					}
					if ( (exportColumns & ExportColumnsCls.ActivityValue) != 0 )
					{	AppendExSeparator();
						AppendExRate(dtoItem.Value((DbDateWn)dateEffFrom, (DbDateWn)dateEffTo));
					}
					if ( (exportColumns & ExportColumnsCls.ActivityValueQnt) != 0 )
					{	AppendExSeparator();
						AppendExRate(dtoItem.ValueQuant((DbDateWn)dateEffFrom, (DbDateWn)dateEffTo));
					}
					if ( (exportColumns & ExportColumnsCls.ActivityInvoiced) != 0 )
					{	AppendExSeparator();
						// A null invoiced flag becomes its own resource text, separate from the
						// yes and no texts.
						AppendEx(dtoItem.Invoiced.IsNull ? ExportWizardResx.InvoicedNull : ( dtoItem.Invoiced.ValueNative ? ExportWizardResx.InvoicedYes : ExportWizardResx.InvoicedNo ));
					}
					if ( (exportColumns & ExportColumnsCls.ActivityEvidence) != 0 )
					{	AppendExSeparator();
						AppendEx(dtoItem.Evidence.ValueNative);
					}
					if ( (exportColumns & ExportColumnsCls.ActivityDescription) != 0 )
					{	AppendExSeparator();
						AppendEx(dtoItem.Description.ValueNative);
					}
					AppendExLine();
				}
			}
		}


		void ExportHeaderRow()
		{	ExportColumnsCls whatExports = exportColumns;
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.TaskName);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ProjectNickname);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.SessionCount);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityStart);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityEnd);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityDuration);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityDurationQnt);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityRate);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityValue);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityValueQnt);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityInvoiced);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityEvidence);
			ExportHeaderRowName(ref whatExports,ExportColumnsCls.ActivityDescription);
			AppendExLine();
		}


		void AppendExLine()
		{
			streamWriter.WriteLine();
		}
		void AppendExSeparator()
		{
			streamWriter.Write(mSeparator);
		}

		void AppendEx( string contents )
		{
			streamWriter.Write(Quote(contents));
		}
		void AppendEx( DbTimeWn dateTime )
		{
			AppendEx(FormattingCenter.Date.Format(dateTime));
		}
		void AppendExRate( DbDecimalWn value )
		{
			AppendEx(FormattingCenter.Currency.ToString(value));
		}
		/// <summary>
		/// Hours and minutes are written as fractional numbers using the current culture: 90
		/// minutes gives 1.5 for hours or 90 for minutes. Any other setting uses the shared export
		/// duration format.
		/// </summary>
		void AppendExDuration( TimeSpan ts )
		{
			if ( exportSettings.ExportedDurationFmt == StxExportedDurationFormatting.Hours )
			{	AppendEx(ts.TotalHours.ToString());
			}
			else if ( exportSettings.ExportedDurationFmt == StxExportedDurationFormatting.Minutes )
			{	AppendEx(ts.TotalMinutes.ToString());
			}
			else
			{
				AppendEx(FormattingCenter.Duration.FormatForExport(ts));
			}
		}
		/// <summary>
		/// Numbers are written without quotes, unlike every string column.
		/// </summary>
		void AppendEx( int number )
		{
			streamWriter.Write(number.ToString());
		}

		/// <summary>
		/// Inner quotes are doubled and the whole value is wrapped in quotes, so He said "hi"
		/// becomes "He said ""hi""".
		/// </summary>
		string Quote( string src )
		{	return string.Format("\"{0}\"",src.Replace("\"","\"\""));
		}

		/// <summary>
		/// The resource manager is created on first use and reused after that. It loads resources
		/// named after the runtime type of this object.
		/// </summary>
		ResourceManager GetResManager()
		{
			if ( resourceManager == null )
			{	resourceManager = new System.Resources.ResourceManager(this.GetType());
			}
			return resourceManager;
		}

		/// <summary>
		/// The key is built from the flag name, for example Column_TaskName, so each header text
		/// needs a matching resource entry.
		/// </summary>
		string GetRowHeaderName( ExportColumnsCls exportedColumn )
		{	return GetResManager().GetString("Column_"+exportedColumn.ToString());
		}
		/// <summary>
		/// When the mask is set, it is cleared from the working flags before the name is written. A
		/// separator follows only while other flags remain, so the header has no trailing
		/// separator: with TaskName and ActivityDuration it writes the two names with one separator
		/// between them.
		/// </summary>
		void ExportHeaderRowName( ref ExportColumnsCls exportColumns, ExportColumnsCls exportMask )
		{	if ( (exportColumns & exportMask) != 0 )
			{	exportColumns &= ~exportMask;
				AppendEx(GetRowHeaderName(exportMask));
				if ( exportColumns != 0 )
				{	AppendExSeparator();
				}
			}
		}
	}
}
