/*
 * Builds this module's exceptions. Each internal factory returns an AurigaException without
 * throwing it, tagged with the module name, a code from the public enum, caller information and a
 * formatted message, so call sites write throw Exceptions.NoTypeConversion(type). Only
 * TypeConversionFailed also passes along the exception it wraps.
 */
using Soldetix.Auriga.Bs.Core;
using System;
using System.Runtime.CompilerServices;

namespace Soldetix.Auriga.Db.Types {
  public enum ExceptionsDbTypes {
    InvalidTypeInitializer,
    NoNativeValue,
    NullInitializer,
    NullOperand,
    NoTypeConversion,
    TypeConversionFailed,
    DecimalToIntFailed
  }

  internal static class Exceptions {

    /// <summary>
    /// Module tag passed to every exception built here.
    /// </summary>
    private const string ModuleName = "AU-DBTYPES";

    /// <summary>
    /// NoInlining keeps each factory as its own stack frame, so the caller lookup made from inside
    /// it starts from a fixed frame.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException NullOperand(string operandName) {
      return AurigaException.Make(ModuleName, ExceptionsDbTypes.NullOperand, CallerInfo.GetGrandCaller(),
                      $"Null operand ({operandName}) not allowed in operator.");
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException InvalidTypeInitializer(Type initType) {
      return AurigaException.Make(ModuleName, ExceptionsDbTypes.InvalidTypeInitializer, CallerInfo.GetGrandCaller(),
        $"Invalid initializer of type '{initType.FullName}'.");
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException NullInitializer() {
      return AurigaException.Make(ModuleName, ExceptionsDbTypes.NullInitializer, CallerInfo.GetGrandCaller(),
        $"Null initializer.");
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException NoNativeValue() {
      return AurigaException.Make(ModuleName, ExceptionsDbTypes.NoNativeValue, CallerInfo.GetGrandCaller(),
         "Object has no native value.");
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException NoTypeConversion(Type ttype) {
      return AurigaException.Make(ModuleName, ExceptionsDbTypes.NoTypeConversion,CallerInfo.GetGrandCaller(),
        $"No conversion for target type '{ttype.FullName}'.");
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException TypeConversionFailed(Exception exception,  Type ttype, string stype) {
      return AurigaException.Make(ModuleName, ExceptionsDbTypes.TypeConversionFailed, CallerInfo.GetGrandCaller(),
        $"Conversion from type '{stype}' to type '{ttype.FullName}' failed.",
        exception);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException DecimalToIntFailed(decimal value) {
      return AurigaException.Make(ModuleName, ExceptionsDbTypes.DecimalToIntFailed, CallerInfo.GetGrandCaller(),
        string.Format("Conversion from {0} to Int32 failed.", value));
    }
  }
}
