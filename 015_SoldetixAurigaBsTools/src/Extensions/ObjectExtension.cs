/*
 * Null-aware call helpers. IfExists runs the action only on a non-null object. Setup requires the
 * object, runs the setup on it and returns it for chaining.
 */
using Soldetix.Auriga.Bs.Core;
using System;

namespace Soldetix.Auriga.Bs.Tools.Extensions
  {
  public static class ObjectExtension
    {
    public static void IfExists<T1>(this T1? obj, Action<T1> fnMethod) where T1 : class
      {
      if (fnMethod == null)
        throw CheckPoint.ParameterIsNull(nameof(fnMethod));

      if (obj != null)
        fnMethod(obj);
      }


    public static T1 Setup<T1>(this T1? obj, Action<T1> fnSetup) where T1 : class
      {
      if (obj is null)
        throw CheckPoint.ParameterIsNull(nameof(obj));

      if (fnSetup == null)
        throw CheckPoint.ParameterIsNull(nameof(fnSetup));

      fnSetup(obj);

      return obj;
      }
    }
  }
