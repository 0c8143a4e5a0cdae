/*
 * Builds the AurigaException objects this module throws. Each one is tagged with the "AU-TOOLS"
 * module name, a code from ExceptionsTools and a formatted message, and has no inner exception.
 * Callers write throw Exceptions.X(...), so each helper only builds and returns the exception.
 * Most factories also pass a CallerInfo location: AppInfoNotInitialized uses GetCaller and the
 * others use GetGrandCaller. MultipleAttributesOnAssembly passes no location and calls Make with
 * four arguments instead of five.
 */
using Soldetix.Auriga.Bs.Core;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using static Soldetix.Auriga.Bs.Core.AurigaException;

namespace Soldetix.Auriga.Bs.Tools
  {
  /// <summary>
  /// Class that makes easier to instantiate <see cref="AurigaException"/> classes
  /// </summary>
  internal static class Exceptions
    {
    #region Private static area ===================================================================================

    /// <summary>
    /// Module tag placed in every exception built here.
    /// </summary>
    private const string ModuleName = "AU-TOOLS";

    /// <summary>
    /// NoInlining keeps each factory as its own stack frame in optimised builds, so the caller
    /// lookups made inside it start from the same frame wherever the factory is used.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException AppInfoNotInitialized() => Make(ModuleName,
                                                                    ExceptionsTools.AppInfoNotInitialized,
                                                                    CallerInfo.GetCaller(),
                                                                    $"Application info has not been initialized.",
                                                                    null);

    /// <summary>
    /// Thrown by ThrowIfDisposed in DisposableOfManaged and DisposableOfNative. The message uses
    /// GetType().FullName, so a subclass such as DisposingTracker is reported under its own name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException ObjectDisposed(Type type) => Make(ModuleName,
                                                                      ExceptionsTools.ObjectDisposed,
                                                                      CallerInfo.GetGrandCaller(),
                                                                      $"Object of type '{type.FullName}' has already been disposed.",
                                                                      null);

    /// <summary>
    /// Raised by AssemblyExtension.GetSingleAttribute when more than one matching attribute is
    /// found. The assembly is named by its simple name from GetName(), and no caller location is
    /// recorded.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException MultipleAttributesOnAssembly(Type attributeType, Assembly assembly) => Make(ModuleName,
                                                                                                                 ExceptionsTools.MultipleAttributesOnAssembly,
                                                                                                                 $"Multiple '{attributeType.FullName}' attributes found on assembly '{assembly.GetName().Name}'.",
                                                                                                                 null);

    /// <summary>
    /// Raised by TypeExtension.GetSingleAttribute, which passes the Type itself as the MemberInfo,
    /// so member.Name is the short type name without its namespace.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException MultipleAttributesOnMember(Type attributeType, MemberInfo member) => Make(ModuleName,
                                                                                                               ExceptionsTools.MultipleAttributesOnMember,
                                                                                                               CallerInfo.GetGrandCaller(),
                                                                                                               $"Multiple '{attributeType.FullName}' attributes found on member '{member.Name}'.",
                                                                                                               null);

    /// <summary>
    /// Raised by ResourceLoader.LoadString(Assembly, string) when GetManifestResourceStream returns
    /// null for the id.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException ResourceDoesNotExistsByAssembly(string resourceName, Assembly assembly) => Make(ModuleName,
                                                                                                                    ExceptionsTools.ResourceDoesNotExistsByAssembly,
                                                                                                                    CallerInfo.GetGrandCaller(),
                                                                                                                    $"Resource '{resourceName}' cannot be loaded from assembly '{assembly.GetName().Name}'.",
                                                                                                                    null);
    /// <summary>
    /// Raised by LoadString(Type, string), which LoadString(Enum, string) also calls. The message
    /// shows the id as passed in, before the type's namespace is applied to it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException ResourceDoesNotExistsByType(string resourceName, Type referenceType) => Make(ModuleName,
                                                                                                                ExceptionsTools.ResourceDoesNotExistsByType,
                                                                                                                CallerInfo.GetGrandCaller(),
                                                                                                                $"Resource '{resourceName}' cannot be loaded by referred type '{referenceType.FullName}'.",
                                                                                                                null);

    #endregion
    }
  }
