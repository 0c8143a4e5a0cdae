/*
 * Exception carrying a module string and an enum code, with its message built once at construction
 * as "[module-code] (caller): text". Callers go through the two Make factories; the private
 * constructor formats the message with CalcMessage before storing Module and Code, and Is compares
 * the stored code.
 */
using System;
using System.Diagnostics;

namespace Soldetix.Auriga.Bs.Core
{

  public sealed class AurigaException : Exception
  {
    [DebuggerStepThrough]
    private AurigaException(string exModule, Enum exCode, string caller, string message, Exception inner)
                         : base(CalcMessage(exModule, exCode, caller, message), inner)
    {
      Module = exModule;
      Code = exCode;
    }

    public string Module { get; }
    public Enum Code { get; }

    public bool Is(Enum code)
    {
      // Enum.Equals also requires the same enum type, so equal numbers from two different enums do
      // not match.
      return Code.Equals(code);
    }

    [DebuggerStepThrough]
    public static AurigaException Make(string exModule, Enum exCode, string caller, string message, Exception innerException = null)
    {
      return new AurigaException(exModule, exCode, caller, message, innerException);
    }

    [DebuggerStepThrough]
    public static AurigaException Make(string exModule, Enum exCode, string message, Exception innerException = null)
    {
      return new AurigaException(exModule, exCode, null, message, innerException);
    }

    [DebuggerStepThrough]
    private static string CalcMessage(string exModule, IConvertible exCode, string caller, string message)
    {
      // The code is printed as its integer padded to four digits. For example, module "AU-CHECK",
      // code 7, caller "[A][B]" and message "x" give "[AU-CHECK-0007] ([A][B]): x", and a null
      // caller drops the parenthesised part.
      return string.Format("[{0}-{1:0000}] {2}{3}",
                                exModule,
                                exCode.ToInt32(null),
                                caller != null ? "(" + caller + "): " : string.Empty,
                                message);
    }

  } // class

} // namespace
