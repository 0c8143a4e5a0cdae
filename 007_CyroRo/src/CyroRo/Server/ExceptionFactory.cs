/*
 * Builds ApplicationException objects whose messages come from ExceptionFactoryResx resource
 * templates filled in with the caller's values. Each method only creates and returns the
 * exception, so the calling code must throw it. The methods keep no state and can be called in any
 * order. All but one message go through String.Format, so the placeholder indices in each resource
 * template decide where each argument appears.
 */
namespace CyroRo.Server
{
    using System;
    using CyroRo.Server.Library;

    internal static class ExceptionFactory
    {
        /// <summary>
        /// A null tableName does not raise an error here, because String.Format writes it as an
        /// empty string.
        /// </summary>
        internal static Exception DatabaseLayer_NullRecord(String tableName)
        {
            return new ApplicationException(
                String.Format(ExceptionFactoryResx.DatabaseLayer_NullReord, tableName));
        }

        internal static Exception DatabaseLayer_NullField(String fieldName)
        {
            return new ApplicationException(
                String.Format(ExceptionFactoryResx.DatabaseLayer_NullField, fieldName));
        }

        internal static Exception DatabaseLayer_BusinessRule(String businessRule)
        {
            return new ApplicationException(
                String.Format(ExceptionFactoryResx.DatabaseLayer_BusinessRule, businessRule));
        }

        internal static Exception DatabaseLayer_NullRecordId(String tableName)
        {
            return new ApplicationException(
                String.Format(ExceptionFactoryResx.DatabaseLayer_NullRecordId, tableName));
        }

        /// <summary>
        /// The four values become format items 0 to 3 in this order, so record "Customer", field
        /// "Name", actualLength 40 and maxLength 30 fill items 0, 1, 2 and 3.
        /// </summary>
        internal static Exception StringInitExceedsMaxChars(
            String record,
            String field,
            Int32 actualLength,
            Int32 maxLength)
        {
            return new ApplicationException(
                String.Format(ExceptionFactoryResx.StringInitExceedsMaxChars, record, field, actualLength, maxLength));
        }

        /// <summary>
        /// queryName appears in the message in whatever string form String.Format gives it.
        /// </summary>
        internal static Exception DatabaseQueryResolver_MissingDefs(SqlQueryName queryName)
        {
            return new ApplicationException(
                String.Format(ExceptionFactoryResx.DatabaseQueryResolver_MissingDefs, queryName));
        }

        internal static Exception DatabaseQueryResolver_MissingDef(SqlQueryName queryName, String defName)
        {
            return new ApplicationException(
                String.Format(ExceptionFactoryResx.DatabaseQueryResolver_MissingDef, queryName, defName));
        }

        internal static Exception DatabaseQueryResolver_WrongGroups(SqlQueryName queryName)
        {
            return new ApplicationException(
                String.Format(ExceptionFactoryResx.DatabaseQueryResolver_WrongGroups, queryName));
        }

        /// <summary>
        /// The resource text is used as it is, with no String.Format call, so any braces in it
        /// appear literally.
        /// </summary>
        internal static Exception DatabaseLayer_UnexpectedFailedDirective()
        {
            return new ApplicationException(
                ExceptionFactoryResx.DatabaseLayer_UnexpectedFailedDirective);
        }
    }
}
