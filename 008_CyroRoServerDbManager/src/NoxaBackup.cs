/*
 * Writes a database's tasks and work items into a gzip-compressed XML backup file, reads such a
 * file back into a database, and creates a new SQL Compact database from a script. BkpBase holds
 * what both directions share: the element and attribute names, the conversions from database value
 * types to text and back, and percentage progress reporting. BkpBackup first writes a header
 * element with database info and item counts. It then writes tasks recursively by parent id, and
 * each task element contains its work items followed by a nested tasks element for its children.
 * BkpRestore must be called in order: Init opens the reader, ReadHeader checks the format version
 * and reads the counts, and ReadData walks the nested elements, adding each task and then its work
 * items and subtasks. Restore reads different attributes depending on the file's version.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using Belsavo.Apps.Defs;
using CyroRo.Server.Recs;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Bs.Tools.IO;
using Soldetix.Auriga.Db.Core;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server.DbManager
{
	#region DbManagers

	/// <summary>
	/// Shared base for backup and restore: XML names, gzip-wrapped reader and writer factories, and
	/// symmetric value-to-text conversions.
	/// </summary>
	public abstract class BkpBase : DisposableOfManaged
	{
		/// <summary>
		/// Format version numbers, written as the backup element's version attribute; restore
		/// compares them to decide which attributes a file carries.
		/// </summary>
		public enum BackupVersionId
		{
			BackupVersionV1 = 1,
			BackupVersionV2,
			BackupVersionV3,
			/// <summary>
			/// Alias with value 3, so Enum.GetValues yields the value 3 twice and matching "3" sets
			/// the same value either way.
			/// </summary>
			BackupVersionNow = BackupVersionV3
		}

		public const string BackupLevel = "Classic";

		/// <summary>
		/// CloseOutput makes disposing the writer close the gzip stream and the file; entitized
		/// newlines keep line breaks inside attribute values intact on reading.
		/// </summary>
		protected static readonly XmlWriterSettings backupXmlSettings = new XmlWriterSettings
			{
				CloseOutput = true,
				NewLineHandling = NewLineHandling.Entitize,
				Indent = true
			};

		/// <summary>
		/// CloseInput lets disposing the reader release the file; skipping whitespace, comments and
		/// processing instructions means Read lands only on the nodes the strict structure checks
		/// expect, despite the indented output.
		/// </summary>
		protected static readonly XmlReaderSettings restoreXmlSettings = new XmlReaderSettings
			{
				CloseInput = true,
				IgnoreComments = true,
				IgnoreWhitespace = true,
				IgnoreProcessingInstructions = true
			};

		/// <summary>
		/// Boolean encoding: "0" false, "1" true, "-" null for the three-state type.
		/// </summary>
		private const string SerializeBoolF = "0";
		private const string SerializeBoolT = "1";
		private const string SerializeBoolN = "-";

		protected const string entityBackup = "backup";

		protected const string entityDbInfo = "dbinfo";
		protected const string entityDbInfoTime = "time";
		protected const string entityDbInfoLoc = "location";
		protected const string entityDbInfoGuid = "guid";
		protected const string entityDbInfoSid = "sid";
		protected const string entityDbInfoVer = "version";
		protected const string entityDbInfoLevel = "level";
		protected const string entityDbInfoCapWi = "wicount";
		protected const string entityDbInfoCapTask = "tskcount";
		
		protected const string propBackupVer = "version";
		/// <summary>
		///  neindexovat se, jinak se jen zvetsi doba komprese
		///  -> parent_id+name je vlastne index
		/// </summary>
		protected const string entityTasks = "tasks";
		protected const string entityTask = "task";

		protected const string propTaskName = "name";
		protected const string propTaskNickname = "nickname";
		protected const string propTaskDescription = "desc";
		protected const string propTaskOrder = "order";
		protected const string propTaskPinned = "pinned";
		protected const string propTaskFavourite = "favourite";
		protected const string propTaskContainer = "container";
		protected const string propTaskHidden = "hidden";
		protected const string propTaskRate = "rate";
		protected const string propTaskCreated = "created";
		protected const string propTaskInitInvoiced = "init_invoiced";

		protected const string entityWi = "workitem";

		protected const string propWiDesc = "desc";
		protected const string propWiStarted = "started";
		protected const string propWiFinished = "finished";
		protected const string propWiRate = "rate";
		protected const string propWiInvoicedBi = "invoiced";
		protected const string propWiInvoicedTri = "invoiced3";
		protected const string propWiEvidence = "evidence";

		/// <summary>
		/// File.Create truncates any existing file; the gzip stream owns the file stream, so
		/// disposing the writer releases everything.
		/// </summary>
		protected XmlWriter getXmlWriter(string backupFileLocation)
		{
			return XmlWriter.Create(
				new GZipStream(File.Create(backupFileLocation), CompressionMode.Compress, false),
				backupXmlSettings);
		}

		/// <summary>
		/// Mirror of getXmlWriter; a missing file throws here.
		/// </summary>
		protected XmlReader getXmlReader(string backupFileLocation)
		{
			return XmlReader.Create(
				new GZipStream(File.OpenRead(backupFileLocation), CompressionMode.Decompress),
				restoreXmlSettings);
		}

		// otypovani
		protected string Obj2Txt(DbTimeWn obj)
		{
			// Null becomes empty text; otherwise DateTime.ToBinary as a long, which keeps the
			// DateTime kind for FromBinary in Txt2NoxaTime.
			if (!obj.IsNotNull)
			{
				return string.Empty;
			}
			return obj.ValueNative.ToBinary().ToString();
		}

		/// <summary>
		/// Invariant "F2" formatting, e.g. 12.5 as "12.50", so the separator matches the invariant
		/// parse in Txt2NoxaDecimal.
		/// </summary>
		protected string Obj2Txt(DbDecimalWn obj)
		{
			return obj.ToString("F2", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Null becomes empty text, which Txt2NoxaInt reads back as null.
		/// </summary>
		protected string Obj2Txt(DbIntWn obj)
		{
			if (!obj.IsNotNull)
			{
				return string.Empty;
			}
			return obj.ValueNative.ToString();
		}

		protected string Obj2Txt(DbInt obj)
		{
			return obj.ValueNative.ToString();
		}

		protected string Obj2Txt(DbBool obj)
		{
			if (!obj.ValueNative)
			{
				return SerializeBoolF;
			}
			return SerializeBoolT;
		}
		
		/// <summary>
		/// Three-state: null is written as "-" so it can be told apart from false.
		/// </summary>
		protected string Obj2Txt(DbBoolWn obj)
		{
			if (obj.IsNull)
			{
				return SerializeBoolN;
			}
			if (!obj.ValueNative)
			{
				return SerializeBoolF;
			}
			return SerializeBoolT;			
		}

		protected string Obj2Txt(DbString obj)
		{
			return obj.ValueNative;
		}
		
		// deotypovani

		/// <summary>
		/// nikdy není null, pokud load prosel
		/// </summary>
		protected DbBool Txt2Boolean(string txt)
		{
			// Accepts only exact "0" or "1"; empty text or "-" throws a deserialize error.
			switch (txt)
			{
				case SerializeBoolF:
					return DbBool.False;

				case SerializeBoolT:
					return DbBool.True;

				default:
					throw ExceptionFactory.Restore_Deserialize("DbsBool", txt);
			}
		}

		/// <summary>
		/// Required integer: empty or malformed text fails int.Parse and is rethrown as a restore
		/// error with the original as inner exception.
		/// </summary>
		protected DbInt Txt2NoxaReqInt(string txt)
		{
			try
			{
				return int.Parse(txt);
			}
			catch (Exception e)
			{
				throw ExceptionFactory.Restore_Deserialize(e, "NoxaReqInt", txt);
			}
		}

		/// <summary>
		/// Accepts "0", "1" or "-"; anything else throws.
		/// </summary>
		protected DbBoolWn Txt2BoolTri(string txt)
		{
			switch (txt)
			{
				case SerializeBoolF:
					return DbBoolWn.False;

				case SerializeBoolT:
					return DbBoolWn.True;

				case SerializeBoolN:
					return DbBoolWn.Null;

				default:
					throw ExceptionFactory.Restore_Deserialize("DbBoolWn", txt);
			}
		}

		/// <summary>
		/// Empty text means null; other text must parse as int.
		/// </summary>
		protected DbIntWn Txt2NoxaInt(string txt)
		{
			if (txt.IsEmpty())
			{
				return DbIntWn.Null;
			}
			try
			{
				return int.Parse(txt);
			}
			catch (Exception e)
			{
				throw ExceptionFactory.Restore_Deserialize(e, "NoxaInt", txt);
			}
		}

		/// <summary>
		/// Empty text means null; otherwise parsed with the invariant culture used when writing.
		/// </summary>
		protected DbDecimalWn Txt2NoxaDecimal(string txt)
		{
			if (txt.IsEmpty())
			{
				return DbDecimalWn.Null;
			}
			try
			{
				return decimal.Parse(txt, CultureInfo.InvariantCulture);
			}
			catch (Exception e)
			{
				throw ExceptionFactory.Restore_Deserialize(e, "NoxaDecimal", txt);
			}
		}

		/// <summary>
		/// Inverse of the DbTimeWn writer: empty is null, else long.Parse then DateTime.FromBinary;
		/// either failure is wrapped as a restore error.
		/// </summary>
		protected DbTimeWn Txt2NoxaTime(string txt)
		{
			if (txt.IsEmpty())
			{
				return DbTimeWn.Null;
			}

			try
			{
				return DateTime.FromBinary(long.Parse(txt));
			}
			catch (Exception e)
			{
				throw ExceptionFactory.Restore_Deserialize(e, "NoxaTime", txt);
			}
		}

		/// <summary>
		/// Converts a count of processed items into percentage callbacks to the caller.
		/// </summary>
		protected class ProgressManager
		{
			private readonly Action<int> progressAction;
			private readonly int maxRange;
			private int position;
			private int lastReported;

			internal ProgressManager(Action<int> progressAction, int maxRange)
			{
				this.progressAction = progressAction;
				this.maxRange = maxRange;
			}

			/// <summary>
			/// reports every 20 items
			/// </summary>
			public void Forward()
			{
				// With no items there is nothing to report, and the division below is never
				// reached.
				if (maxRange == 0)
				{
					return;
				}
				// Checks only every 20th item and reports only a changed percentage; with maxRange
				// 5000, item 20 gives 0 (equal to the initial lastReported, so no call), and item
				// 60 gives 1 and is reported.
				if (++position%20 == 0)
				{
					var reportIt = 100*position/maxRange;
					if (reportIt != lastReported)
					{
						progressAction.Invoke(reportIt);
						lastReported = reportIt;
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes a complete backup of one database to a file.
	/// </summary>
	public sealed class BkpBackup : BkpBase
	{
		/// <param name="progressAction">reports % to caller</param>
		public void Backup(IDbaDatabase database, string backupFileLocation, Action<int> progressAction)
		{
			if (database == null)
			{
				throw CheckPoint.ParameterIsNull("database");
			}
			if (backupFileLocation.IsEmpty())
			{
				throw CheckPoint.ParameterStrIsNullOrEmpty("backupFileLocation");
			}

			// Any failure, including the left-tasks check, deletes the partial file and rethrows
			// the original exception.
			try
			{
				var ctx = new BackupContext
					{
						SqlLayer = SqlLayer.MakeInstance(database)
					};

				// Counts are taken before writing and serve both as the progress range and as
				// header values; restore later uses them for its own progress range.
				var noOfWorkItems = ctx.SqlLayer.WorkItemCount();
				var noOfProjects = ctx.SqlLayer.ProjectCount();

				using (var xtw = getXmlWriter(backupFileLocation))
				{
					ctx.Writer = xtw;
					ctx.Progress = new ProgressManager(progressAction, noOfWorkItems + noOfProjects);

					xtw.WriteStartElement(entityBackup);
					// "D" formatting writes the plain number, here "3", which
					// SetBackupVersionInContext matches on restore.
					xtw.WriteAttributeString(propBackupVer,
					                         ((int) BackupVersionId.BackupVersionV3).ToString("D"));

					var dbData = ctx.SqlLayer.DatabaseQuery();
					xtw.WriteStartElement(entityDbInfo);
					// Backup time in ToBinary form; ReadHeader reads it back through Txt2NoxaTime.
					xtw.WriteElementString(entityDbInfoTime, Obj2Txt(DbTimeWn.Now));
					xtw.WriteElementString(entityDbInfoLoc, database.Source);
					// DB_GUID is parsed by the Guid string constructor, so text that is no GUID
					// throws.
					xtw.WriteElementString(entityDbInfoGuid, new Guid(dbData.DB_GUID.ValueNative).ToString());
					xtw.WriteElementString(entityDbInfoSid, dbData.DB_SID.ValueNative);
					// The trimmed version string is what ReadHeader returns as Header.Version.
					xtw.WriteElementString(entityDbInfoVer, dbData.DB_VER.ValueNative.Trim());
					xtw.WriteElementString(entityDbInfoCapWi, noOfWorkItems.ToString());
					xtw.WriteElementString(entityDbInfoCapTask, noOfProjects.ToString());
					xtw.WriteElementString(entityDbInfoLevel, BackupLevel);
					// Closes dbinfo; restore expects exactly these child elements in this order.
					xtw.WriteEndElement();

					// backup tasks
					var projects = new List<RecordProject>(ctx.SqlLayer.ProjectEnumerate());
					backupByParent(ctx, projects, DbIntWn.Null);
					if (projects.Count > 0)
					{
						throw ExceptionFactory.BackupLeftTasks();
					}

					// Closes the root element; leaving the using block flushes the writer and
					// closes the gzip stream and file.
					xtw.WriteEndElement();
				}
			}
			catch
			{
				FileExtender.DeleteWithoutException(backupFileLocation);
				throw;
			}
		}

		/// <summary>
		/// State carried unchanged through the recursion.
		/// </summary>
		private sealed class BackupContext
		{
			public SqlLayer SqlLayer;
			public XmlWriter Writer;
			public ProgressManager Progress;
		}

		/// <summary>
		/// Always writes a tasks element for parentId's children, even if empty, so each task
		/// element ends with a nested tasks element after its work items; restore depends on this
		/// layout and order.
		/// </summary>
		private void backupByParent(BackupContext ctx, List<RecordProject> tasks, DbIntWn parentId)
		{
			// Children are taken out of the shared list so each task is written once and the
			// leftover check in Backup works.
			var usedTasks = new List<RecordProject>(tasks.Where(t => t.TSK_PARENT_ID == parentId));
			tasks.RemoveAll(t => t.TSK_PARENT_ID == parentId);

			ctx.Writer.WriteStartElement(entityTasks);
			foreach (var task in usedTasks)
			{
				ctx.Writer.WriteStartElement(entityTask);
				ctx.Writer.WriteAttributeString(propTaskName, Obj2Txt(task.TSK_NAME.ValueNative));
				ctx.Writer.WriteAttributeString(propTaskNickname, Obj2Txt(task.TSK_NICKNAME.ValueNative));
				ctx.Writer.WriteAttributeString(propTaskDescription, Obj2Txt(task.TSK_DESCRIPTION.ValueNative));
				ctx.Writer.WriteAttributeString(propTaskCreated, Obj2Txt(task.TSK_CREATED));
				ctx.Writer.WriteAttributeString(propTaskContainer, Obj2Txt(task.TSK_CONTAINER.ValueNative));
				// Pinned is derived: true when favourite exceeds ProjectRegular; restore reads it
				// only for files older than V3, which use favourite directly.
				ctx.Writer.WriteAttributeString(propTaskPinned, Obj2Txt(task.TSK_FAVOURITE.ValueNative > BkpConst.ProjectRegular));
				ctx.Writer.WriteAttributeString(propTaskFavourite, Obj2Txt(task.TSK_FAVOURITE));
				ctx.Writer.WriteAttributeString(propTaskHidden, Obj2Txt(task.TSK_HIDDEN.ValueNative));
				ctx.Writer.WriteAttributeString(propTaskRate, Obj2Txt(task.TSK_RATE));
				ctx.Writer.WriteAttributeString(propTaskOrder, Obj2Txt(task.TSK_ORDER));
				ctx.Writer.WriteAttributeString(propTaskInitInvoiced, Obj2Txt(task.TSK_INIT_INVOICED));
				// One Forward per task and per work item, matching the task-plus-work-item
				// progress range.
				ctx.Progress.Forward();

				foreach (var wi in ctx.SqlLayer.WorkItemEnumerateByTask(task.TSK_ID))
				{
					ctx.Writer.WriteStartElement(entityWi);
					ctx.Writer.WriteAttributeString(propWiStarted, Obj2Txt(wi.ACT_STARTED));
					ctx.Writer.WriteAttributeString(propWiFinished, Obj2Txt(wi.ACT_FINISHED));
					ctx.Writer.WriteAttributeString(propWiRate, Obj2Txt(wi.ACT_RATE));
					// Invoiced is written twice: a two-state value with null as false, read for V1
					// files, and the three-state invoiced3, read for later versions.
					ctx.Writer.WriteAttributeString(propWiInvoicedBi, Obj2Txt(wi.ACT_INVOICED.IsNotNull && wi.ACT_INVOICED.ValueNative));
					ctx.Writer.WriteAttributeString(propWiInvoicedTri, Obj2Txt(wi.ACT_INVOICED));
					ctx.Writer.WriteAttributeString(propWiEvidence, Obj2Txt(wi.ACT_EVIDENCE));
					ctx.Writer.WriteAttributeString(propWiDesc, Obj2Txt(wi.ACT_DESCRIPTION.ValueNative));
					ctx.Writer.WriteEndElement(); // workitem
					ctx.Progress.Forward();
				}

				// Child tasks go after this task's work items.
				backupByParent(ctx, tasks, task.TSK_ID);

				ctx.Writer.WriteEndElement(); // task
			}
			ctx.Writer.WriteEndElement(); // tasks
		}	
	}

	/// Restoruje Tasks a Workitems
	/// Nerestoruje DbInfo (to je pouze v protokolu), a ani nastaveni.
	/// Pokud z protokolu vyplyvala vetsi verze aplikace nez je ta aktualne spustena pak throws ex.
	public sealed class BkpRestore : BkpBase
	{
		#region definice mozneho zhrouceni restore - informativni

		/// <summary>
		/// Identifies which structure check failed; passed to the exceptions thrown during restore.
		/// </summary>
		internal enum InvStructureErr
		{
			NotXmlDeclaration,
			NoBackupVer,
			ExpectedBackup,
			ExpectedDbInfo,
			ExpectedDbInfoTime,
			ExpectedDbInfoLoc,
			ExpectedDbInfoGuid,
			ExpectedDbInfoSid,
			ExpectedDbInfoVer,
			ExpectedDbInfoCapWi,
			ExpectedDbInfoCapTask,
			ExpectedDbInfoLevel,
			ExpectedTasks,
			ExpectedNonEmptyTask,
			ExpectedCDATA,
			ExpectedEndDbInfo,
			ExpectedEndOfTask,
			ExpectedEndOfTasks,
			ExpectedEndOfDescription,
			ExpectedEndOfBackup,
			MissingTaskName,
			MissingTaskNickname,
			MissingTaskCreated,
			MissingTaskPinned,
			MissingTaskContainer,
			MissingTaskOrder,
			MissingTaskHidden,
			MissingTaskInitInvoiced,
			MissingTaskFavourite,
			MissingWiStared,
			MissingWiFinished,
			MissingWiInvoicedBi,
			MissingWiInvoicedTri,
		}

		#endregion

		/// <summary>
		/// MaxItems is set by ReadHeader and read by ReadData; BackupVersionId is set from the file
		/// and decides which attributes are read.
		/// </summary>
		private sealed class RestoreContext
		{
			public SqlLayer SqlLayer;

			public XmlReader Reader;
			public int MaxItems;
			public ProgressManager Progress;
			public BackupVersionId BackupVersionId;
		}

		/// <summary>
		/// Null until Init; every method except DisposeManaged dereferences it, so Init must come
		/// first.
		/// </summary>
		private RestoreContext ctx;

		/// <summary>
		/// Disposing the reader also closes the gzip stream and file because of CloseInput.
		/// </summary>
		protected override void DisposeManaged()
		{
			if (ctx != null)
			{
				if (ctx.Reader != null)
				{
					Disposer.Dispose(ref ctx.Reader);
				}
			}
			base.DisposeManaged();
		}

		/// <summary>
		/// The file is opened here, so a missing or unreadable file throws from Init.
		/// </summary>
		public void Init(IDbaDatabase database, string backupFileLocation)
		{
			ctx = new RestoreContext
				{
					SqlLayer = SqlLayer.MakeInstance(database),
					Reader = getXmlReader(backupFileLocation),
				};
		}

		/// <summary>
		/// Compares the text with each version's decimal form: "2" gives V2, while "4" or "02"
		/// matches nothing and throws, so files with an unknown version are rejected.
		/// </summary>
		private void SetBackupVersionInContext(string backupNumberStr)
		{
			foreach (BackupVersionId id in Enum.GetValues(typeof (BackupVersionId)))
			{
				if (((int) id).ToString("D") == backupNumberStr)
				{
					ctx.BackupVersionId = id;
					return;
				}
			}
			throw ExceptionFactory.Restore_InvBackupVersion(backupNumberStr);
		}

		public sealed class Header
		{
			public DateTime Time;
			public string Location;
			public string SID;
			public string Version;
			public string Level;
			public string Guid;
			public int NoTasks;
			public int NoWorkItems;
		}

		/// <summary>
		/// Reads in a fixed order. ReadElementString consumes an element and its end tag and leaves
		/// the reader on the next node, so only the time element is entered with readNext first.
		/// </summary>
		public Header ReadHeader()
		{
			readNext(r => r.NodeType == XmlNodeType.XmlDeclaration, InvStructureErr.NotXmlDeclaration);
			readNext(r => r.NodeType == XmlNodeType.Element && r.Name == entityBackup, InvStructureErr.ExpectedBackup);

			string backupVer = getAttribute(propBackupVer, InvStructureErr.NoBackupVer);
			SetBackupVersionInContext(backupVer);

			var result = new Header();
			readNext(r => r.NodeType == XmlNodeType.Element && r.Name == entityDbInfo, InvStructureErr.ExpectedDbInfo);

			readNext(r => r.NodeType == XmlNodeType.Element && r.Name == entityDbInfoTime, InvStructureErr.ExpectedDbInfoTime);
			result.Time = Txt2NoxaTime(readText(entityDbInfoTime, InvStructureErr.ExpectedDbInfoTime)).ValueNative;

			result.Location = readText(entityDbInfoLoc, InvStructureErr.ExpectedDbInfoLoc);
			result.Guid = readText(entityDbInfoGuid, InvStructureErr.ExpectedDbInfoGuid);
			result.SID = readText(entityDbInfoSid, InvStructureErr.ExpectedDbInfoSid);
			result.Version = readText(entityDbInfoVer, InvStructureErr.ExpectedDbInfoVer);

			// These parses are not wrapped, so a malformed count throws a plain format exception.
			result.NoWorkItems = int.Parse(readText(entityDbInfoCapWi, InvStructureErr.ExpectedDbInfoCapWi));
			result.NoTasks = int.Parse(readText(entityDbInfoCapTask, InvStructureErr.ExpectedDbInfoCapTask));
			result.Level = readText(entityDbInfoLevel, InvStructureErr.ExpectedDbInfoLevel);

			// The last readText already left the reader on the dbinfo end tag, so it is checked
			// without moving.
			confirmNode(r => r.NodeType == XmlNodeType.EndElement && r.Name == entityDbInfo, InvStructureErr.ExpectedEndDbInfo);
			// Header counts set the progress range for ReadData.
			ctx.MaxItems = result.NoTasks + result.NoWorkItems;
			return result;
		}

		/// <summary>
		/// Must follow ReadHeader, which leaves the reader after dbinfo and sets the version and
		/// MaxItems.
		/// </summary>
		public void ReadData(Action<int> progressAction)
		{
			ctx.Progress = new ProgressManager(progressAction, ctx.MaxItems);

			readNext(r => r.NodeType == XmlNodeType.Element && r.Name == entityTasks, InvStructureErr.ExpectedTasks);
			// An empty root tasks element means no tasks, and the next node must be the backup
			// end; otherwise RestoreTasks stops on the tasks end tag.
			if (!ctx.Reader.IsEmptyElement)
			{
				// if it is not empty
				RestoreTasks(null, false);
			}
			readNext(r => r.NodeType == XmlNodeType.EndElement && r.Name == entityBackup, InvStructureErr.ExpectedEndOfBackup);
		}

		/// <summary>
		/// Entered on a non-empty tasks start element and leaves on its end tag; parentIsHidden
		/// forces all descendants of a hidden task to be stored hidden.
		/// </summary>
		private void RestoreTasks(DbIntWn parentTaskId, bool parentIsHidden)
		{
			// The first child must be a non-empty task; task elements written by backup always
			// contain a nested tasks element, so they are never empty.
			readNext(r => r.NodeType == XmlNodeType.Element && r.Name == entityTask && !r.IsEmptyElement, InvStructureErr.ExpectedNonEmptyTask);

			while (true)
			{
				// Version branches: before V3, favourite is mapped from the pinned flag and
				// nickname is null; from V3, favourite is a required int and nickname is optional.
				// V1 files get false for init_invoiced. Description and rate are optional, and a
				// missing rate becomes null.
				var task = new RecordProject()
					{
						TSK_PARENT_ID = parentTaskId,
						TSK_NAME = getAttribute(propTaskName, InvStructureErr.MissingTaskName),
						// jonak wf, zanedbani kompatibility, jedine spravne je MissingTaskDescription
						TSK_DESCRIPTION = getAttribute(propTaskDescription),
						TSK_CREATED = Txt2NoxaTime(getAttribute(propTaskCreated, InvStructureErr.MissingTaskCreated)),
						TSK_FAVOURITE = ctx.BackupVersionId < BackupVersionId.BackupVersionV3
							                ? Txt2Boolean(getAttribute(propTaskPinned, InvStructureErr.MissingTaskPinned))
								                  .ValueNative ? BkpConst.ProjectPinned : BkpConst.ProjectRegular
							                : Txt2NoxaReqInt(getAttribute(propTaskFavourite, InvStructureErr.MissingTaskFavourite)),
						TSK_NICKNAME = ctx.BackupVersionId < BackupVersionId.BackupVersionV3 ? DbString.Null : getAttribute(propTaskNickname),
						TSK_CONTAINER = Txt2Boolean(getAttribute(propTaskContainer, InvStructureErr.MissingTaskContainer)),
						TSK_ORDER = Txt2NoxaInt(getAttribute(propTaskOrder, InvStructureErr.MissingTaskOrder)),
						TSK_HIDDEN = parentIsHidden || Txt2Boolean(getAttribute(propTaskHidden, InvStructureErr.MissingTaskHidden)).ValueNative,
						TSK_RATE = Txt2NoxaDecimal(getAttribute(propTaskRate)),	// optional
						TSK_INIT_INVOICED = ctx.BackupVersionId == BackupVersionId.BackupVersionV1 ? DbBoolWn.False : Txt2BoolTri(getAttribute(propTaskInitInvoiced, InvStructureErr.MissingTaskInitInvoiced)),
					};

				// A duplicate name or nickname aborts the whole restore; other results continue.
				switch (ctx.SqlLayer.ProjectAdd(task))
				{
					case ProjectAddModifyResult.DuplicateName:
						throw ExceptionFactory.Restore_DuplicateName(task.TSK_NAME);

					case ProjectAddModifyResult.DuplicateNickname:
						throw ExceptionFactory.Restore_DuplicateNickname(task.TSK_NICKNAME);
				}
				
				ctx.Progress.Forward();

				// RESTORE workitems of the Task, if there are any
				readNext();	// for sure, because even the empty task is not empty
				// After the step past the task's start tag, the reader is on either a work item or
				// the nested tasks element; work items carry only attributes, so one readNext
				// moves to the next sibling.
				while (ctx.Reader.NodeType == XmlNodeType.Element && ctx.Reader.Name == entityWi)
				{
					var wi =
						new RecordTask
							{
								ACT_PRJ_ID = task.TSK_ID,
								ACT_STARTED =
									Txt2NoxaTime(getAttribute(propWiStarted, InvStructureErr.MissingWiStared)),
								ACT_FINISHED =
									Txt2NoxaTime(getAttribute(propWiFinished, InvStructureErr.MissingWiFinished)),
								ACT_DESCRIPTION = getAttribute(propWiDesc),
								ACT_RATE = Txt2NoxaDecimal(getAttribute(propWiRate)), // optional
								ACT_INVOICED =
									(ctx.BackupVersionId == BackupVersionId.BackupVersionV1
										 ? (DbBoolWn) Txt2Boolean(getAttribute(propWiInvoicedBi, InvStructureErr.MissingWiInvoicedBi))
										 : Txt2BoolTri(getAttribute(propWiInvoicedTri, InvStructureErr.MissingWiInvoicedTri))),
								ACT_EVIDENCE =
									(ctx.BackupVersionId == BackupVersionId.BackupVersionV1
										 ? DbString.Null
										 : getAttribute(propWiEvidence)),
							};
					// Each work item is linked to its task through task.TSK_ID.
					ctx.SqlLayer.WorkItemAdd(wi);
					ctx.Progress.Forward();
					readNext();
				}
				// in case the Task is not empty but workitem(s) were not found
				if (ctx.Reader.NodeType == XmlNodeType.Element && ctx.Reader.Name == entityTasks &&!ctx.Reader.IsEmptyElement)
				{
					// Recurses with this task's effective hidden flag. An empty nested tasks
					// element is skipped, and the next readNext must land on the task end tag.
					RestoreTasks(task.TSK_ID, task.TSK_HIDDEN.ValueNative);
				}
				// A task without a nested tasks element fails here, because the reader is already
				// on the task end tag and moves past it.
				readNext(r => r.NodeType == XmlNodeType.EndElement && r.Name == entityTask, InvStructureErr.ExpectedEndOfTask);
				readNext();
				// Only a non-empty sibling task continues the loop; anything else must be the end
				// of the enclosing tasks element.
				if (ctx.Reader.NodeType != XmlNodeType.Element || ctx.Reader.Name != entityTask || ctx.Reader.IsEmptyElement)
				{
					// next is not non-empty task => finish reading down & continue in level above
					break;
				}
			}

			// in case of nested task empty move to next node after task
			// or if task is empty finish element here
			if (ctx.Reader.NodeType != XmlNodeType.EndElement || ctx.Reader.Name != entityTasks)
			{
				// Any other node here aborts the restore, including an empty task element.
				throw ExceptionFactory.Restore_UnexpectedNode(ctx.Reader.NodeType, ctx.Reader.Name, InvStructureErr.ExpectedEndOfTasks);
			}
		}

		/// <summary>
		/// Reads a text-only element with the given name; any reader exception becomes a structure
		/// error carrying err.
		/// </summary>
		private string readText(string entityName, InvStructureErr err)
		{
			try
			{
				return ctx.Reader.ReadElementString(entityName);
			}
			catch
			{
				throw ExceptionFactory.Restore_CheckStructure(err);
			}
		}

		/// <summary>
		/// Optional attribute: an absent attribute gives null before Norm is applied.
		/// </summary>
		private string getAttribute(string attrName)
		{
			return ctx.Reader.GetAttribute(attrName).Norm();
		}

		/// <exception cref="BdgDbaException">Restore Unexpected EOF</exception>
		private void readNext()
		{
			if (!ctx.Reader.Read())
			{
				throw ExceptionFactory.Restore_EOF();
			}
		}

		/// <summary>
		/// Required attribute: absent or empty text both throw a structure error carrying err.
		/// </summary>
		private string getAttribute(string attrName, InvStructureErr err)
		{
			var val = ctx.Reader.GetAttribute(attrName);
			if (val.IsEmpty())
			{
				throw ExceptionFactory.Restore_CheckStructure(err);
			}
			return val;
		}

		/// <exception cref="BdgDbaException">Restore Unexpected EOF</exception>
		/// <exception cref="BdgDbaException">Unexpected XML node</exception>
		private void readNext(Func<XmlReader, bool> checkAction, InvStructureErr err)
		{
			if (!ctx.Reader.Read())
			{
				throw ExceptionFactory.Restore_EOF();
			}
			confirmNode(checkAction, err);
		}

		/// <exception cref="BdgDbaException">Unexpected XML node</exception>
		private void confirmNode(Func<XmlReader, bool> checkAction, InvStructureErr err)
		{
			if (!checkAction.Invoke(ctx.Reader))
			{
				throw ExceptionFactory.Restore_CheckStructure(err);
			}
		}
	}

	#endregion

	#region DatabaseCreator

	/// <summary>
	/// Creates a new SQL Compact database and fills it with the creation script.
	/// </summary>
	public static class DatabaseCreator
	{
		public static void CreateSQLCE(DatabaseCreatorInfo info)
		{
			DatabaseCreatorInfo.Check("DatabaseCreator.CreateSQLCE", info);

			var driver = DbaDrivers.Ptr.GetDriver(DbaEngine.MsSqlCompact);
			// Deletes any existing database at the location before creating a new one, so existing
			// data there is lost.
			driver.DeleteDatabase(new DbaSpecification(info.Location, DbaOpenMode.Unspecified, null));
			driver.CreateDatabase(new DbaSpecification(info.Location, DbaOpenMode.Unspecified, info.PasswordTxt));

			try
			{
				var initVer = ApkDbVersion.GetVersion().ToString();
				using (var db = driver.GetDatabase())
				{
					db.Open(new DbaSpecification(info.Location, DbaOpenMode.ReadWrite, info.PasswordTxt));

					using (var cmd = db.CreateCommand(
						ResourceLoader.LoadString(Conversion.Scripts.ScriptName.CreateDatabase, "sql")))
					{
						// The new GUID is stored as text; backups later parse DB_GUID back with
						// the Guid string constructor.
						cmd.AddParam("@GUID", (DbString) Guid.NewGuid());
						cmd.AddParam("@SID", (DbString) info.Ident);
						cmd.AddParam("@VERSION", (DbString) initVer);
						cmd.RunBatchQuery();
					}
				}
			}
			catch
			{
				// If the script fails, the half-built database is deleted and the original
				// exception is rethrown.
				driver.DeleteDatabase(new DbaSpecification(info.Location, DbaOpenMode.Unspecified, null));
				throw;
			}
		}
	}

	#endregion
}
