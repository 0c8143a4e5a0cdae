/*
 * Tells whether a constructor carries at least one attribute of type T1, or of a type derived from
 * it, and throws on a null constructor.
 */
using Soldetix.Auriga.Bs.Core;
using System;
using System.Reflection;


namespace Soldetix.Auriga.Bs.Tools.Extensions
  {
  public static class ConstructorInfoExtension
    {
    public static bool HasAttribute<T1>(this ConstructorInfo constructor) where T1 : Attribute
      {
      if (constructor == null)
        throw CheckPoint.ParameterIsNull(nameof(constructor));

      return constructor.GetCustomAttributes(typeof(T1), inherit: false).Length > 0;
      }
    }
  }
