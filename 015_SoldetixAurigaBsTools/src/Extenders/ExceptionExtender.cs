/*
 * Turns an exception and its InnerException chain into text, one "» message" line per level with
 * the outermost first; IsBusiness passes the code check on to BusinessException.
 */
using Soldetix.Auriga.Bs.Core;
using System;

using System.Text;

namespace Soldetix.Auriga.Bs.Tools.Extenders
  {
  public static class ExceptionExtender
    {
    public static string GetMultilineDesc(this Exception? ex)
      {
      if (ex == null)
        return string.Empty;

      StringBuilder sb = new StringBuilder();

      while (ex != null)
        {
        sb.Append("» ");
        sb.AppendLine(ex.Message);

        ex = ex.InnerException;
        }

      return sb.ToString();
      }

    public static bool IsBusiness(this Exception? ex, Enum code) => BusinessException.IsBusiness(ex, code);
    }
  }
