/*
 * Gets the single T1 attribute of a type, searching base types when inherit is true. It returns
 * null for none and the attribute for one, and throws for two or more.
 */
using Soldetix.Auriga.Bs.Core;
using System;

namespace Soldetix.Auriga.Bs.Tools.Extensions
  {
  public static class TypeExtension
    {
    public static T1? GetSingleAttribute<T1>(this Type type, bool inherit = false) where T1 : Attribute
      {
      if (type == null)
        throw CheckPoint.ParameterIsNull(nameof(type));

      object[] attrs = type.GetCustomAttributes(typeof(T1), inherit);

      if (attrs.Length == 0)
        return null;

      if (attrs.Length > 1)
        throw Exceptions.MultipleAttributesOnMember(typeof(T1), type);

      return (T1)attrs[0];
      }
    }
  }
