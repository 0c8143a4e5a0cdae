/*
 * Builds the ApplicationException instances used for conversion and backup/restore failures by
 * filling ExceptionFactoryResx message templates with the given values. The methods return the
 * exception instead of throwing it, so call sites write throw ExceptionFactory.NoSourceStep(...),
 * as GetSteps does. Arguments fill the placeholders in the order passed, so each resource template
 * must expect that order and count.
 */
using System;
using System.Xml;
using Soldetix.Auriga.Db.Types;

namespace CyroRo.Server.DbManager
{
    internal static class ExceptionFactory
    {
        /// <summary>
        /// Used by GetSteps when the source version is not in the accepted list.
        /// </summary>
        internal static Exception NoSourceStep(Version version)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.NoSourceStep, version));
        }

        /// <summary>
        /// Used by GetSteps when the target version is not the newest conversion level.
        /// </summary>
        internal static Exception NoTargetStep(Version version)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.NoTargetStep, version));
        }

        /// <summary>
        /// Formats the version found first and the expected version second.
        /// </summary>
        internal static Exception DatabaseVerChanged(Version dbVer, Version dbExpected)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.DatabaseVerChanged, dbVer, dbExpected));
        }

        internal static Exception BackupLeftTasks()
        {
            return new ApplicationException(ExceptionFactoryResx.BackupLeftTasks);
        }

        internal static Exception Restore_EOF()
        {
            return new ApplicationException(ExceptionFactoryResx.Restore_EOF);
        }

        /// <summary>
        /// The enum value is formatted as its name through string.Format.
        /// </summary>
        internal static Exception Restore_CheckStructure(BkpRestore.InvStructureErr err)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.Restore_CheckStructure, err));
        }

        internal static Exception Restore_InvBackupVersion(string ver)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.Restore_InvBackupVersion, ver));
        }

        internal static Exception Restore_Deserialize(string typeName, string value)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.Restore_Deserialize, typeName, value));
        }

        /// <summary>
        /// Same message as the overload above, but keeps the caught exception as InnerException so
        /// its detail is not lost.
        /// </summary>
        internal static Exception Restore_Deserialize(Exception innerEx, string typeName, string value)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.Restore_Deserialize, typeName, value), innerEx);
        }

        /// <summary>
        /// Fills three placeholders: node type, node name, then the structure error.
        /// </summary>
        internal static Exception Restore_UnexpectedNode(XmlNodeType xmlNodeType, string xmlNodeName, BkpRestore.InvStructureErr err)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.Restore_UnexpectedNode, xmlNodeType, xmlNodeName, err));
        }

        /// <summary>
        /// The DbString is formatted through its own ToString.
        /// </summary>
        internal static Exception Restore_DuplicateName(DbString tskName)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.Restore_DuplicateName, tskName));
        }

        internal static Exception Restore_DuplicateNickname(DbString tskNickname)
        {
            return new ApplicationException(string.Format(ExceptionFactoryResx.Restore_DuplicateNickname, tskNickname));
        }
    }
}
