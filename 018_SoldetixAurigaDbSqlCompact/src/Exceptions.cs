/*
 * Factories for the AurigaException values this module raises, each tagged with ModuleName and an
 * error code. Specification and mode errors use this module's ExceptionsDbSqlCompact codes and
 * pass the grand caller from CallerInfo. Directive, file and password errors pass no caller, and
 * the file and password ones use shared ExceptionsDbCommon codes. NoInlining keeps each factory a
 * separate frame on the call stack.
 */
using System;
using System.Runtime.CompilerServices;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Db.Inter;
using Soldetix.Auriga.Db.Core;

namespace Soldetix.Auriga.Db.SqlCompact
{
	/// <summary>
	/// Error codes owned by this module, used only by the specification, mode and directive
	/// factories below.
	/// </summary>
	public enum ExceptionsDbSqlCompact
	{
		DbaSpecLongNewPassword,
		DbaSpecLongPassword,
		DbaSpecNoLocation,
		DbaSpecInvalidMode,
		MatchDirectiveFailed
	}

	internal static class Exceptions
	{
		/// <summary>
		/// Passed to every exception created here to mark it as coming from this module.
		/// </summary>
		private const String ModuleName = "AU-DBSQLCE";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AurigaException DbaSpecLongPassword(Int32 length, Int32 maxLength)
		{
			// With a length of 45 and a limit of 40, the message reads: Database password too long
			// (45/40).
			return AurigaException.Make(ModuleName, ExceptionsDbSqlCompact.DbaSpecLongPassword, CallerInfo.GetGrandCaller(), String.Format("Database password too long ({0}/{1}).", length, maxLength), null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AurigaException DbaSpecLongNewPassword(Int32 length, Int32 maxLength)
		{
			return AurigaException.Make(ModuleName, ExceptionsDbSqlCompact.DbaSpecLongNewPassword, CallerInfo.GetGrandCaller(), String.Format("New database password too long ({0}/{1}).", length, maxLength), null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AurigaException DbaSpecNoLocation()
		{
			return AurigaException.Make(ModuleName, ExceptionsDbSqlCompact.DbaSpecNoLocation, CallerInfo.GetGrandCaller(), "No database location specified.", null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AurigaException DbaSpecInvalidMode(DbaOpenMode mode)
		{
			// The mode appears by its enum name, the value that OpenModeToString could not
			// translate.
			return AurigaException.Make(ModuleName, ExceptionsDbSqlCompact.DbaSpecInvalidMode, CallerInfo.GetGrandCaller(), String.Format("Invalid open mode '{0}'.", mode), null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AurigaException MatchDirectiveFailed(Exception innerException)
		{
			return AurigaException.Make(ModuleName, ExceptionsDbSqlCompact.MatchDirectiveFailed, "MatchesDirectiveFailed on SQLCE.", innerException);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AurigaException DatabaseNotFound(Exception innerException, String filename)
		{
			// For a file a.sdf the message reads: MsSqlCompact database file 'a.sdf' not found.
			return AurigaException.Make(ModuleName, ExceptionsDbCommon.DatabaseNotFound, String.Format("{0} database file '{1}' not found.", DbaEngine.MsSqlCompact, filename), innerException);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AurigaException FileAccessDenied(Exception innerException, String filename)
		{
			return AurigaException.Make(ModuleName, ExceptionsDbCommon.FileAccessDenied, String.Format("{0} database access denied on file '{1}'.", DbaEngine.MsSqlCompact, filename), innerException);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AurigaException FileSharingViolation(Exception innerException, String filename)
		{
			return AurigaException.Make(ModuleName, ExceptionsDbCommon.FileSharingViolation, String.Format("{0} database sharing violation on file '{1}'.", DbaEngine.MsSqlCompact, filename), innerException);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AurigaException InvalidPassword(Exception innerException)
		{
			// No file name is given, so the message names only the engine.
			return AurigaException.Make(ModuleName, ExceptionsDbCommon.InvalidPassword, String.Format("Invalid database password ({0}).", DbaEngine.MsSqlCompact), innerException);
		}
	}
}
