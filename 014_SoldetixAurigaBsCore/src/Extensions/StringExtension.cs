/*
 * Null-tolerant string helpers: emptiness and non-blank tests, trimming, and null-to-empty
 * conversion.
 */
using System;

namespace Soldetix.Auriga.Bs.Core.Extensions
{

  public static class StringExtension
  {
    public static bool IsEmpty(this string str)
    {
      return string.IsNullOrEmpty(str);
    }

    public static bool IsRegular(this string str)
    {
      // Whitespace-only text counts as not regular, whereas IsEmpty returns false for "  ".
      return !string.IsNullOrWhiteSpace(str);
    }

    // Normalize
    public static string Norm(this string str)
    {
      // Null becomes empty, and "  a " becomes "a".
      return str != null ? str.Trim() : string.Empty;
    }

    // NNV (Not Null Value)
    public static string Nnv(this string str)
    {
      return str ?? string.Empty;
    }

  } // class

} // namespace
