/*
 * Converts an arbitrary object into one of the database value types by looking up a factory
 * delegate keyed by the requested target type and running it. Convert only reads the static table.
 * A target type that is not listed fails with a no-conversion error before any factory runs. Any
 * exception from the factory or from the final cast is rethrown wrapped, with the source and
 * target type names.
 */
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using System;
using System.Collections.Generic;

namespace Soldetix.Auriga.Db.Types {
  public static class DbTypeConverter {
    public static T1 Convert<T1>(object obj) {
      Type ttype = typeof(T1);

      if (!_converters.TryGetValue(ttype, out Func<object, object> converter)) {
        throw Exceptions.NoTypeConversion(ttype);
      }
      try {
        return (T1)converter(obj);
      } catch (Exception exception) {
        throw Exceptions.TypeConversionFailed(exception, ttype, obj.GetFullTypeName());
      }
    }

    #region Private Fields

    /// <summary>
    /// The table is keyed by exact Type, so only these eleven types resolve; for example,
    /// Convert&lt;object&gt; fails with NoTypeConversion.
    /// </summary>
    private static readonly Dictionary<Type, Func<object, object>> _converters = new Dictionary<Type, Func<object, object>>
      {
        {typeof(DbBool), x=>DbBool.FromObject(x)},
        {typeof(DbBoolWn), x=>DbBoolWn.FromObject(x)},
        {typeof(DbDate), x=>DbDate.FromObject(x)},
        {typeof(DbDateWn), x=>DbDateWn.FromObject(x)},
        {typeof(DbDecimal), x=>DbDecimal.FromObject(x)},
        {typeof(DbDecimalWn), x=>DbDecimalWn.FromObject(x)},
        {typeof(DbInt), x=>DbInt.FromObject(x)},
        {typeof(DbIntWn), x=>DbIntWn.FromObject(x)},
        {typeof(DbString), x=>DbString.FromObject(x)},
        {typeof(DbTime), x=>DbTime.FromObject(x)},
        {typeof(DbTimeWn), x=>DbTimeWn.FromObject(x) }
      };

    #endregion Private Fields
  }
}
