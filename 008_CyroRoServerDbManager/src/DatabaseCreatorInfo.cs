/*
 * Carries the settings for creating a database (location, ident, optional password, optional
 * restore file), and Check validates them. Check throws at the first rule broken.
 */
using System;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Db.Inter;

namespace CyroRo.Server.DbManager
{
    public sealed class DatabaseCreatorInfo
    {
        public string Location { get; set; }

        public string Ident { get; set; }

        public string PasswordTxt { get; set; }

        public bool Restore { get; set; }

        public string RestoreFile { get; set; }

        /// <summary>
        /// Rules are checked in order: info, Location, Ident, password, then restore; only the
        /// first failure is reported.
        /// </summary>
        internal static void Check(string procedureName, DatabaseCreatorInfo info)
        {
            if (info == null)
                throw CheckPoint.ParameterIsNull("info");
            if (string.IsNullOrEmpty(info.Location))
                throw CheckPoint.ParameterStrIsNullOrEmpty("info.Location");
            // Rejects leading or trailing whitespace, e.g. " C:\Db", and reports "Trimmable" as
            // the reason.
            if (info.Location != info.Location.Trim())
                throw CheckPoint.ParameterIsOutOfRange("info.Location", "Trimmable");
            if (string.IsNullOrEmpty(info.Ident))
                throw CheckPoint.ParameterStrIsNullOrEmpty("info.Ident");
            if (info.Ident != info.Ident.Trim())
                throw CheckPoint.ParameterIsOutOfRange("info.Ident", "Trimmable");
            // A 9-character ident fails here and reports 9 as the out-of-range value.
            if (info.Ident.Length > 8)
                throw CheckPoint.ParameterIsOutOfRange("info.Ident", info.Ident.Length);
            // A null or empty password skips both password checks, so no password is a valid
            // choice.
            if (!string.IsNullOrEmpty(info.PasswordTxt))
            {
                // The length limit comes from the SQL Server Compact metrics.
                var maxPasswordLength = DbaMetrics.Instance[DbaEngine.MsSqlCompact].MaxPasswordLength;
                if (info.PasswordTxt != info.PasswordTxt.Trim())
                    throw CheckPoint.ParameterIsOutOfRange("info.PasswordTxt", "Trimmable");
                if (info.PasswordTxt.Length > maxPasswordLength)
                    throw CheckPoint.ParameterIsOutOfRange("info.PasswordTxt", info.PasswordTxt.Length);
            }
            // The restore flag and the file name must agree in both directions: no file without
            // the flag, and no flag without a file.
            if (!info.Restore && info.RestoreFile.IsRegular())
                throw CheckPoint.ParameterIsOutOfRange("info.Restore", "Unexpected restore file name");
            if (info.Restore && info.RestoreFile.IsEmpty())
                throw CheckPoint.ParameterIsOutOfRange("info.Restore", "No restore file name");
        }
    }
}
