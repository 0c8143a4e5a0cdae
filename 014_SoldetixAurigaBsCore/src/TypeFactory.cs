/*
 * Creates an object of a runtime type through its parameterless constructor, optionally
 * considering non-public constructors too.
 */
using System;
using System.Reflection;

namespace Soldetix.Auriga.Bs.Core
{

  public static class TypeFactory
  {
    // BINDING

    public static object CreateInstance(Type type, bool privateConstructors = false)
    {
      if (type == null)
      {
        throw CheckPoint.ParameterIsNull("type");
      }

      // Value types go through Activator, which needs no declared constructor and gives the zeroed
      // value.
      if (type.IsValueType)
      {
        return Activator.CreateInstance(type);
      }

      // Public instance constructors only, unless privateConstructors also admits non-public ones.
      var bindingFlags = BindingFlags.Instance | BindingFlags.Public;

      if (privateConstructors)
      {
        bindingFlags |= BindingFlags.NonPublic;
      }

      var constructorInfo = type.GetConstructor(bindingFlags,
                                                null,
                                                Type.EmptyTypes,
                                                null);

      if (constructorInfo == null)
      {
        throw Exceptions.TypeFactoryNoConstructor(type);
      }

      // An exception thrown inside the constructor reaches the caller wrapped in
      // TargetInvocationException.
      return constructorInfo.Invoke(null);
    } // CreateInstance

  } // class

} // namespace
