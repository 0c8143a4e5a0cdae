/*
 * Factory helpers wrap BusinessException.Make, pairing a resource message with an error code, an
 * inner exception or an export file name.
 */
using System;

using Soldetix.Auriga.Bs.Core;

using CyroRo.Server;

namespace CyroRo.Apps.OldAssembly
{
	internal static class ExceptionBusiness
	{
		internal static BusinessException MsSqlCompactInvalidPassword()
		{
			return BusinessException.Make( ExceptionBusinessCodes.Password,
				ExceptionBusinessResx.MsSqlCompactInvalidPassword );
		}

		internal static BusinessException NewVersionCheckFailed( Exception innerExc )
		{
			return BusinessException.Make( innerExc, ExceptionBusinessResx.NewVersionCheckFailed );
		}

		/// <summary>
		/// Passes the file name after the resource message, along with the exception that stopped
		/// the save.
		/// </summary>
		internal static BusinessException CannotSaveExportFile( string exportFileName, Exception innerExc )
		{
			return BusinessException.Make( innerExc, ExceptionBusinessResx.CannotSaveExportFile, exportFileName );
		}
	}
}
