/*
 * Exception for business-rule failures, tagged with an enum code that is StandardCode.None when
 * none is given. Every instance is built through a Make overload: some run string.Format on the
 * message with the given parameters, and some attach an inner exception. IsBusiness lets a catch
 * site test any exception for a business code without casting it first.
 */
using System;
using System.Diagnostics;

namespace Soldetix.Auriga.Bs.Core
{

  public class BusinessException : Exception
  {

    /// <summary>
    /// Single member, used as the code whenever Make gets no code, so Is(StandardCode.None) matches
    /// every such exception.
    /// </summary>
    public enum StandardCode { None, }

    [DebuggerStepThrough]
    private BusinessException(Exception inner, Enum code, string message) : base (message, inner)
    {
      Code = code;
    }

    public Enum Code { get; }

    /// <summary>
    /// V tomto bodu neříkám, zda je aktuální chyba business, to může být zjištěno později.
    /// Používá se pro ignorování vlastních výjimek, při opuštění metody/procedury.
    /// </summary>
    public bool Is(Enum code)
    {
      return Code.Equals(code);
    }

    [DebuggerStepThrough]
    public static BusinessException Make(string message)
    {
      return new BusinessException(null, StandardCode.None, message);
    }

    [DebuggerStepThrough]
    public static BusinessException Make(string message, params object[] messageParams)
    {
      // The message is a composite format string, so a literal brace in it must be doubled or
      // string.Format throws FormatException.
      return new BusinessException(null, StandardCode.None, string.Format(message, messageParams));
    }

    [DebuggerStepThrough]
    public static BusinessException Make(Enum code, string message)
    {
      return new BusinessException(null, code, message);
    }

    [DebuggerStepThrough]
    public static BusinessException Make(Enum code, string message, params object[] messageParams)
    {
      return new BusinessException(null, code, string.Format(message, messageParams));
    }

    [DebuggerStepThrough]
    public static BusinessException Make(Exception inner, string message)
    {
      return new BusinessException(inner, StandardCode.None, message);
    }

    [DebuggerStepThrough]
    public static BusinessException Make(Exception inner, string message, params object[] messageParams)
    {
      return new BusinessException(inner, StandardCode.None, string.Format(message, messageParams));
    }

    [DebuggerStepThrough]
    public static bool IsBusiness(Exception ex, Enum code)
    {
      var bex = ex as BusinessException;
      // A null or non-business exception yields false rather than throwing.
      return bex != null && bex.Is(code);
    }

  } // class

} // namespace
