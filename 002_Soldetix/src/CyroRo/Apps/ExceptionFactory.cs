/*
 * Builds, but does not throw, the exceptions this assembly raises, so a caller writes throw
 * ExceptionFactory.Name(...). Each method takes its message text from the ExceptionFactoryResx
 * resources. Where it has arguments, it fills them into that text with string.Format in the order
 * they are passed. The methods that take an Exception pass it on as the inner exception, so the
 * original failure and its stack trace are kept. All but one return an ApplicationException.
 */
using System;

using Soldetix.Builder.Framework.Forms;

using CyroRo.Apps.Config;

namespace CyroRo.Apps
{
  /// <summary>
  /// Exceptions (-factory) of this Assembly
  /// </summary>
  internal static class ExceptionFactory
  {
    /// <summary>
    /// The enum value is boxed into string.Format and rendered through its ToString, so a value
    /// that is not a defined member shows up as its number.
    /// </summary>
    internal static Exception URD_InvalidDialogResult(InformationDialog.ResButton dialogResult)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.URD_InvalidDialogResult,
                                  dialogResult));
    }

    internal static Exception ConfigNotifier_UnknownId(ConfigNotifier.Id invalidId)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.ConfigNotifier_UnknownId,
                                  invalidId));
    }

    /// <summary>
    /// With no arguments the resource text is used as is, without string.Format, so braces in that
    /// text need no escaping.
    /// </summary>
    internal static Exception ChangeLog_EmptyLog()
    {
      return new ApplicationException(
                    ExceptionFactoryResx.ChangeLog_EmptyLog);
    }

    internal static Exception License_CannotFindName()
    {
      return new ApplicationException(
                    ExceptionFactoryResx.License_CannotFindName);
    }

    /// <summary>
    /// The caught exception becomes InnerException, and the resource text is not formatted, so the
    /// details of the failure are found only in the inner exception.
    /// </summary>
    internal static Exception Updates_ContinuationTaskCheckFailed(Exception ex)
    {
      return new ApplicationException(
                    ExceptionFactoryResx.Updates_ContinuationTaskCheckFailed,
                    ex);
    }

    internal static Exception Updates_ContinuationTaskInstallFailed(Exception ex)
    {
      return new ApplicationException(
                    ExceptionFactoryResx.Updates_ContinuationTaskInstallFailed,
                    ex);
    }

    /// <summary>
    /// colActual is argument 0 and colExpected is argument 1 to string.Format, so swapping them at
    /// a call site swaps them in the message.
    /// </summary>
    internal static Exception ReportListView_InvColumnNum(int colActual, int colExpected)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.ReportListView_InvColumnNum,
                                  colActual,
                                  colExpected));
    }

    /// <summary>
    /// The type arrives as a string rather than a Type, so the caller decides how the name is
    /// rendered in the message.
    /// </summary>
    internal static Exception TextBoxWrapper_FromObject(string oType)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.TextBoxWrapper_FromObject,
                                  oType));
    }

    internal static Exception ButtonWrapper_FromObject(string oType)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.ButtonWrapper_FromObject,
                                  oType));
    }

    internal static Exception CheckBoxWrapper_FromObject(string oType)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.CheckBoxWrapper_FromObject,
                                  oType));
    }

    /// <summary>
    /// Unlike its neighbours this returns a plain Exception, so a handler that catches only
    /// ApplicationException will not catch it.
    /// </summary>
    internal static Exception CheckBoxWrapper_EmptyToObject()
    {
      return new Exception(ExceptionFactoryResx.CheckBoxWrapper_EmptyToObject);
    }

    internal static Exception ConfigItem_NullValue(string configName)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.ConfigItem_NullValue,
                                  configName));
    }

    internal static Exception ConfigNode_DuplicateItem(string itemName)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.ConfigNode_DuplicateItem,
                                  itemName));
    }

    /// <summary>
    /// The three XML strings are format arguments 0 to 2, in the order name, value, type name,
    /// while the underlying failure is kept as the inner exception.
    /// </summary>
    internal static Exception ConfigSerialize_Load(Exception ex, string xmlName, string xmlValue, string xmlTypeName)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.ConfigSerialize_Load,
                                  xmlName,
                                  xmlValue,
                                  xmlTypeName),
                    ex);
    }
    /// <summary>
    /// Only the XML name goes into the message; the write failure itself travels as the inner
    /// exception.
    /// </summary>
    internal static Exception ConfigSerialize_Save(Exception ex, string xmlName)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.ConfigSerialize_Save,
                                  xmlName),
                    ex);
    }

    /// <summary>
    /// The four InfoDialog builders share one shape: the procedure name is argument 0 of the
    /// resource text, so the message can name the procedure that raised it.
    /// </summary>
    internal static Exception InfoDialog_ButtonsAdded(string procedureName)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.InfoDialog_ButtonsAdded,
                                  procedureName));
    }

    internal static Exception InfoDialog_HelpAdded(string procedureName)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.InfoDialog_HelpAdded,
                                  procedureName));
    }
    internal static Exception InfoDialog_NoInformation(string procedureName)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.InfoDialog_NoInformation,
                                  procedureName));
    }

    internal static Exception InfoDialog_NoButtons(string procedureName)
    {
      return new ApplicationException(
                    string.Format(ExceptionFactoryResx.InfoDialog_NoButtons,
                                  procedureName));
    }
  }
}
