/*
 * Factories for the AurigaException objects raised by argument, state and result checks, all under
 * module "AU-CHECK" and each with its own CheckPointCode. They return the exception rather than
 * throwing it, so callers write "throw CheckPoint.X(...)", which also works inside expressions
 * such as "?? throw". Each is NoInlining so that CallerInfo.GetCaller, two frames above itself,
 * lands on the method that made the check.
 */
using System;
using System.Runtime.CompilerServices;

namespace Soldetix.Auriga.Bs.Core
{

  public static class CheckPoint
  {

    /// <summary>
    /// Becomes the prefix of every message, followed by the four-digit number of the CheckPointCode
    /// member.
    /// </summary>
    private const string ModuleName = "AU-CHECK";

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException ParameterIsNull(string parameterName)
    {
      // Traced example: TypeFactory.CreateInstance(null) gives "[AU-CHECK-0007]
      // ([TypeFactory][CreateInstance]): Parameter (type) is null.", because ParameterIsNull is
      // position 7 in CheckPointCode.
      return AurigaException.Make(ModuleName, CheckPointCode.ParameterIsNull, CallerInfo.GetCaller(), "Parameter (" + parameterName + ") is null." );
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException ParameterOtherIsNull(string parameterName)
    {
      return AurigaException.Make(ModuleName, CheckPointCode.ParameterOtherIsNull, CallerInfo.GetCaller(), "Parameter [other] (" + parameterName + ") is null.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException ParameterDataTypeIsNull(string parameterName)
    {
      return AurigaException.Make(ModuleName, CheckPointCode.ParameterDataTypeIsNull, CallerInfo.GetCaller(), "Parameter [data type] (" + parameterName + ") is null.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException ParameterIntPtrIsNull(string parameterName)
    {
      return AurigaException.Make(ModuleName, CheckPointCode.ParameterIntPtrIsNull, CallerInfo.GetCaller(), "Parameter [win32] (" + parameterName + ") is null.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException ParameterStrIsNullOrEmpty(string parameterName)
    {
      return AurigaException.Make(ModuleName, CheckPointCode.ParameterStrIsNullOrEmpty, CallerInfo.GetCaller(), "Parameter [str] (" + parameterName + ") is null or empty.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException ParameterArrIsEmpty(string parameterName)
    {
      return AurigaException.Make(ModuleName, CheckPointCode.ParameterArrIsEmpty, CallerInfo.GetCaller(), "Parameter [arr] (" + parameterName + ") is empty.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException ParameterIsOutOfRange(string parameterName, object outOfRangeValue)
    {
      // The value is formatted with its ToString, and string.Format prints a null value as empty
      // text.
      return AurigaException.Make(ModuleName, CheckPointCode.ParameterIsOutOfRange, CallerInfo.GetCaller(),
                                   string.Format("Parameter ({0}) is out of range ({1}).", parameterName, outOfRangeValue));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException VariableIsNull(string varName)
    {
      return AurigaException.Make(ModuleName, CheckPointCode.VariableIsNull, CallerInfo.GetCaller(), "Variable (" + varName + ") is null.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException VariableIsNotNull(string varName)
    {
      return AurigaException.Make(ModuleName, CheckPointCode.VariableIsNotNull, CallerInfo.GetCaller(), "Variable (" + varName + ") is not null.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException VariableIsOutOfRange(string variableName, object outOfRangeValue)
    {
      return AurigaException.Make(ModuleName, CheckPointCode.VariableIsOutOfRange, CallerInfo.GetCaller(),
                                   string.Format("Variable ({0}) is out of range ({1}).", variableName, outOfRangeValue));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException InvalidAppState(string invalidAppState)
    {
      // The argument is free text describing the state, inserted between the parentheses.
      return AurigaException.Make(ModuleName, CheckPointCode.InvalidAppState, CallerInfo.GetCaller(), "Invalid app state (" + invalidAppState + ").");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException InvalidNetFramework()
    {
      return AurigaException.Make(ModuleName, CheckPointCode.InvalidNetFramework, CallerInfo.GetCaller(), "Invalid NET Framework.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException SwitchCaseMissing(Enum missingCaseEnum)
    {
      return AurigaException.Make(ModuleName, CheckPointCode.SwitchCaseMissing, CallerInfo.GetCaller(),
                                   string.Format("Switch case is missing ({0}.{1}).", missingCaseEnum.GetType().Name, missingCaseEnum));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException MethodReturnedErrorCode(int errorCode)
    {
      // The code is printed in decimal here, while the hex variant below prints 255 as "FF".
      return AurigaException.Make(ModuleName, CheckPointCode.MethodReturnedErrorCode, CallerInfo.GetCaller(),
                                   string.Format("Method returned error code of {0}.", errorCode));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AurigaException MethodReturnedErrorCodeHex(System.Exception innerException, int errorCode)
    {
      // Unlike the other factories this uses GetGrandCaller, so the label names the method one
      // frame above whoever called this factory, and it also carries an inner exception.
      return AurigaException.Make(ModuleName, CheckPointCode.MethodReturnedErrorCodeHex, CallerInfo.GetGrandCaller(),
                                   string.Format("Method returned error code of {0:X}.", errorCode), innerException);
    }

  } // class

} // namespace
