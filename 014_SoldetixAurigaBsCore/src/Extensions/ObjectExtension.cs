/*
 * Helpers that name an object's runtime type, returning "(null)" for null, and that cast through a
 * checked path throwing AU-CORE exceptions for null or mismatched input.
 */
using System.Runtime.CompilerServices;

namespace Soldetix.Auriga.Bs.Core.Extensions
{
  public static class ObjectExtension
  {

    internal const string NullTypeName = "(null)";

    public static string GetFullTypeName(this object obj)
    {
      return obj?.GetType().FullName ?? NullTypeName;
    }

    /// <summary>
    ///  Processes the cast with full checking.
    /// </summary>
    public static T1 Casted<T1>(this object obj)
    {
      // Null fails even when T1 is a reference or nullable type that could hold it, so
      // Casted<string>(null) throws.
      if (obj == null)
      {
        throw Exceptions.CastFromNull(typeof(T1));
      }

      if (!(obj is T1))
      {
        throw Exceptions.CastInvalidType(obj.GetType(), typeof(T1));
      }

      return (T1)obj;
    }

  } // class

} // namespace
