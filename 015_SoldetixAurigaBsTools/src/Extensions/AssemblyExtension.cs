/*
 * Reads the attributes of a given type from an assembly. GetSingleAttribute returns null for none,
 * the attribute for one, and throws for more than one. GetAttributes returns all of them cast to
 * T1.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using System;
using System.Reflection;


namespace Soldetix.Auriga.Bs.Tools.Extensions
  {
  /// <summary>
  /// Extension methods for Assembly
  /// </summary>
  public static class AssemblyExtension
    {
    /// <summary>
    /// Return one or nothing attribute of the assembly
    /// </summary>
    public static T1? GetSingleAttribute<T1>(this Assembly assembly) where T1 : Attribute
      {
      if (assembly == null)
        throw CheckPoint.ParameterIsNull(nameof(assembly));

      object[] attrs = assembly.GetCustomAttributes(typeof(T1), inherit: false);

      if (attrs.Length == 0)
        return null;

      // More than one match throws instead of picking one of them.
      if (attrs.Length > 1)
        throw Exceptions.MultipleAttributesOnAssembly(typeof(T1), assembly);

      return (T1)attrs[0];
      }


    public static T1[] GetAttributes<T1>(this Assembly assembly)
      {
      if (assembly == null)
        throw CheckPoint.ParameterIsNull(nameof(assembly));

      object[] attrs = assembly.GetCustomAttributes(typeof(T1), inherit: false);

      // With no matches the result is an empty array, not null.
      return Array.ConvertAll(
                              attrs,
                              (object input) => input.Casted<T1>()!
                             );
      }
    }
  }
