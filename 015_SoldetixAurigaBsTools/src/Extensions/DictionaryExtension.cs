/*
 * Get-or-create and get-or-default lookups on Dictionary. The three TryGetOrAdd overloads check
 * their arguments, then share TryGetOrAddImpl. That method looks the key up once; on a miss it
 * calls the creator with the key, adds the result and returns it.
 */
using Soldetix.Auriga.Bs.Core;
using System;
using System.Collections.Generic;


namespace Soldetix.Auriga.Bs.Tools.Extensions
  {
  public static class DictionaryExtension
    {
    public static TV TryGetOrAdd<TK, TV>(this Dictionary<TK, TV> dict, TK key) where TV : new()
      {
      if (dict == null)
        throw CheckPoint.ParameterIsNull(nameof(dict));

      return TryGetOrAddImpl(dict, key, _ => new TV());
      }


    public static TV TryGetOrAdd<TK, TV>(this Dictionary<TK, TV> dict, TK key, Func<TV> fnCreator)
      {
      if (dict == null)
        throw CheckPoint.ParameterIsNull(nameof(dict));

      if (fnCreator == null)
        throw CheckPoint.ParameterIsNull(nameof(fnCreator));

      return TryGetOrAddImpl(dict, key, _ => fnCreator());
      }


    public static TV TryGetOrAdd<TK, TV>(this Dictionary<TK, TV> dict, TK key, Func<TK, TV> fnCreator)
      {
      if (dict == null)
        throw CheckPoint.ParameterIsNull(nameof(dict));

      if (fnCreator == null)
        throw CheckPoint.ParameterIsNull(nameof(fnCreator));

      return TryGetOrAddImpl(dict, key, fnCreator);
      }


    public static TV? TryGetOrDefault<TK, TV>(this Dictionary<TK, TV> dict, TK key)
      {
      if (dict == null)
        throw CheckPoint.ParameterIsNull(nameof(dict));

      // On a miss, TryGetValue leaves value at its default, such as null or 0, so a stored default
      // looks the same as a missing key.
      dict.TryGetValue(key, out TV? value);

      return value;
      }


    private static TV TryGetOrAddImpl<TK, TV>(IDictionary<TK, TV> dict, TK key, Func<TK, TV> fnCreator)
      {
      // The creator runs only on a miss. If the creator itself adds the same key, dict.Add throws.
      if (!dict.TryGetValue(key, out TV value))
        dict.Add(key, value = fnCreator(key));

      return value;
      }
    }
  }
