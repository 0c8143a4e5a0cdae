/*
 * Error codes for CheckPoint exceptions. Each member's zero-based position is the four-digit
 * number shown in the message, so inserting or reordering members renumbers the messages.
 */
namespace Soldetix.Auriga.Bs.Core
{

  public enum CheckPointCode
  {
    InvalidAppState,
    InvalidNetFramework,
    MethodReturnedErrorCode,
    MethodReturnedErrorCodeHex,
    ParameterArrIsEmpty,
    ParameterDataTypeIsNull,
    ParameterIntPtrIsNull,
    ParameterIsNull,
    ParameterIsOutOfRange,
    ParameterOtherIsNull,
    ParameterStrIsNullOrEmpty,
    SwitchCaseMissing,
    VariableIsNotNull,
    VariableIsNull,
    VariableIsOutOfRange,
  } // enum

} // namespace
