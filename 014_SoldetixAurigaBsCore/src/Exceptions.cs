/*
 * Internal factories for the AurigaException objects thrown inside this library under module
 * "AU-CORE" and coded with ExceptionsCore; they return the exception rather than throw it. Most
 * label the message with CallerInfo.GetGrandCaller, which skips the library member that hit the
 * error and names the code that called it. The singleton factories use GetCaller instead.
 */
using System;
using System.Runtime.CompilerServices;

namespace Soldetix.Auriga.Bs.Core
{

  internal static class Exceptions
  {

    private const string ModuleName = "AU-CORE";

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException TypeFactoryNoConstructor(Type type)
    {
      // Traced example: TypeFactory.CreateInstance on a type without a parameterless constructor
      // calls this. Frame 2 is then CreateInstance and frame 3, the label, is whoever called
      // CreateInstance.
      return AurigaException.Make(ModuleName, ExceptionsCore.TypeFactoryNoConstructor, CallerInfo.GetGrandCaller(),
                                  "Parameterless constructor not found for type '" + type.FullName + "'.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException IndexerKeyMissing(object index)
    {
      // The index is formatted with its ToString; for Casted and the IndexerExp accessors the
      // label likewise names the code that called them.
      return AurigaException.Make(ModuleName, ExceptionsCore.IndexerKeyMissing, CallerInfo.GetGrandCaller(),
                                  string.Format("Indexer does not contain object at index '{0}'.", index));
    } // IndexerKeyMissing

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException IndexerKeyExists(object index)
    {
      return AurigaException.Make(ModuleName, ExceptionsCore.IndexerKeyExists, CallerInfo.GetGrandCaller(),
                                  string.Format("Indexer alread has an object at index '{0}'.", index));
    } // IndexerKeyExists

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException CastFromNull(Type type)
    {
      return AurigaException.Make(ModuleName, ExceptionsCore.CastFromNull, CallerInfo.GetGrandCaller(),
                         "Invalid cast from null to type '" + type.FullName + "'.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException CastInvalidType(Type sourceType, Type targetType)
    {
      return AurigaException.Make(ModuleName, ExceptionsCore.CastInvalidType, CallerInfo.GetGrandCaller(),
                         "Invalid cast from type '" + sourceType.FullName + "' to type '" + targetType.FullName + "'.");
    } // CastInvalidType

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException SingletonNoInstance(Type type)
    {
      // GetCaller here names the singleton's own member, for example
      // "[SingletonManual`1][Instance.get]", since generic type names keep their arity suffix.
      return AurigaException.Make(ModuleName, ExceptionsCore.SingletonNoInstance, CallerInfo.GetCaller(),
                         "Singleton '" + type.FullName + "' has not yet been initialized.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static AurigaException SingletonReinitialized(Type type)
    {
      return AurigaException.Make(ModuleName, ExceptionsCore.SingletonReinitialized, CallerInfo.GetCaller(),
                         "Singleton '" + type.FullName + "' has already been initialized.");
    }

  } // class

} // namespace
