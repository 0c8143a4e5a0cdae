using System;
using System.Linq;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace Soldetix.Auriga.Bs.Tools.Extenders
{
  /// <summary>
  /// Calss for methods extending standard base class String.
  /// </summary>
  public static class StringExtender
  {
    private const string Ellipsis = "...";

    private const int EllipsisLength = 3;

    private static readonly char[] _eolChars = {'\r', '\n'};

    public static bool EqualsCaseInsensitive(this string str1, string str2)
    {
      return string.Equals(str1, str2, StringComparison.CurrentCultureIgnoreCase);
    } // EqualsCaseInsensitive

    /// <summary>
    /// Keeps the last maxChars - 3 characters and puts "..." in front, so the result is exactly
    /// maxChars long. Example: "abcdefghij" with maxChars 6 gives "...hij". maxChars below 3
    /// throws.
    /// </summary>
    public static string ShortenEllipsisOnBegin(this string str, int maxChars)
    {
      if (maxChars < EllipsisLength)
      {
        throw CheckPoint.ParameterIsOutOfRange("maxChars", maxChars);
      }
      // Norm runs before the length test, so null input is handled by Norm and the length is
      // measured on the normalized text.
      str = str.Norm();
      return str.Length > maxChars ? (Ellipsis + str.Substring(str.Length - maxChars + EllipsisLength)) : str;
    } // ShortenEllipsisOnBegin

    /// <summary>
    /// Keeps the first maxChars - 3 characters and appends "...". Example: "abcdefghij" with
    /// maxChars 6 gives "abc...". A string no longer than maxChars is returned as normalized.
    /// </summary>
    public static string ShortenEllipsisOnEnd(string str, int maxChars)
    {
      if (maxChars < EllipsisLength)
      {
        throw CheckPoint.ParameterIsOutOfRange("maxChars", maxChars);
      }
      str = str.Norm();
      return str.Length > maxChars ? (str.Substring(0, maxChars - EllipsisLength) + Ellipsis) : str;
    } // ShortenEllipsisOnEnd

    /// <summary>
    /// Converts the given string to a single line string.
    /// All '\r' and '\n' chars are replaced by one or zero SPACE char (' ').
    /// </summary>
    /// <param name="str">String to convert</param>
    /// <returns>Single line string.</returns>
    public static string ToSingleLine(this string str)
    {
      // Text with no CR or LF goes through Norm as a whole, the same as null.
      if (str == null || str.IndexOfAny(_eolChars) == -1)
      {
        return str.Norm();
      }

      // Consecutive line breaks give empty parts, which are dropped. Each line is normalized and
      // lines left empty are skipped, so blank lines add no extra spaces. Example: "a\r\n\r\nb"
      // gives "a b".
      var reduced = str.Split(_eolChars, StringSplitOptions.RemoveEmptyEntries)
                       .Select(s => s.Norm())
                       .Where(s => !s.IsEmpty());
      return string.Join(" ", reduced);
    } // ToSingleLine

    /// <summary>
    /// Doubles each occurrence of escapeChar, then wraps the result in escapeChar on both sides.
    /// Example: ab'c with ' gives 'ab''c'. Null text becomes two escape characters.
    /// </summary>
    public static string Escape(this string str, char escapeChar)
    {
      // It is character which must be escaped itself.
      if (str != null && str.IndexOf(escapeChar) != -1)
      {
        str = str.Replace(new string(escapeChar, 1), new string(escapeChar, 2));
      }
      return escapeChar + str + escapeChar;
    } // Escape

    /// <summary>
    /// Returns the first candidate from chars that does not occur in str, or null when every
    /// candidate occurs. A null str is treated through Nnv, so any first candidate is returned.
    /// </summary>
    public static Nullable<char> FindEscapeChar(string str, params char[] chars)
    {
      if (chars == null)
      {
        throw CheckPoint.ParameterIsNull("chars");
      }

      foreach (var ch in chars)
      {
        if (str.Nnv().IndexOf(ch) == -1)
        {
          return ch;
        }
      }
      return null;
    } // FindEscapeChar
  } // StringExtender
} // Soldetix.Auriga.Bs.Tools.Extenders
